/*
 * Backs one quest entry. SetScenario shows the title and, if the quest is completed, its earned
 * stars. OnClickFight turns the scenario into a Skirmish against a generated enemy and loads the
 * Kingdom scene. A static slot also passes a scenario between scenes: SetScenarioLoaded stores it
 * and GetScenarioLoaded hands it out once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestController : MonoBehaviour
{

    private Scenario scenario;
    public GameObject completedImage;
    public GameObject completedButton;
    public GameObject stars;

    public Text title;

    public Image icon;

    private bool completed = false;

    private static Scenario scenarioLoaded;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static Scenario GetScenarioLoaded()
    {
        // Reading clears the slot, so a second call returns null until the slot is set again.
        Scenario scenario = scenarioLoaded;
        scenarioLoaded = null;
        return scenario;
    }

    public static void SetScenarioLoaded(Scenario scenario)
    {
        scenarioLoaded = scenario;
    }

    public void OnClickFight()
    {
        
        Skirmish skirmish = new Skirmish();

        skirmish.player1 = Game.game.player;

        
        Player enemy = new Player("King");
        enemy.kingdom = scenario.kingdom;
        enemy.level = scenario.level;
        enemy.updates = new List<MinionUpdate>();
        enemy.kingdom.world = scenario.world;
        
        skirmish.reward.gold = scenario.reward.gold;
        skirmish.reward.exp = scenario.reward.exp;
        skirmish.world = scenario.world;
        skirmish.stage = scenario.stage;
        skirmish.frecuencySpawn = scenario.frecuencySpawn;

        // Stage 1 marks the skirmish as a tutorial.
        if (scenario.stage == 1)
        {
            skirmish.isTutorial = true;
        }
        
        foreach (Entity.Type type in scenario.enemies)
        {
            MinionUpdate update = new MinionUpdate();
            update.type = type;

            // Each of scenario.level rounds adds one point to the stat chosen by the random value,
            // across attack, defense, life and spawn time. For example, level 3 could give attack
            // 2 and life 1.
            for (int i = 0; i < scenario.level; i++)
            {
                switch (Rand.GetInstance().getInt(0,4))
                {
                    case 0:
                        update.attack++;
                        break;
                    case 1:
                        update.defense++;
                        break;
                    case 2:
                        update.life++;
                        break;
                    case 3:
                        update.spawnTime++;
                        break;
                }
            }
            enemy.updates.Add(update);
        }

        MinionUpdate kingUpdate = new MinionUpdate();
        kingUpdate.type = Entity.Type.KING;
        // The king receives the same number of rounds, spread over attack, defense and life only.
        for (int i = 0; i < scenario.level; i++)
        {
            switch (Rand.GetInstance().getInt(0,3))
            {
                case 0:
                    kingUpdate.attack++;
                    break;
                case 1:
                    kingUpdate.defense++;
                    break;
                case 2:
                    kingUpdate.life++;
                    break;
            }
        }

        enemy.manaRegenerationUpdate = 0;
        // The enemy's base mana regeneration grows with level: level 2 gives 3.
        enemy.mana_regeneration_base = 1 + scenario.level;

        enemy.kingUpdate = kingUpdate;
        enemy.spells = scenario.spells;
        skirmish.player2 = enemy;
        skirmish.player2.minions = scenario.enemies;

        // Stores the skirmish and the scenario on the shared game object, where the loaded scene
        // can read them.
        Game.game.skirmish = skirmish;
        Game.game.currentScenario = scenario;
        ScenesManager.GoToGame2();
        
        
    }

    public void SetScenario(Scenario scenario)
    {
        this.scenario = scenario;
        title.text = scenario.title.ToString();

        // Completion is looked up by world and stage, so the stars show as soon as the entry is
        // set.
        if (Game.game.IsCompleted(scenario.world, scenario.stage))
        {
            SetCompleted();
        }
    }

    public void SetCompleted()
    {
        stars.SetActive(true);
        completedImage.SetActive(true);
        // Turns on one star object per earned star. Any count beyond three lights no further
        // stars.
        for (int i = 0; i < Game.game.GetStars(scenario.world, scenario.stage); i++)
        {
            if (i == 0)
            {
                stars.transform.Find("Star 1").gameObject.SetActive(true);
            }
            else if (i == 1)
            {
                stars.transform.Find("Star 2").gameObject.SetActive(true);
            }

            else if (i == 2)
            {
                stars.transform.Find("Star 3").gameObject.SetActive(true);
            }
        }
    }
}
