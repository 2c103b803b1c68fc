/*
 * Runs the main-menu tutorial once per player: Awake destroys it when player.isTutorial is already
 * true, and the final step sets that flag. StartTutorial disables every button under buttons,
 * shows steps 0 to 5 four seconds apart, and then runs the default step. Each step from 1 to 5
 * lights arrow child i-1 and dims the one lit before it. The default step saves the flag,
 * re-enables the buttons and destroys the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenuController : MonoBehaviour {
    public GameObject arrow;

    public Text text;
    public GameObject buttons;
    // Use this for initialization
    void Start () {
        StartCoroutine(StartTutorial());
    }

    void Awake() {
        if(Game.game.player.isTutorial == true) {
            Destroy(gameObject);
        }
    }

    IEnumerator StartTutorial() {
        foreach (Transform child in buttons.transform) {
            child.GetComponent<Button>().interactable = false; 
        }
        // Six steps at four seconds each, so about 24 seconds pass before the buttons become
        // usable.
        for (int i = 0; i <= 5; i++) {
            UpdateStep(i);
            yield return new WaitForSeconds(4);
        }
        UpdateStep(-1);
    }

    public void UpdateStep(int i) {
        
        switch (i) {
            case 0:
                text.text = Game.Language.GetText("idMenuTutorialStep1");
                break; 
            case 1:
                // Step 1 has no earlier arrow to dim; arrow needs at least five children, at
                // indexes 0 to 4.
                arrow.transform.GetChild(i - 1).GetComponent<Image>().enabled = true;
                text.text = Game.Language.GetText("idMenuTutorialStep2");
                break;
            case 2:
                arrow.transform.GetChild(i - 1).GetComponent<Image>().enabled = true;
                arrow.transform.GetChild(i - 2).GetComponent<Image>().enabled = false;
                text.text = Game.Language.GetText("idMenuTutorialStep3");
                break;
            case 3:
                arrow.transform.GetChild(i - 1).GetComponent<Image>().enabled = true;
                arrow.transform.GetChild(i - 2).GetComponent<Image>().enabled = false;
                text.text = Game.Language.GetText("idMenuTutorialStep4");
                break;
            case 4:
                arrow.transform.GetChild(i - 1).GetComponent<Image>().enabled = true;
                arrow.transform.GetChild(i - 2).GetComponent<Image>().enabled = false;
                text.text = Game.Language.GetText("idMenuTutorialStep5");
                break;
            case 5:
                arrow.transform.GetChild(i - 1).GetComponent<Image>().enabled = true;
                arrow.transform.GetChild(i - 2).GetComponent<Image>().enabled = false;
                text.text = Game.Language.GetText("idMenuTutorialStep6");
                break;
            default:
                // Saved at once, so the tutorial is skipped on later loads.
                Game.game.player.isTutorial = true;
                Game.SaveGame();
                foreach (Transform child in buttons.transform) {
                    child.GetComponent<Button>().interactable = true;
                }
                Destroy(gameObject);
                break;
        }
    }
}
