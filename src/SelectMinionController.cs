/*
 * Lets the player pick one of five minion types from a row of buttons. Start hides the button of
 * each type missing from Game.game.minionsUnlocked. OnClick stores the chosen type and its
 * localized name on the MinionUpdateController of minionController, paints the chosen button
 * button_red and every other one button_yellow, and shows minionController. The int argument is
 * cast to Entity.Type, so it must match that enum's values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectMinionController : MonoBehaviour {

    public GameObject minionController;

    public Sprite button_red;
    public Sprite button_yellow;

    public GameObject archer;
    public GameObject soldier;
    public GameObject priest;
    public GameObject knight;
    public GameObject rogue;

    // Use this for initialization
    void Start () {
        LockButton(archer, Entity.Type.ARCHER);
        LockButton(soldier, Entity.Type.SOLDIER);
        LockButton(priest, Entity.Type.PRIEST);
        LockButton(knight, Entity.Type.KNIGHT);
        LockButton(rogue, Entity.Type.ROGUE);
        // Runs after the buttons are locked, so the soldier starts selected and highlighted.
        OnClick((int)Entity.Type.SOLDIER);
    }

    /// <summary>
    /// Visibility follows the unlocked list only, so a button hidden in the scene is shown again
    /// once its type is unlocked.
    /// </summary>
    private void LockButton(GameObject obj, Entity.Type minion) {
        if (!Game.game.minionsUnlocked.Contains(minion)) {
            obj.SetActive(false);
        } else {
            obj.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void OnClick(int type) {
        minionController.GetComponent<MinionUpdateController>().type = (Entity.Type)type;

        // Every button is repainted on each click, so the previous selection goes back to yellow
        // without being tracked.
        archer.GetComponent<Image>().sprite = type == (int)Entity.Type.ARCHER ? button_red : button_yellow;
        soldier.GetComponent<Image>().sprite = type == (int)Entity.Type.SOLDIER ? button_red : button_yellow;
        rogue.GetComponent<Image>().sprite = type == (int)Entity.Type.ROGUE ? button_red : button_yellow;
        priest.GetComponent<Image>().sprite = type == (int)Entity.Type.PRIEST ? button_red : button_yellow;
        knight.GetComponent<Image>().sprite = type == (int)Entity.Type.KNIGHT ? button_red : button_yellow;

        // An int matching none of the five types leaves name_minion unchanged, while still setting
        // type and turning every button yellow.
        switch (type) {
            case (int)Entity.Type.ARCHER:
                minionController.GetComponent<MinionUpdateController>().name_minion = Game.Language.GetText("idArcher");
                break;
            case (int)Entity.Type.SOLDIER:
                minionController.GetComponent<MinionUpdateController>().name_minion = Game.Language.GetText("idSoldier");
                break;
            case (int)Entity.Type.PRIEST:
                minionController.GetComponent<MinionUpdateController>().name_minion = Game.Language.GetText("idPriest");
                break;
            case (int)Entity.Type.KNIGHT:
                minionController.GetComponent<MinionUpdateController>().name_minion = Game.Language.GetText("idKnight");
                break;
            case (int)Entity.Type.ROGUE:
                minionController.GetComponent<MinionUpdateController>().name_minion = Game.Language.GetText("idRogue");
                break;
        }

        minionController.SetActive(true);
    }
}
