/*
 * Shows speech bubbles on the player. Start greets with a random line, Update arms one attack or
 * hit remark every 40 seconds, and tutorial and quest messages replace whatever bubble is showing.
 * CreateBubbleChat is the single place a bubble is made, and it disarms the flag, so a combat
 * remark needs both the armed flag and no live bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DialogController : MonoBehaviour {


    public GameObject bubble;

    public GameObject player;

    private float time;

    private bool playerDialogActive = false;

    private GameObject bubbleChatObj;

    private List<Dialog> dialogs;
    

	// Use this for initialization
	void Start () {

        // The scenario's dialogs are copied only when a scenario is loaded; otherwise the list
        // stays null.
        if (Game.game.currentScenario != null)
            dialogs = new List<Dialog>(Game.game.currentScenario.dialogs);
        time = 0;
        playerDialogActive = false;
        CreateBubbleChat(player, DialogsDB.getRandomPlayerInit());
    }
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;

        // Time beyond 40 seconds is discarded when the counter resets to 0.
        if (time > 40)
        {
            this.playerDialogActive = true;
            time = 0;
        }
	}

    private void CreateBubbleChat(GameObject target, string message)
    {

        if (target == null)
        {
            return;
        }

        bubbleChatObj = Instantiate(bubble);
        bubbleChatObj.transform.SetParent(target.transform);
        bubbleChatObj.GetComponentInChildren<Text>().text = message;
        var rect = bubbleChatObj.GetComponent<RectTransform>();
        rect.localPosition = new Vector3(0.8f, 1.639545f, 0);
        // The negative x scale mirrors the bubble horizontally.
        rect.localScale = new Vector3(-0.02f, 0.02f, 1);
        playerDialogActive = false;
    }

    #region DIALOGS

    public void OnPlayerAttack()
    {

        // bubbleChatObj compares equal to null once its bubble is destroyed, so a remark waits for
        // the old bubble to go and for the 40-second flag.
        if (bubbleChatObj == null && playerDialogActive)
        {          
            CreateBubbleChat(player, DialogsDB.getRandomPlayerAttack());
        }


    }


    public void OnPlayerHit()
    {
       
          

        if (bubbleChatObj == null && playerDialogActive)
        {           
            CreateBubbleChat(player, DialogsDB.getRandomPlayerHit());
        }
    }


    public void OnPlayerDie()
    {
        
    }

   
    public void OnPlayerTutorial(string msg)
    {       

        // Forced messages ignore the flag and replace the current bubble.
        if(bubbleChatObj != null)
        {
            Destroy(bubbleChatObj);
        }

        CreateBubbleChat(player, msg);
        
    }

    public void OnQuest(string msg)
    {

        if (bubbleChatObj != null)
        {
            Destroy(bubbleChatObj);
        }

        CreateBubbleChat(player, msg);
      
    }


    #endregion
}
