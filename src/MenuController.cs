/*
 * Runs the main menu. Every frame it copies the player's name, gold, level and experience into the
 * labels and the bar. It enables the army and spell buttons only once something is unlocked, and
 * rebuilds the sky and ground tiles when the current world changes. Start also plays the menu
 * audio and asks the users manager to save data. The remaining handlers only show or hide windows.
 */
using Firebase.Auth;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public Text gold;
    public Text level;
    public Text nameTxt;
    public UIProgressBar expBar;
    public Text exp;
    public Text maxExp;
    public GameObject spellBook;
    public GameObject windowQuest;
    public GameObject windowSettings;
    public GameObject windowArmy;
    public GameObject sky;
    public GameObject tile1, tile2;
    public GameObject armyButton, spellButton;
    public int current_world;

    // Start is called before the first frame update
    void Start()
    {
        AudioManager.Instance.MainScene();

        // Runs once at start, so the background matches the saved world even if the world never
        // changes.
        OnChangeWorld();

        FirebaseUsersManager.GetInstance().SaveData();

    }

    public void OnClickSettings()
    {
        windowSettings.SetActive(true);
    }

    public void OnClickCloseQuest()
    {
        windowQuest.SetActive(false);
    }

    public void OnClickArmy(bool value)
    {
        windowArmy.SetActive(value);
    }

    public void OnClickFastGame()
    {
        
        Scenario scenario = null;
        if (scenario != null)
        {
            QuestController.SetScenarioLoaded(scenario);
            ScenesManager.GoToScenario();
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        nameTxt.text = Game.game.player.name;
        gold.text = Game.game.player.gold.ToString();
        level.text = Game.game.player.level.ToString();
        exp.text = Game.game.player.exp.ToString();
        maxExp.text = Game.game.player.GetExpMaximum().ToString();
        // The float cast avoids integer division. For example, 30 exp out of 120 gives a fill of
        // 0.25 rather than 0.
        expBar.fillAmount = Game.game.player.exp / (float) Game.game.player.GetExpMaximum();

        // current_world holds the world last drawn, so tiles are rebuilt only when the game's
        // value differs.
        if (current_world != Game.game.current_world)
        {
            OnChangeWorld();
        }

        armyButton.GetComponent<Button>().interactable = Game.game.minionsUnlocked.Count != 0;
        spellButton.GetComponent<Button>().interactable = Game.game.spellsUnlocked.Count != 0;
    }

    private void OnChangeWorld()
    {
        current_world = Game.game.current_world;
        sky.GetComponent<SpriteRenderer>().sprite = Sky.GetSky(Game.game.current_world);
        // The new tiles copy the old ones' position and scale before the old ones are destroyed,
        // so they sit in the same place. The fields then point to the new instances for the next
        // change.
        var tileAux1 = Instantiate(Tiles.GetTile(Game.game.current_world) as GameObject);
        var tileAux2 = Instantiate(Tiles.GetTile(Game.game.current_world) as GameObject);
        tileAux1.transform.position = tile1.transform.position;
        tileAux2.transform.position = tile2.transform.position;
        
        tileAux1.transform.localScale = tile1.transform.localScale;
        tileAux2.transform.localScale = tile2.transform.localScale;

        Destroy(tile1);
        Destroy(tile2);

        this.tile1 = tileAux1;
        this.tile2 = tileAux2;

    }

    private void OnGUI()
    {
    }

    public void OnClickSpell()
    {
    }

    public void OnClickSpells()
    {
        spellBook.SetActive(true);
    }

    public void OnClickCloseSpells()
    {
        spellBook.SetActive(false);
    }

    public void OnClickQuests()
    {
        windowQuest.SetActive(true);
    }
}
