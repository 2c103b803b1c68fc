/*
 * Drives the in-match tutorial and destroys itself in Awake unless the skirmish is flagged as a
 * tutorial. Start shows the overlay and runs StartTutorial, a coroutine that calls UpdateStep with
 * each step number in turn. Between steps it waits either a fixed time or for a flag on
 * gameController (playerInvoked, spellButtonPressed, spellInvoked). UpdateStep sets the text,
 * pauses or unpauses the game, shows or hides the overlay and the spell and minion buttons, and
 * brings one UI bar to the front while putting the previous one back at its saved index. Step 10
 * starts a looping animated gesture line, and the final step restores everything and destroys the
 * tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {
    public GameObject statusBar;
    public GameObject goldBar;
    public GameObject downBar;
    public GameObject timeBar;
    /// <summary>
    /// Starting sibling positions of the four bars, saved before any bar is moved, so each can be
    /// put back in place after it has been highlighted.
    /// </summary>
    int statusBarIndex;
    int goldBarIndex;
    int downBarIndex;
    int timeBarIndex;
    public List<GameObject> spellsList;
    public List<GameObject> minionsList;

    public Text text;
    public Game2Controller gameController;
    public Transform tutoOnScreenPrefab;
    private bool rockTutorialActivated;
    LineRenderer tmpGestureLineRenderer;
    private void Awake() {
        if(Game.game.skirmish.isTutorial == false) {
            Destroy(gameObject);
        }
    }
    void Start () {
        gameObject.GetComponent<Image>().enabled = true;
        gameObject.GetComponentInChildren<Text>().enabled = true;
        StartCoroutine(StartTutorial());
    }

    void Update() {
        if(gameController.player1 != null) {
            // Mana is refilled to MAX_MANA every frame, so it stays full throughout the tutorial.
            gameController.player1.mana = gameController.player1.MAX_MANA;
        }
    }

    public void OnClickNext() {
    }

    IEnumerator StartTutorial() {
        statusBarIndex = statusBar.transform.GetSiblingIndex();
        goldBarIndex = goldBar.transform.GetSiblingIndex();
        timeBarIndex = timeBar.transform.GetSiblingIndex();
        downBarIndex = downBar.transform.GetSiblingIndex();
        // Step 3 is skipped because UpdateStep has no case 3: passing it would reach the default
        // branch and end the tutorial.
        for (int i = 0; i <= 5; i++) {
            if (i == 3) continue;
            UpdateStep(i);
            yield return new WaitForSeconds(5);
        }
        UpdateStep(6);

        // Polled once per frame until gameController.playerInvoked turns true; the same pattern
        // waits for spellButtonPressed and spellInvoked below.
        while (gameController.playerInvoked == false) {
            yield return null;
        }
        UpdateStep(7);
        yield return new WaitForSeconds(5);
        UpdateStep(8);
        yield return new WaitForSeconds(7);
        UpdateStep(9);
        while (gameController.spellButtonPressed == false) {
            yield return null;
        }
        UpdateStep(10);
        while (gameController.spellInvoked == false) {
            yield return null;
        }
        UpdateStep(11);
        yield return new WaitForSeconds(5);
        Camera.main.GetComponent<CameraScript>().lockCamera(false);
        UpdateStep(-1);
    }

    private void UpdateStep(int step) {
        // Every step pauses first; only steps 6 and 9 and the default branch unpause, and all
        // other steps leave the game paused.
        gameController.isPaused = true;
        switch (step) {
            case 0:
                text.text = Game.Language.GetText("idGameTutorialStep1");
                break;
            case 1:
                Camera.main.GetComponent<CameraScript>().lockCamera(true);
                text.text = Game.Language.GetText("idGameTutorialStep2");
                // Moving a bar to the last sibling index draws it above the other UI elements
                // under the same parent.
                statusBar.transform.SetAsLastSibling();
                break;
            case 2:
                text.text = Game.Language.GetText("idGameTutorialStep3");
                statusBar.transform.SetSiblingIndex(statusBarIndex);
                downBar.transform.SetAsLastSibling();
                break;
            case 4:
                text.text = Game.Language.GetText("idGameTutorialStep5");
                downBar.transform.SetSiblingIndex(downBarIndex);
                goldBar.transform.SetAsLastSibling();
                break;
            case 5:
                text.text = Game.Language.GetText("idGameTutorialStep6");
                goldBar.transform.SetSiblingIndex(goldBarIndex);
                timeBar.transform.SetAsLastSibling();
                break;
            case 6:
                text.text = Game.Language.GetText("idGameTutorialStep7");
                timeBar.transform.SetSiblingIndex(timeBarIndex);
                downBar.transform.SetAsLastSibling();
                gameController.isPaused = false;
                // Spell buttons are hidden, so only the minion buttons remain visible while the
                // tutorial waits for playerInvoked.
                foreach (var g in spellsList) {
                    g.SetActive(false);
                }
                break;
            case 7:
                text.text = Game.Language.GetText("idGameTutorialStep8");
                downBar.transform.SetSiblingIndex(downBarIndex);
                gameController.isPaused = true;
                break;
            case 8:
                gameObject.GetComponent<Image>().enabled = false;
                gameObject.GetComponentInChildren<Text>().enabled = false;
                break;
            case 9:
                gameController.isPaused = false;
                gameObject.GetComponent<Image>().enabled = true;
                gameObject.GetComponentInChildren<Text>().enabled = true;
                text.text = Game.Language.GetText("idGameTutorialStep9");
                downBar.transform.SetAsLastSibling();
                foreach (var g in spellsList) {
                    g.SetActive(true);
                }
                foreach (var g in minionsList) {
                    g.SetActive(false);
                }
                break;
            case 10:
                gameObject.GetComponent<Image>().enabled = false;
                gameObject.GetComponentInChildren<Text>().enabled = false;
                downBar.transform.SetSiblingIndex(downBarIndex);
                // Starts the looping gesture animation, which keeps running until this object is
                // destroyed in the final step.
                CreateLineSpell();
                break;
            case 11:
                gameController.isPaused = true;
                gameObject.GetComponent<Image>().enabled = true;
                gameObject.GetComponentInChildren<Text>().enabled = true;
                text.text = Game.Language.GetText("idGameTutorialStep10");
                break;
            default:
                gameController.isPaused = false;
                foreach (var g in spellsList) {
                    g.SetActive(true);
                }
                foreach (var g in minionsList) {
                    g.SetActive(true);
                }
                // Destroying this object also stops its coroutines, which ends the gesture loop.
                // The gesture currently drawn is destroyed separately because it is parented to
                // the camera, not to this object.
                Destroy(gameObject);
                Destroy(tmpGestureLineRenderer.gameObject);
                break;
        }
    }

    private void CreateLineSpell() {
        // Twenty points along a straight line, starting at (-12, 2) and moving 1 right and 0.2
        // down each time, ending at (7, -1.8).
        Vector2[] positions = new Vector2[20];
        float x = -12;
        float y = 2;
        for (int i = 0; i < 20; i++) {
            positions[i] = new Vector2(x, y);
            x += 1;
            y -= .2f;
        }

        StartCoroutine(createLine(positions));
    }

    IEnumerator createLine(Vector2[] positions) {
        rockTutorialActivated = true;
        //create the gesture
        Transform tmpGesture = Instantiate(tutoOnScreenPrefab, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 1), transform.rotation);
        tmpGestureLineRenderer = tmpGesture.GetComponent<LineRenderer>();
        //put in camera center
        tmpGestureLineRenderer.transform.SetParent(Camera.main.transform);

        int vertexCount = 0;
        foreach (var item in positions) {
            // One vertex is added every 0.07 s, so the 20-point line takes about 1.4 s to draw
            // before it is cleared and a new copy starts.
            yield return new WaitForSeconds(.07f);
            if (!rockTutorialActivated) {
                break;
            }
            tmpGestureLineRenderer.positionCount = ++vertexCount;
            tmpGestureLineRenderer.SetPosition(vertexCount - 1, item);
        }

        //clear the rock
        tmpGestureLineRenderer.positionCount=0;
        Destroy(tmpGesture.gameObject);
        if (rockTutorialActivated) {
            StartCoroutine(createLine(positions));
        }
    }
}
