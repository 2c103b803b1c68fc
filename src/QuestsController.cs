/*
 * Fills a grid with one quest entry per scenario and unlocks the entries in order.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestsController : MonoBehaviour
{

    public GameObject questGrid;

    public GameObject parent;


    public Sprite button_red;
    public Sprite button_yellow;


    // Use this for initialization
    void Start()
    {
        LoadAllScenario();
    }

    public void OnClickBack()
    {
        parent.SetActive(false);
    }



    public void LoadAllScenario()
    {

       foreach(Transform t in questGrid.transform)
        {
            Destroy(t.gameObject);
        }

        // The first scenario without a completed result stays playable, and every later unfinished
        // one gets its button disabled. With results completed, completed, open, open, the third
        // is playable and the fourth is locked.
        bool first = false;

        foreach (Scenario s in Game.game.LoadScenarios())
        {

            var gameObj = Instantiate(Resources.Load("Prefab/UI/Quest", typeof(GameObject))) as GameObject;
            gameObj.transform.SetParent(questGrid.transform);
            // SetParent keeps world scale, so the scale is reset to one under the grid.
            gameObj.transform.localScale = Vector3.one;
            gameObj.GetComponent<QuestController>().SetScenario(s);

            ScenarioResult sr = Game.game.GetResult(s.world, s.stage);        

            if (sr == null || !sr.completed)
            {
                if (first == false)
                {
                    first = true;
                }
                else
                {
                    gameObj.GetComponentInChildren<Button>().interactable = false;
                }
            }

        }

    }





}
