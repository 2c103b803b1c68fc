/*
 * Lets the player switch the kingdom between worlds 1 to 5 and buy a larger map distance,
 * rebuilding the tile map after each change. Start wires the five buttons to OnClick with fixed
 * world numbers. Update keeps the map picture and the distance upgrade price current, showing
 * "Max" once distance reaches gameKernel.max_level_map_update. Both kinds of change save the game,
 * then call mapGenerator's ChangeWorld, Delete and LoadKingdom in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowSelectKingdomMapController : MonoBehaviour {
    public Image map;
    public GenerateMap mapGenerator;
    public Button button1;
    public Button button2;
    public Button button3;
    public Button button4;
    public Button button5;
    public Text textCostDistance;

    // Use this for initialization
    void Start () {
        map.sprite = Tiles.GetPictureMap(Game.game.player.kingdom.world);
        button1.onClick.AddListener(() =>OnClick(1));
        button2.onClick.AddListener(() => OnClick(2));
        button3.onClick.AddListener(() => OnClick(3));
        button4.onClick.AddListener(() => OnClick(4));
        button5.onClick.AddListener(() => OnClick(5));
    }
	
	// Update is called once per frame
	void Update () {
        map.sprite = Tiles.GetPictureMap(Game.game.player.kingdom.world);

        // For example, a max of 3 with distance 3 shows "Max", while distance 2 shows the cost of
        // the next step.
        if (Game.game.gameKernel.max_level_map_update > Game.game.player.kingdom.distance) {
            textCostDistance.text = Game.game.player.kingdom.GetCostUpdateDistance().ToString();
        } else {
            textCostDistance.text = "Max";
        }
    }

    public void OnClick(int world) {
        // This reads the world before it is reassigned, so the picture switches only on the next
        // Update.
        map.sprite = Tiles.GetPictureMap(Game.game.player.kingdom.world);
        Game.game.player.kingdom.world = world;
        Game.SaveGame();
        mapGenerator.ChangeWorld();

        //Delete and change tiles
        mapGenerator.Delete();
        mapGenerator.LoadKingdom(Game.game.player.kingdom, false);
    }

    public void OnClickUpdateDistance() {

        if (Game.game.gameKernel.max_level_map_update > Game.game.player.kingdom.distance && 
            Game.game.player.gold >= Game.game.player.kingdom.GetCostUpdateDistance()) {
            // The cost is charged before distance is incremented, so it matches the value just
            // checked.
            Game.game.player.gold -= Game.game.player.kingdom.GetCostUpdateDistance();

            Game.game.player.kingdom.distance++;
            Game.SaveGame();
            mapGenerator.ChangeWorld();
            //Delete and change tiles
            mapGenerator.Delete();
            mapGenerator.LoadKingdom(Game.game.player.kingdom, false);
        }
    }
}
