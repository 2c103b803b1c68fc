/*
 * Builds a side-scrolling level when the object wakes. It lays a row of ground tiles along x, sets
 * the sky sprite and camera x-bounds, then loads saved kingdoms. A kingdom's built traps, blocks
 * and guardians are spawned at their stored positions, while unbuilt ones are only counted per
 * type. The single-kingdom path loads one kingdom at offset 0. The two-kingdom path places the
 * second kingdom to the right of the first. Each spawned object is recorded so Delete can tear the
 * layout down, and ChangeWorld swaps the tiles and sky. Game.game must already hold the player or
 * skirmish data when Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenerateMap : MonoBehaviour {
    public float distance;

    /// <summary>
    /// Horizontal step between ground tiles; each tile loop adds it to the next tile's x.
    /// </summary>
    private float inc = 63.99f;
    private Vector2 king1Pos;
    private Vector2 king2Pos;
    /// <summary>
    /// Spawn points are set only by GenerateMapTwoKingdom, so after the single-kingdom path they
    /// stay at their default zero vectors.
    /// </summary>
    private Vector2 spawn1;
    private Vector2 spawn2;
    /// <summary>
    /// Counts of unbuilt items per type, filled by LoadKingdom; a key appears on its first unbuilt
    /// item with count 1.
    /// </summary>
    private Dictionary<Block.Type, int> blockMap = new Dictionary<Block.Type, int>();
    private Dictionary<Entity.Type, int> minionMap = new Dictionary<Entity.Type, int>();
    private Dictionary<Trap.TrapType, int> trapsMap = new Dictionary<Trap.TrapType, int>();
    private List<GameObject> tiles = new List<GameObject>();
    /// <summary>
    /// Every object LoadKingdom spawns, including the build-mode king and guardian wrapper parents,
    /// so Delete can remove them.
    /// </summary>
    private List<GameObject> blocksList = new List<GameObject>();

    public SpriteRenderer background;
    /// <summary>
    /// Chooses the single-kingdom path in Awake and makes the sky and tiles use the player's world
    /// instead of player2's.
    /// </summary>
    public bool loadPlayerKingdom = false;
    public GameObject kingEnemy;
    public GameObject kingPlayer;
    /// <summary>
    /// In LoadKingdom, selects the battle king placement and camera jump; when false, chest timers
    /// are copied from saved data.
    /// </summary>
    public bool gameMode;
    public bool playerOnRight;

    public Dictionary<Block.Type, int> BlockMap { get => blockMap; set => blockMap = value; }
    public Dictionary<Entity.Type, int> MinionMap { get => minionMap; set => minionMap = value; }
    public List<GameObject> BlocksList { get => blocksList; set => blocksList = value; }
    public Dictionary<Trap.TrapType, int> TrapsMap { get => trapsMap; set => trapsMap = value; }

    void Awake() {
        if (loadPlayerKingdom)
        {
            CreateMap();
            
        }else
        {
            CreateMapTwoKingdoms();
        }
    }

    public void CreateMapTwoKingdoms()
    {
        // This must come first because LoadKingdom reads playerOnRight when placing kings.
        playerOnRight = Game.game.skirmish.playerOnRight;
        GenerateMapTwoKingdom();
        // From Awake this path runs with loadPlayerKingdom false, so the sky and tiles use
        // player2's world.
        background.sprite = Sky.GetSky(loadPlayerKingdom ? Game.game.player.kingdom.world : Game.game.skirmish.player2.kingdom.world);
        // isEnemy follows the side, not the owner: the left kingdom gets false and the right one
        // true, and LoadKingdom's king logic uses playerOnRight to decide which king object goes
        // where. The right kingdom is shifted by the left one's distance plus 20, e.g. 30 gives an
        // offset of 50.
        if (playerOnRight)
        {
            LoadKingdom(Game.game.skirmish.player2.kingdom, false, 0, false);
            LoadKingdom(Game.game.skirmish.player1.kingdom, false, Game.game.skirmish.player2.kingdom.GetDistance()+20, true);
        }
        else
        {
            LoadKingdom(Game.game.skirmish.player1.kingdom, false, 0, false);
            LoadKingdom(Game.game.skirmish.player2.kingdom, false, Game.game.skirmish.player1.kingdom.GetDistance() + 20, true);
        }
    }

    public void CreateMap()
    {
        Generate();
        background.sprite = Sky.GetSky(loadPlayerKingdom ? Game.game.player.kingdom.world : Game.game.skirmish.player2.kingdom.world);
        LoadKingdom(Game.game.player.kingdom);
    }
    void GenerateMapTwoKingdom()
    {
        float distance;
        // The local variable hides the public distance field, which stays unchanged. Example:
        // kingdom distances 30 and 40 give 30 + 40 + 45 = 115.
        distance = Game.game.skirmish.player1.kingdom.GetDistance() + Game.game.skirmish.player2.kingdom.GetDistance() + 25 + 20;
        float ini = 60;
        float fin = 60;
        // Tiles start at x=60 and step by inc until x reaches distance+150. With distance 115 the
        // limit is 265, so tiles go at 60, 123.99, 187.98 and 251.97, and the loop stops at
        // 315.96.
        while (fin < distance + 150) {
            GameObject tmp = Instantiate(Tiles.GetTile(loadPlayerKingdom ? Game.game.player.kingdom.world : Game.game.skirmish.player2.kingdom.world) as GameObject);
            // z of 50 puts the tiles behind the gameplay objects, which are placed at negative z.
            tmp.transform.position = new Vector3(fin, 4.55f, 50f);
            fin += inc;
            tiles.Add(tmp);
        }

        king1Pos = new Vector2(ini, -0.5f);
        king2Pos = new Vector2(ini + distance, -0.5f);
        spawn1 = new Vector2(ini + 2, -0.5f);
        // Spawn points sit 2 units right of the left king and 10 units beyond the right king.
        spawn2 = new Vector2(ini + distance + 10, -0.5f);
        // With distance 115 this passes 87 and 163.
        Camera.main.GetComponent<CameraScript>().SetCameraXOffset(ini + 27, distance + ini - 12);
    }

    void Generate() {

        float distance;
        // Example: a kingdom distance of 30 gives 70, so tiles are laid until x reaches 170. That
        // means tiles at 60 and 123.99 only.
        distance = loadPlayerKingdom ? Game.game.player.kingdom.GetDistance() + 40 : Game.game.skirmish.player2.kingdom.GetDistance() + 40;
        float ini = 60;
        float fin = 60;

        while (fin < distance +100) {
            GameObject tmp = Instantiate(Tiles.GetTile(loadPlayerKingdom? Game.game.player.kingdom.world : Game.game.skirmish.player2.kingdom.world) as GameObject);
            tmp.transform.position = new Vector3(fin, 4.55f, 50f);
            fin += inc;
            tiles.Add(tmp);
        }

        king1Pos = new Vector2(ini, -0.5f);
        king2Pos = new Vector2(ini+distance, -0.5f);
        // Puts the camera at x=97 (60+37) and also resets it whenever ChangeWorld regenerates.
        Camera.main.transform.position = new Vector3(ini + 20 + 15 + 2, 8, -15);
        // Passes 90 and distance+50, e.g. 90 and 120 for distance 70.
        Camera.main.GetComponent<CameraScript>().SetCameraXOffset(ini+30, distance + ini-10);
    }

    /// <summary>
    /// Both spawn getters only return meaningful points after the two-kingdom generation has run.
    /// </summary>
    public Vector2 GetSpawnPlayer1() {
        return spawn1;
    }

    public Vector2 GetSpawnPlayer2() {
        return spawn2;
    }

    /// <summary>
    /// Old tiles are destroyed and dropped from the list before Generate, which appends to it, so
    /// stale tiles don't pile up.
    /// </summary>
    public void ChangeWorld() {

        foreach (GameObject tmp in tiles)
        {
            Destroy(tmp);
        }
        tiles.Clear();
        background.sprite = Sky.GetSky(loadPlayerKingdom ? Game.game.player.kingdom.world : Game.game.skirmish.player2.kingdom.world);

        // Only the tiles are rebuilt; spawned kingdom objects are left in place, but the camera
        // position and bounds are reset.
        Generate();
    }

    /// <summary>
    /// Toggles a block between upright and rotated 90 degrees about z. The check reads the
    /// quaternion's z component, not an angle. It is 0 at identity and about 0.707 after a 90°
    /// turn, which rounds to 1. Any other rounded value leaves the object untouched.
    /// </summary>
    void RotateBlock(GameObject obj){
        if ((Mathf.Round(obj.transform.rotation.z)) == 0){
            // Width-3 blocks get a 0.33 child and collider offset, other widths 0.25, so the
            // sprite and collider stay aligned after the turn.
            if (obj.transform.localScale.x == 3){
                obj.transform.Rotate(new Vector3(0, 0, 90));
                obj.transform.GetChild(0).localPosition = new Vector3(0.33f, -0.5f, 0);
                obj.GetComponent<BoxCollider2D>().offset = new Vector2(0.33f, -0.5f);
            }else{
                obj.transform.Rotate(new Vector3(0, 0, 90));
                obj.transform.GetChild(0).localPosition = new Vector3(0.25f, -0.5f, 0);
                obj.GetComponent<BoxCollider2D>().offset = new Vector2(0.25f, -0.5f);
            }
        }else if ((Mathf.Round(obj.transform.rotation.z))==1){
            // Turning back resets to identity with the unrotated offset of (0.5, 0).
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.GetChild(0).localPosition = new Vector3(0.5f,0,0);
            obj.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
        }
    }

    public void LoadKingdom(Kingdom kingdom){
        LoadKingdom(kingdom, false, 0);
    }

    /// <summary>
    /// Entries already destroyed are null and are skipped. Objects carrying PlayerKingdomController
    /// survive, but the list and all three count maps are cleared anyway, so survivors are no
    /// longer tracked.
    /// </summary>
    public void Delete() {
        foreach (GameObject block in blocksList) {
            if (block !=null && block.GetComponent<PlayerKingdomController>() == null) {
                Destroy(block);
            }
            
        }
        blocksList.Clear();
        minionMap.Clear();
        blockMap.Clear();
        trapsMap.Clear();
    }

    /// <summary>
    /// Each of traps, blocks and guardians is either spawned, when built, or tallied into its count
    /// map. Build mode freezes physics and switches off detectors, presumably for editing.
    /// Otherwise traps and guardians get entity stats from Game.game.player, whichever kingdom is
    /// being loaded. The king objects are placed last.
    /// </summary>
    public void LoadKingdom(Kingdom kingdom, bool buildMode, float xOffset = 0, bool isEnemy = true){
        foreach (TrapBuilding t in kingdom.traps) {
            
            if (t.isBuild) {
                GameObject trapAux = Instantiate(Traps.GetTrap(t.type));
                trapAux.GetComponent<EntityController>().isEnemy = isEnemy;
                if (buildMode){
                    var detector = trapAux.transform.Find("Detector");
                    if (detector != null){
                        detector.gameObject.SetActive(false);
                    }
                    trapAux.GetComponent<Rigidbody2D>().isKinematic = true;
                    trapAux.transform.position = new Vector3(t.x+xOffset, t.y, -8);
                }else{
                    trapAux.GetComponent<EntityController>().Entity = Game.game.player.GetTrap(t.type); ;
                    trapAux.GetComponent<EntityController>().isGuarding = true;
                    // Outside build mode, traps of a non-enemy kingdom are shifted 2 units further
                    // right than enemy ones.
                    if(isEnemy)
                        trapAux.transform.position = new Vector3(t.x+xOffset, t.y, -8);
                    else
                        trapAux.transform.position = new Vector3(t.x+xOffset+2, t.y, -8);
                }
                // Chest open times come from the saved trap data only when not in gameMode.
                if(trapAux.GetComponent<ChestController>()!=null && !gameMode)
                    trapAux.GetComponent<ChestController>().time_to_open = t.date;
                blocksList.Add(trapAux);
            } else {
                if(!trapsMap.ContainsKey(t.type)) {
                    trapsMap.Add(t.type, 1);
                } else {
                    trapsMap[t.type] ++;
                }
            }
        }
        foreach (Block block in kingdom.blocks)
        {
            if (block.isBuild) {
                GameObject blockAux = Instantiate(Blocks.GetBlock(block.type));
                blockAux.GetComponent<BuildingController>().type = block.type;
                blockAux.GetComponent<BuildingController>().isEnemy = isEnemy;
                if (buildMode){
                    blockAux.GetComponent<Rigidbody2D>().isKinematic = true;
                }
                blockAux.transform.position = new Vector3(block.x+xOffset, block.y, -8);
                // RotateBlock toggles, so it is applied once to the freshly made upright prefab
                // after positioning.
                if (block.isRotated)
                    RotateBlock(blockAux);
                blocksList.Add(blockAux);
            } else {
                if(!blockMap.ContainsKey(block.type)) {
                    blockMap.Add(block.type, 1);
                } else {
                    blockMap[block.type] ++;
                }
            }
        }
        foreach (Guardian block in kingdom.guardians)
        {
            if (block.isBuild) {
                GameObject guardian = Instantiate(Minions.GetPrefab(block.minion)) as GameObject;
                guardian.GetComponent<EntityController>().stopMoving = true;
                guardian.GetComponent<EntityController>().isEnemy = isEnemy ;
                guardian.GetComponent<EntityController>().isGuarding = true;
                if (buildMode){
                    // The guardian is put at (0.5, -0.5) under a new parent that is still at the
                    // origin. Moving the parent then leaves the guardian at block.x+0.5,
                    // block.y-0.5 without xOffset, and the parent is what gets tracked.
                    guardian.transform.Find("Detector").gameObject.SetActive(false);
                    guardian.GetComponent<Rigidbody2D>().isKinematic = true;
                    GameObject fatherAux = new GameObject();
                    guardian.transform.SetParent(fatherAux.transform);
                    guardian.transform.position = new Vector3(0.5f, -0.5f, -5);
                    fatherAux.transform.position = new Vector3(block.x, block.y, -5);
                    blocksList.Add(fatherAux);
                }else{
                    guardian.GetComponent<EntityController>().Entity = Game.game.player.GetMinion(block.minion);
                    guardian.transform.position = new Vector3(block.x + 0.5f+xOffset, block.y-0.5f, -5);
                    // Enemy guardians swap the sprite of their first child named Body when Minions
                    // supplies a non-null one.
                    if (isEnemy) {
                        foreach (Transform tm in guardian.transform){
                            if (tm.name.Equals("Body")) {
                                Sprite sp = Minions.GetSpriteBody(block.minion);
                                if (sp != null) tm.GetComponent<SpriteRenderer>().sprite = sp;
                                break;
                            }
                        }
                    }
                    blocksList.Add(guardian);
                }
            } else {
                if (!minionMap.ContainsKey(block.minion)) {
                    minionMap.Add(block.minion, 1);
                } else {
                    minionMap[block.minion] ++;
                }
            }
        }
        // In build mode the king is placed from Game.game.player's kingdom position, not from the
        // kingdom passed in.
        if (buildMode){
            kingEnemy.transform.Find("Body").Find("Detector").gameObject.SetActive(false);
            kingEnemy.GetComponent<Rigidbody2D>().isKinematic = true;
            kingEnemy.transform.position = new Vector3(Game.game.player.kingdom.playerX, Game.game.player.kingdom.playerY, -5);
            blocksList.Add(kingEnemy);
        }else{
            if (gameMode) {
                // With the player on the right, the left kingdom (isEnemy false) places kingEnemy
                // at playerX+2 and the right kingdom places kingPlayer with xOffset. Otherwise the
                // roles are swapped. In both layouts kingEnemy shows its life bar and kingPlayer
                // hides it.
                if (playerOnRight) {
                    if (!isEnemy) {
                        kingEnemy.transform.position = new Vector3(kingdom.playerX + 2, kingdom.playerY, -5);
                        kingEnemy.transform.Find("Body").Find("BarLife").gameObject.SetActive(true);
                        kingEnemy.GetComponent<EntityController>().stopMoving = true;
                        kingEnemy.GetComponent<EntityController>().SetPlayerGuarding(true);
                        kingEnemy.GetComponent<EntityController>().isGuarding = true;
                    } else {
                        kingPlayer.transform.position = new Vector3(kingdom.playerX+xOffset, kingdom.playerY, -5);
                        kingPlayer.transform.Find("Body").Find("BarLife").gameObject.SetActive(false);
                        kingPlayer.GetComponent<EntityController>().stopMoving = true;
                        kingPlayer.GetComponent<EntityController>().isEnemy = true;
                        kingPlayer.GetComponent<EntityController>().isGuarding = true;
                    }
                } else {
                    if (isEnemy) {
                        kingEnemy.transform.position = new Vector3(kingdom.playerX + xOffset, kingdom.playerY, -5);
                        kingEnemy.transform.Find("Body").Find("BarLife").gameObject.SetActive(true);
                        kingEnemy.GetComponent<EntityController>().stopMoving = true;
                        kingEnemy.GetComponent<EntityController>().isEnemy = true;
                        kingEnemy.GetComponent<EntityController>().isGuarding = true;
                    } else {
                        kingPlayer.transform.position = new Vector3(kingdom.playerX + 2, kingdom.playerY, -5);
                        kingPlayer.transform.Find("Body").Find("BarLife").gameObject.SetActive(false);
                        kingPlayer.GetComponent<EntityController>().stopMoving = true;
                        kingPlayer.GetComponent<EntityController>().isEnemy = false;
                        kingPlayer.GetComponent<EntityController>().isGuarding = true;
                    }
                }
            }else{
                // Outside gameMode, only kingEnemy is placed, with bar and detector hidden and
                // non-kinematic physics.
                kingEnemy.transform.position = new Vector3(kingdom.playerX+xOffset, kingdom.playerY, -5);
                kingEnemy.transform.Find("Body").Find("BarLife").gameObject.SetActive(false);
                kingEnemy.transform.Find("Body").Find("Detector").gameObject.SetActive(false);
                kingEnemy.GetComponent<Rigidbody2D>().isKinematic = false;
                kingEnemy.GetComponent<EntityController>().stopMoving = true;
                kingEnemy.GetComponent<EntityController>().isEnemy = true;
                kingEnemy.GetComponent<EntityController>().isGuarding = true;
            }
        }

        // In the two-kingdom flow this runs after each load, so the camera ends where kingPlayer
        // was placed; -15 matches the depth used in Generate.
        if (gameMode) {
            Camera.main.transform.position = new Vector3(kingPlayer.transform.position.x, kingPlayer.transform.position.y, -15);
        }
    }
}
