/*
 * Spawn button with a cooldown. Each frame, counter counts down from time, shows the remaining
 * seconds and fades the loading overlay. A click spawns the minion through Game2Controller only
 * after the countdown ends, and a successful spawn restarts it. A time of 0 means no cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnMinionButtonController : MonoBehaviour
{
    public Entity.Type type;
    public GameObject timer;

    public float time = 1;
    public int gold = 10;

    private float counter;
    private bool canClick = false;

    private Game2Controller game2Controller;

    public Image image;

    public GameObject loading;

    public Text textgold;

    // Start is called before the first frame update
    void Start()
    {
        counter = time;
        game2Controller = GameObject.Find("GameController").GetComponent<Game2Controller>();
        textgold.text = gold.ToString();
        image.sprite = Minions.getPicture(type);
        textgold.gameObject.SetActive(false);
        // With no cooldown, the timer text is blanked and the overlay made transparent at start.
        if (time == 0)
        {
            timer.GetComponent<Text>().text=" ";
            var c = loading.GetComponent<Image>().color;
            c.a = 0;
            loading.GetComponent<Image>().color = c;
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (time > 0)
        {
            if (counter < 0)
            {
                canClick = true;
                timer.GetComponent<Text>().text = " ";
            }
            else
            {
                // Rounds to one decimal for display, so 2.347 shows as 2.3.
                float t = Mathf.Round(counter * 10) / 10;
                timer.GetComponent<Text>().text = t.ToString();
                counter -= Time.deltaTime;

                var c = loading.GetComponent<Image>().color;
                // Alpha falls from 0.9 at the start of the cooldown toward 0. For example, with
                // time 4 and counter 1 it is 0.225.
                c.a = 0.9f * (counter / time);
                loading.GetComponent<Image>().color = c;
            }
        }
        else
        {
            canClick = true;
        }

    }

    public void OnClick()
    {
        // The cooldown restarts only when InstantiatePlayer reports success.
        if (game2Controller != null && canClick && game2Controller.InstantiatePlayer(type))
        {
            counter = time;
            canClick = false;
        }
            
    }
}
