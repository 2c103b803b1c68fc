/*
 * Runs the setup before a battle: the player picks minions and at least one spell, then the
 * player's figure reaches a trigger that starts the skirmish. Start builds one button per unlocked
 * minion and spell and dresses the scene for the opponent's world. Selected minions fill three
 * ordered slots, and each selection sends the matching scene figure to the target of the first
 * empty slot. OnClickStart locks the UI and enables the player's ScenarioMinionController.
 * OnTriggerEnter2D then writes the choices into Game.game.skirmish.player1 and fades to the game
 * scene.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;

public class ScenarioMenuController : MonoBehaviour
{

    public GameObject minionsView;
    public GameObject spellView;

    private Scenario scenario;

    List<GameObject> minions;
    List<GameObject> spells;

    public Button exit;

    public Button fight;

    public GameObject target1, target2, target3;

    public GameObject player;

    public GameObject priest, rogue, archer, soldier, knight;

    /// <summary>
    /// These are three ordered selection slots, and NOTHING marks an empty one.
    /// </summary>
    Entity.Type position1, position2, position3;

    public GameObject loading;

    public GameObject tile;

    public GameObject sky;

    private bool startGame;

    public GameObject minionsWindow;

    public GameObject spellsWindow;

    public bool pressedNext;

    /// <summary>
    /// The first visit to the spell window turns every spell on; later visits keep the player's
    /// choices.
    /// </summary>
    private bool onceActiveSpells = true;

    // Use this for initialization
    void Start()
    {

        minions = new List<GameObject>();
        spells = new List<GameObject>();

        spellsWindow.SetActive(false);
        minionsWindow.SetActive(true);

      

        scenario = QuestController.GetScenarioLoaded();

        // The static counters on both button classes are reset for this menu before any buttons
        // are built.
        ScenarioSelectSpellButton.count = 0;
        ScenarioSelectMinionButton.count = 0;


        var k = 0;

        foreach (Entity e in Game.game.LoadMinions())
        {
            if (Game.game.minionsUnlocked.Contains(e.type))
            {
                var gameObj = Instantiate(Resources.Load("Prefab/UI/SelectMinion", typeof(GameObject))) as GameObject;
                gameObj.transform.SetParent(minionsView.transform);
                gameObj.GetComponent<ScenarioSelectMinionButton>().SetType(e.type);
                gameObj.GetComponent<ScenarioSelectMinionButton>().SetImage(Minions.getPicture(e.type));
                gameObj.GetComponent<ScenarioSelectMinionButton>().controller = this;

                // Only the first three unlocked minions start toggled on.
                if(k < 3)
                {
                    gameObj.GetComponent<Toggle>().isOn = true;
                    k++;
                }

                minions.Add(gameObj);
            }
        }

        for (int i = 0; i < Game.game.spellsUnlocked.Count; i++)
        {

            var spell = Game.game.spellsUnlocked[i];

            var gameObj = Instantiate(Resources.Load("Prefab/UI/SelectSpell", typeof(GameObject))) as GameObject;
            gameObj.transform.SetParent(spellView.transform);
            gameObj.GetComponent<ScenarioSelectSpellButton>().SetSpellType(spell);
            gameObj.GetComponent<ScenarioSelectSpellButton>().SetImage(Spells.GetPicture(spell));
            gameObj.transform.localScale = Vector3.one;
            spells.Add(gameObj);

        }

        OnChangeWorld();

    }

    /// <summary>
    /// Maps a type to its figure in the scene, and any other type, NOTHING included, gives null.
    /// </summary>
    GameObject SelectMinion(Entity.Type type) {

        switch(type)
        {
            case Entity.Type.ARCHER:
                return archer;
            case Entity.Type.SOLDIER:
                return soldier;
            case Entity.Type.ROGUE:
                return rogue;
            case Entity.Type.PRIEST:
                return priest;
            case Entity.Type.KNIGHT:
                return knight;
        }

        return null;
    }

    public void OnClickNext()
    {
        // Slot 1 must be filled before the spell window opens.
        if (IsMinionsCorrect())
        {

            pressedNext = true;



            minionsWindow.SetActive(false);
            spellsWindow.SetActive(true);

            if(onceActiveSpells)
            {
                foreach (Transform t in spellView.transform)
                {
                    t.gameObject.GetComponent<Toggle>().isOn = true;
                }

                onceActiveSpells = false;
            }

        }
    }

    void OnChangeWorld()
    {

        // The sky and ground follow the world of player2's kingdom.
        sky.transform.GetComponent<SpriteRenderer>().sprite = Sky.GetSky(Game.game.skirmish.player2.kingdom.world);

        GameObject go = Instantiate(Tiles.GetTile(Game.game.skirmish.player2.kingdom.world) as GameObject);
        go.transform.position = tile.transform.position;
        go.transform.localScale = tile.transform.localScale;


        // The new tile takes the placeholder's position and scale, and the field now points at it,
        // so a later call replaces this tile in turn.
        Object.Destroy(tile);
        tile = go;

    }

    public void OnSelectMinion(bool active, Entity.Type type)
    {
        
        if (active)
        {
            var obj = SelectMinion(type);
            // GetTarget is read before FillPosition, so the figure heads for the slot its type is
            // about to take. With all three slots full the target is null, the slots stay
            // unchanged, and the figure is still marked active.
            obj.GetComponent<ScenarioMinionController>().target = GetTarget();
            obj.GetComponent<ScenarioMinionController>().active = true;
            FillPosition(type);


        }
        else
        {
            var obj = SelectMinion(type);
            obj.GetComponent<ScenarioMinionController>().target = null;
            obj.GetComponent<ScenarioMinionController>().active = false;
            // Deselecting clears only the first slot that holds this type.
            RemovePosition(type);

        }
      
    }

    void ActivateAllButtons(bool active)
    {

        // Sets interactable on every Button and Toggle attached to an object that
        // FindObjectsOfType returns, not only on this menu's controls.
        Object[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));

        foreach (UnityEngine.Object o in objects)
        {
            if (o is GameObject)
            {
                if ((o as GameObject).GetComponent<Button>() != null)
                {
                    (o as GameObject).GetComponent<Button>().interactable = active;
                }

                if((o as GameObject).GetComponent<Toggle>() != null)
                {
                    (o as GameObject).GetComponent<Toggle>().interactable = active;
                }
              
            }

        }

    }

    

    public void OnClickExit()
    {
        ScenesManager.GoToBuild();
    }


    IEnumerator StartLoading()
    {


        // Alpha rises by 0.1 every 0.05 seconds. The 1.01 bound lets the last step land near 1
        // despite float rounding, which gives 11 steps over about 0.55 seconds.
        for (float alpha = 0.00f; alpha <= 1.01f; alpha += 0.1f)
        {

            Color color = Color.black;
            color.a = alpha;
            loading.GetComponent<Image>().color = color;
            yield return new WaitForSeconds(0.05f);
        }

        // The scene changes only while a skirmish is set.
        if(Game.game.skirmish != null)
        {
            ScenesManager.GoToGame2();
        }

    }

    void RemovePosition(Entity.Type type)
    {
        // Slots are checked in order, so if one type sits in two slots only the earlier slot is
        // cleared.
        if(position1 == type)
        {
            position1 = Entity.Type.NOTHING;
        }else if(position2 == type)
        {
            position2 = Entity.Type.NOTHING;
        }else if(position3 == type)
        {
            position3 = Entity.Type.NOTHING;
        }
    }

    void FillPosition(Entity.Type type)
    {
        // Fills the first empty slot, and when all three are taken the type is ignored.
        if(position1 == Entity.Type.NOTHING)
        {
            position1 = type;
        }else if(position2 == Entity.Type.NOTHING)
        {
            position2 = type;
        }else if(position3 == Entity.Type.NOTHING)
        {
            position3 = type;
        }
    }

    GameObject GetTarget()
    {

        if (position1 == Entity.Type.NOTHING)
        {
            return target1;
        }
        else if (position2 == Entity.Type.NOTHING)
        {
            return target2;
        }
        else if (position3 == Entity.Type.NOTHING)
        {
            return target3;
        }

        return null;
    }

    void OnTriggerEnter2D(Collider2D other)
    {


        if (other.gameObject == player)
        {

            // loading turns active here, so any further contact with the player does nothing.
            if (loading.activeSelf == false)
            {

                loading.SetActive(true);

                List<Entity.Type> minionsSelected = new List<Entity.Type>();

                // Slots are read in order and empty ones are skipped, so a cleared middle slot
                // leaves no gap: Archer, NOTHING, Knight gives [Archer, Knight].
                if (position1 != Entity.Type.NOTHING)
                {
                    minionsSelected.Add(position1);
                }

                if (position2 != Entity.Type.NOTHING)
                {
                    minionsSelected.Add(position2);
                }

                if (position3 != Entity.Type.NOTHING)
                {
                    minionsSelected.Add(position3);
                }

                List<Spell.TypeSpell> spellsSelected = new List<Spell.TypeSpell>();

                foreach (GameObject go in spells)
                {

                    // Each spell is judged by its button's active flag, not by reading the Toggle.
                    if (go.GetComponent<ScenarioSelectSpellButton>().active)
                    {
                        spellsSelected.Add(go.GetComponent<ScenarioSelectSpellButton>().GetSpellType());
                    }
                }



                // The chosen units and spells become the local side's in the pending skirmish.
                Game.game.skirmish.player1.minions = minionsSelected;
                Game.game.skirmish.player1.spells = spellsSelected;
                StartCoroutine(StartLoading());

            }

        }



    }


    public void OnClickPrevious()
    {

        pressedNext = false;
        minionsWindow.SetActive(true);
        spellsWindow.SetActive(false);

    }

    public void OnClickStart()
    {

        if (IsSpellsCorrect())
        {
            // Disables every button and toggle in the scene before the player's
            // ScenarioMinionController is enabled.
            ActivateAllButtons(false);
            player.GetComponent<ScenarioMinionController>().enabled = true;
            player.GetComponent<ScenarioMinionController>().active = false;


            // All five scene figures get their controllers marked inactive.
            archer.GetComponent<ScenarioMinionController>().active = false;
            soldier.GetComponent<ScenarioMinionController>().active = false;
            knight.GetComponent<ScenarioMinionController>().active = false;
            priest.GetComponent<ScenarioMinionController>().active = false;
            rogue.GetComponent<ScenarioMinionController>().active = false;

            AudioManager.Instance.FadeSound();

        }


    }

    bool IsMinionsCorrect()
    {
        // Only slot 1 is checked. Deselecting the type in slot 1 empties it even while slot 2 or 3
        // is filled, and it stays empty until a new selection fills it.
        if(position1 == Entity.Type.NOTHING)
        {
            return false;
        }

        return true;
    }

    bool IsSpellsCorrect()
    {
        return IsAtLeastOneSpellSelected();
    }

    public bool IsMinions3()
    {

        
        // True only when all three slots hold a type.
        if (position1 != Entity.Type.NOTHING && position2 != Entity.Type.NOTHING  && position3 != Entity.Type.NOTHING)
        {
            return true;
        }


        return false;

    }

    public bool IsAtLeastOneSpellSelected()
    {
        foreach(GameObject go in spells)
        {
            if(go.GetComponent<ScenarioSelectSpellButton>().active == true)
            {
                return true;
            }
        }

        return false;
    }


}
