using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class BuildController : MonoBehaviour {

	public GameObject levelUpWindow;
	public GameObject gridLine=null;
	public GameObject buttons;//auxiliar game object for organizing buttons in the build UI
	public GameObject button;//the prefab for the button of the build UI

	private GameObject objSelected;//the game object selected for moving
	private Vector3 posObjSelected;//the positon of the object selected
	private float timeOnClick;//time since the click started
	private List<Vector2> map;//the matrix of the map
	private GameObject grid;//auxiliar game object to instantiate the grid
	public  GenerateMap mapGenerator;//the generator of the map

	public GameObject rightBar;//UI right bar
	public GameObject buildUI;//UI build UI 
	public GameObject idleUI;//UI idle UI
	List<GameObject> buttonsCreated;//list of buttons in the build UI

	private bool changedPosition;//did the object selected change position
	private bool createdBlock;//is created new block

	private float yOffsetMax;//grid's y-axis limit
	private float xStart;//the place where building can begin on x-axis
	private bool isBuilding;//is it in the build mode
	private GameObject objActions;//the selected object
	public GameObject actionBlocksButtons;//the obj that contain the actions buttons

	public void Start () {
		// The height limit and build start must be set before ActivateGrid, which uses both to
		// size and place the grid.
		yOffsetMax = 15;
		xStart = 80;
		ActivateGrid ();
		map = new List<Vector2> ();
		buttonsCreated = new List<GameObject> ();
		UpdateMap ();
		buttons.SetActive (false);
		grid.SetActive (false);
	}


	/// <summary>
    /// Create button for a new trap
    /// </summary>
    /// <param name="type">the type of the trap</param>
	/// <param name="n">the number of available traps</param>
	private void CreateButton(Trap.TrapType type, int n){
		GameObject obj = Object.Instantiate (button);
		obj.GetComponent<CreateBlockButton> ().typeEntity = Entity.Type.TRAP;
		obj.GetComponent<CreateBlockButton> ().trapType = type;
		obj.transform.SetParent (buttons.transform);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<CreateBlockButton> ().SetController (this);
		obj.GetComponent<CreateBlockButton> ().SetQuantity (n);
		buttonsCreated.Add (obj);
	}


	/// <summary>
    /// Create button for a new block
    /// </summary>
    /// <param name="type">the type of the building</param>
	/// <param name="n">the number of available buildings</param>
	private void CreateButton(Block.Type type, int n){
		GameObject obj = Object.Instantiate (button);
		obj.GetComponent<CreateBlockButton>().type = type;
		obj.transform.SetParent (buttons.transform);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<CreateBlockButton>().SetController (this);
		obj.GetComponent<CreateBlockButton>().SetQuantity (n);
		buttonsCreated.Add (obj);
	}


	/// <summary>
    /// Get the button for a certain trap
    /// </summary>
    /// <param name="type">the type of the trap</param>
	/// <returns>the button for the trap</returns>
	private GameObject GetButton(Trap.TrapType type){
		foreach(GameObject obj in buttonsCreated){
			if (obj != null && obj.GetComponent<CreateBlockButton> () != null) {
				if (obj.GetComponent<CreateBlockButton> ().trapType == type) {
					return obj;
				}
			}
		}
		return null;
	}


	/// <summary>
    /// Get the button for a certain block
    /// </summary>
    /// <param name="type">the type of the block</param>
	/// <returns>the button for the block</returns>
	private GameObject GetButton(Block.Type type){
		foreach (GameObject obj in buttonsCreated) {
			if (obj != null && obj.GetComponent<CreateBlockButton> () != null) {
				if (obj.GetComponent<CreateBlockButton> ().type == type) {
					return obj;
				}
			}
		}
		return null;
	}


	/// <summary>
    /// Get the button for a certain entity
    /// </summary>
    /// <param name="type">the type of the entity</param>
	/// <returns>the button for the entity</returns>
	private GameObject GetButton(Entity.Type type){
		foreach (GameObject obj in buttonsCreated) {
			if (obj != null && obj.GetComponent<CreateBlockButton> () != null && obj.GetComponent<CreateBlockButton> ().typeEntity == type) {
				return obj;
			}
		}
		return null;
	}


	/// <summary>
    /// Create button for a new entity
    /// </summary>
    /// <param name="type">the type of the entity</param>
	/// <param name="n">the number of available entities</param>
	private void CreateButton(Entity.Type type, int n){
		GameObject obj = Object.Instantiate (button);
		obj.GetComponent<CreateBlockButton>().typeEntity = type;
		obj.transform.SetParent (buttons.transform);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<CreateBlockButton>().SetController (this);
		obj.GetComponent<CreateBlockButton>().SetQuantity (n);
		buttonsCreated.Add (obj);
	}


	/// <summary>
    /// Animate the UI
    /// </summary>
	public void UiAnimation(){
		foreach(Transform t in buildUI.transform)
		{
			if (isBuilding) {
				t.gameObject.GetComponent<EMOpenCloseMotion> ().Open (false);
			} else {
				t.gameObject.GetComponent<EMOpenCloseMotion> ().Close (false);
			}
		}
		if (isBuilding) {
			idleUI.gameObject.GetComponent<EMOpenCloseMotion> ().Close (false);
			rightBar.gameObject.GetComponent<EMOpenCloseMotion> ().Close (false);
		} else {
			idleUI.gameObject.GetComponent<EMOpenCloseMotion> ().Open (false);
			rightBar.gameObject.GetComponent<EMOpenCloseMotion> ().Open (false);
		}
	}


	/// <summary>
    /// What to do on clicking the build button
    /// </summary>
	public void OnClickBuilding(){
		isBuilding=true;
		UiAnimation ();
		buttons.SetActive (isBuilding);
		grid.SetActive (isBuilding);
		Camera.main.GetComponent<CameraScript> ().lockCamera (false);
		mapGenerator.Delete ();
		mapGenerator.LoadKingdom (Game.game.player.kingdom,true,0f,true);
		// The occupied cells are those of the layout just loaded, not of a cancelled one.
		UpdateMap ();
		foreach(Transform child in buttons.transform)
		{
			Destroy(child.gameObject);
		}
		// Buttons are rebuilt from the stock counts the map generator reports after loading in
		// build mode, one per type.
		foreach (Block.Type key in mapGenerator.BlockMap.Keys) {
			CreateButton (key, mapGenerator.BlockMap [key]);
		}
		foreach (Entity.Type key in mapGenerator.MinionMap.Keys) {
			CreateButton (key, mapGenerator.MinionMap [key]);
		}
		foreach (Trap.TrapType key in mapGenerator.TrapsMap.Keys) {
			CreateButton (key, mapGenerator.TrapsMap [key]);
		}
		Camera.main.GetComponent<CameraScript> ().SmoothTransition (89, 2, 8);
		ActivateGrid ();
	}



	/// <summary>
    /// What to do on clicking the apply button
    /// </summary>
	public void OnClickApply(){
		// Save runs before the reload so the kingdom is loaded again from the layout just placed.
		Save ();
		mapGenerator.Delete ();
		mapGenerator.LoadKingdom (Game.game.player.kingdom,false,0f,true);
		isBuilding=false;
		UiAnimation ();
		buttons.SetActive (isBuilding);
		grid.SetActive (isBuilding);
		Camera.main.GetComponent<CameraScript> ().lockCamera (false);
	}



	/// <summary>
    /// What to do on clicking the cancel button
    /// </summary>
	public void OnClickCancel(){
		mapGenerator.Delete ();
		mapGenerator.LoadKingdom (Game.game.player.kingdom,false,0f,true);
		isBuilding=false;
		UiAnimation ();
		buttons.SetActive (isBuilding);
		grid.SetActive (isBuilding);
		Camera.main.GetComponent<CameraScript> ().lockCamera (false);
	}



	void Update () {
		if (isBuilding && GamepadController.isButton0Down()&&!GamepadController.IsPointerOverUIObject()) {
			actionBlocksButtons.SetActive (false);
			objSelected = GamepadController.ClickSelect ();
			if (objSelected != null && objSelected.GetComponent<EntityController> () != null) {
				if (objSelected.GetComponent<BuildingController> () == null
					&& !(objSelected.GetComponent<EntityController> ().Entity is Trap)
					&& objSelected.GetComponent<ChestController> () == null
					&& objSelected.GetComponent<PlayerKingdomController> () == null) {
					// Guardians are wrapped in an empty parent, so the click lands on the child;
					// moving and saving work on the parent, whose position is the snapped cell.
					objSelected = objSelected.transform.parent.gameObject;
				}
				Camera.main.GetComponent<CameraScript> ().lockCamera (true);
				// The selected object's cells are taken out of the occupied list before dragging
				// so IsCorrectPlace does not see the object colliding with itself; UpdateMap on
				// release puts them back.
				RemoveFromMap (objSelected.transform.position, objSelected);
				posObjSelected = objSelected.transform.position;
			} else {
				objSelected = null;
			}
			timeOnClick = 0.0f;
		} else if (isBuilding && GamepadController.isButton0()) {
			if (objSelected != null) {
				Vector2 scale = GetScale (objSelected);
				Vector3 pos = GamepadController.getRelativePosition();
				// Wide pieces are shifted one cell left so the pointer sits near their middle;
				// e.g. a pointer at x 90.4 with scale 3 snaps to 89.
				int bias = (scale.x >= 3) ? 1 : 0;
				Vector3 newPos = new Vector3 (Mathf.Round (pos.x-bias), Mathf.Round (pos.y), objSelected.transform.position.z);
				if (IsCorrectPlace (objSelected, newPos)) {
					objSelected.transform.position = newPos;
				} else {
					// If the snapped cell is blocked, nearby cells are tried along the longer
					// side, right before left or up before down, up to one less than the length;
					// if none fits the object stays where it was.
					if (scale.x > scale.y) {
						for (int j = 1; j < scale.x; j++) {
							Vector3 rightPos = new Vector3 (Mathf.Round (newPos.x + j), Mathf.Round (newPos.y), newPos.z);
							Vector3 leftPos = new Vector3 (Mathf.Round (newPos.x - j), Mathf.Round (newPos.y), newPos.z);
							if (IsCorrectPlace (objSelected, rightPos)) {
								objSelected.transform.position = rightPos;
								break;
							} else if (IsCorrectPlace (objSelected, leftPos)) {
								objSelected.transform.position = leftPos;
								break;
							}
						}
					} else {
						for (int j = 1; j < scale.y; j++) {
							Vector3 upPos = new Vector3 (Mathf.Round (newPos.x), Mathf.Round (newPos.y + j), newPos.z);
							Vector3 downPos = new Vector3 (Mathf.Round (newPos.x), Mathf.Round (newPos.y - j), newPos.z);
							if (IsCorrectPlace (objSelected, upPos)) {
								objSelected.transform.position = upPos;
								break;
							} else if (IsCorrectPlace (objSelected, downPos)) {
								objSelected.transform.position = downPos;
								break;
							}
						}
					}
				}
			}
			if (objSelected != null && !IsSamePosition (posObjSelected, objSelected.transform.position) && !changedPosition) {
				changedPosition = true;
			}
			timeOnClick += Time.deltaTime;
		} else if (isBuilding && GamepadController.isButton0Up()) {
			// A press released within 0.1 seconds counts as a tap and opens the action buttons
			// instead of a drag; the player's kingdom piece never gets them, so it cannot be
			// deleted or rotated.
			if (objSelected != null && timeOnClick < 0.1f && objSelected.GetComponent<PlayerKingdomController>()==null) {
				objActions = objSelected;
				actionBlocksButtons.SetActive (true);
				actionBlocksButtons.transform.position = objSelected.transform.position;
			}
			// A new piece released where it does not fit is removed and its stock given back, so a
			// failed drop costs nothing.
			if (objSelected != null && createdBlock) {
				Vector3 newPos = new Vector3 (Mathf.Round (objSelected.transform.position.x), Mathf.Round (objSelected.transform.position.y), objSelected.transform.position.z);
				if (!IsCorrectPlace (objSelected, newPos)) {
					OnDestroyBlock (objSelected);
				}
			}

			changedPosition = false;
			// The occupied list is rebuilt from every object on release, which also restores the
			// cells removed when the drag began.
			UpdateMap ();
			objSelected = null;
			createdBlock = false;
			Camera.main.GetComponent<CameraScript> ().lockCamera (false);
		}
	}


	/// <summary>
    /// When delete button click
    /// </summary>
	public void OnDeleteBlock(){
		if (objActions != null) {
			OnDestroyBlock (objActions);
			UpdateMap ();
			objActions = null;
			actionBlocksButtons.SetActive (false);
		}
	}


	/// <summary>
    /// When rotate button click
    /// </summary>
	public void OnRotateClick(){
		if (objActions != null) {
			if (objActions.transform.localScale.x > 1 && objActions.GetComponent<BuildingController> () != null) {
				RemoveFromMap (objActions.transform.position, objActions);
				RotateBlock (objActions);
				Vector3 newPos = new Vector3 (Mathf.Round (objActions.transform.position.x), Mathf.Round (objActions.transform.position.y), objActions.transform.position.z);
				// When the rotated footprint does not fit, a second rotation turns the building
				// back to its unrotated state.
				if (!IsCorrectPlace (objActions, newPos)) {
					RotateBlock (objActions);
				}
				UpdateMap ();
			}
		}
		objActions = null;
		actionBlocksButtons.SetActive (false);
	}


	/// <summary>
    /// What to do on destroying block
    /// </summary>
	/// <param name="objSelected">the object to destroy</param>
	private void OnDestroyBlock(GameObject objSelected){
		// Removing an object gives its item back to the matching button, or makes a new button
		// with a count of 1 if that type's button was already destroyed at zero.
		if (objSelected.GetComponent<BuildingController> () != null) {
			GameObject button = GetButton (objSelected.GetComponent<BuildingController> ().type);
			if (button != null) {
				button.GetComponent<CreateBlockButton> ().OnDestroyBlock ();
			} else {
				CreateButton (objSelected.GetComponent<BuildingController> ().type, 1);
			}
		} else if (objSelected.GetComponent<EntityController> () != null && objSelected.GetComponent<EntityController> ().Entity is Trap) {
			GameObject button = GetButton ((objSelected.GetComponent<EntityController> ().Entity as Trap).trapType);
			if (button != null) {
				button.GetComponent<CreateBlockButton> ().OnDestroyBlock ();
			} else {
				CreateButton ((objSelected.GetComponent<EntityController> ().Entity as Trap).trapType, 1);
			}
		} else {
			GameObject button = GetButton (objSelected.GetComponentInChildren<EntityController> ().Entity.type);
			if (button != null) {
				button.GetComponent<CreateBlockButton> ().OnDestroyBlock ();
			} else {
				CreateButton (objSelected.GetComponentInChildren<EntityController> ().Entity.type, 1);
			}
		}
		// The object leaves the generator list too, or Save would still write it.
		mapGenerator.BlocksList.Remove (objSelected);
		Object.Destroy (objSelected);
	}


	/// <summary>
    /// does the two given position equal
    /// </summary>
	/// <param name="pos1">the first position</param>
	/// <param name="pos2">the second position</param>
	/// <returns>whether the position are equal</returns>
	private bool IsSamePosition(Vector3 pos1, Vector3 pos2){
		if (Mathf.Round(pos1.x) == Mathf.Round(pos2.x) && Mathf.Round(pos1.y) == Mathf.Round(pos2.y)) {
			return true;
		}
		return false;
	}


	/// <summary>
    /// Rotates the building
    /// </summary>
	/// <param name="obj">the obj to rotate</param>
	private void RotateBlock(GameObject obj){
		// rotation.z here is the quaternion component, not an angle: about 0 unrotated and about
		// 0.707 after a 90 degree turn, which rounds to 1.
		if (Mathf.Round (obj.transform.rotation.z) == 0) {
			if (obj.transform.localScale.x == 3) {
				obj.transform.Rotate (new Vector3 (0, 0, 90f));
				// Rotating moves the sprite child and collider offset so they line up with the new
				// footprint; width 3 and other widths use different offsets.
				obj.transform.GetChild (0).localPosition = new Vector3 (0.33f, -0.5f, 0);
				obj.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.33f, -0.5f);
			} else {
				obj.transform.Rotate (new Vector3 (0, 0, 90f));
				obj.transform.GetChild(0).localPosition = new Vector3 (0.25f, -0.5f, 0);
				obj.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.25f, -0.5f);
			}
		} else if (Mathf.Round (obj.transform.rotation.z) == 1) {
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.GetChild(0).localPosition = new Vector3 (0.5f,0,0);
			obj.GetComponent <BoxCollider2D> ().offset = new Vector2 (0.5f, 0);
		}
	}



	/// <summary>
    /// Creates new trap to move on the map
    /// </summary>
	/// <param name="type">the type of the trap</param>
	public void CreateNewTrap(Trap.TrapType type){
		// New traps are kinematic enemies with their detector turned off so they stay still and do
		// not react while being placed.
		GameObject prefab = Traps.GetTrap (type);
		objSelected = Object.Instantiate (prefab);
		objSelected.GetComponent<Rigidbody2D> ().isKinematic = true;
		objSelected.GetComponent<EntityController> ().isEnemy = true;
		Transform detector = objSelected.transform.Find ("Detector");	
		if (detector != null) {
			detector.gameObject.SetActive (false);
		}
		Camera.main.GetComponent<CameraScript> ().lockCamera (true);
		mapGenerator.BlocksList.Add (objSelected);
		createdBlock = true;
	}

	/// <summary>
    /// Creates new block to move on the map
    /// </summary>
	/// <param name="type">the type of the block</param>
	public void CreateNewBlock(Block.Type type){
		GameObject obj = Blocks.GetBlock (type);
		objSelected = Object.Instantiate (obj);
		objSelected.GetComponent<BuildingController> ().type = type;
		objSelected.GetComponent<Rigidbody2D> ().isKinematic = true;
		Camera.main.GetComponent<CameraScript> ().lockCamera (true);
		mapGenerator.BlocksList.Add (objSelected);
		createdBlock = true;
	}



	/// <summary>
    /// Creates new entity to move on the map
    /// </summary>
	/// <param name="type">the type of the entity</param>
	public void CreateNewMinion(Entity.Type type){
		GameObject minion = Object.Instantiate(Minions.GetPrefab (type) as GameObject);
		minion.GetComponent<EntityController> ().stopMoving = true;
		minion.GetComponent<EntityController> ().isEnemy = true;
		minion.GetComponent<Rigidbody2D> ().isKinematic = true;
		minion.transform.Find ("Detector").gameObject.SetActive (false);
		// The empty parent is what gets dragged and saved; the minion is offset inside it to sit
		// within the 1 by 2 cell.
		objSelected = new GameObject ();
		minion.transform.SetParent (objSelected.transform);
		minion.transform.position = new Vector3 (0.5f, -0.5f, -5f);
		mapGenerator.BlocksList.Add (objSelected);
		createdBlock = true;
		Camera.main.GetComponent<CameraScript> ().lockCamera (true);
	}


	/// <summary>
    /// Check if the position is correct to place
    /// </summary>
	/// <param name="obj">the object</param>
	/// <param name="position">the position to check</param>
	/// <returns><value>true</value> if it is correct place, otherwise <value>false</value></returns>
	private bool IsCorrectPlace(GameObject obj, Vector3 position){
		float down, up, left, right;
		Vector2 scale = GetScale (obj);
		left = position.x;
		down = position.y;
		right = position.x + scale.x;
		up = position.y + scale.y;
		bool isIntersected = false;
		// A cell matches when both coordinates round to the same integer, so the occupied list
		// must already exclude the object itself, or it would always collide with its own cells.
		foreach (Vector2 t in map) {
			int yScale = Mathf.RoundToInt (scale.y);
			int xScale = Mathf.RoundToInt (scale.x);
			for (int i = 0; i < yScale; i++) {
				for (int j = 0; j < xScale; j++) {
					if (Mathf.Round (position.x + j) == Mathf.Round (t.x) && Mathf.Round (position.y + i) == Mathf.Round (t.y)) {
						isIntersected = true;
						break;
					}
				}
			}
		}
		// The footprint is tested against the given position, so the rectangle runs from
		// (position.x, position.y) to (position.x + scale.x, position.y + scale.y); e.g. a 3x2
		// trap at (82, 0) covers cells 82..84 and 0..1 and needs 85 <= distance + 80.
		return !isIntersected && down >= 0 && left >= xStart && up <= yOffsetMax && right <= Game.game.player.kingdom.GetDistance () + xStart;
	}



	/// <summary>
    /// Gets the vector with the bias for the center of the object
    /// </summary>
	/// <param name="obj">the object to ge the vector for</param>
	/// <returns>the vector with the bias for the center of the object</returns>
	private Vector2 GetBiasForIntersection(GameObject obj){
		Vector2 bias;
		// Same quaternion test as RotateBlock: a rounded z of 1 means rotated, so the half-length
		// moves to the y axis.
		if (Mathf.Round (obj.transform.rotation.z) == 1) {
			bias = new Vector2 (0, obj.transform.localScale.x / 2);
		} else {
			bias = new Vector2 (obj.transform.localScale.x / 2, 0);
		}
		return bias;
	}



	/// <summary>
    /// Gets the scale of the block
    /// </summary>
	/// <param name="obj">the game object of the block</param>
	/// <returns>the scale of the block</returns>
	private Vector2 GetScale(GameObject obj){
		if (obj.GetComponent<PlayerKingdomController> () != null) {
			return new Vector2 (2, 4);
		} else if (obj.GetComponent<ChestController>() != null) {
			return new Vector3 (3, 2);
		} else if (obj.GetComponent<EntityController>() != null && (obj.GetComponent<EntityController> ().Entity is Trap)) {
			return new Vector2 (3, 2);
		} else if (obj.GetComponent<BuildingController> () != null) {
			Vector2 scale = obj.transform.localScale;
			// A rotated building swaps width and height so its footprint follows the turn.
			if (Mathf.Round (obj.transform.rotation.z) == 1) {
				scale = new Vector2 (obj.transform.localScale.y, obj.transform.localScale.x);
			}
			return scale;
		}
		// Anything not matched above, such as a guardian wrapper, takes a 1 by 2 footprint.
		return new Vector2 (1, 2);
	}


	/// <summary>
    /// Save the changes made on the player's kingdom
    /// </summary>
	private void Save(){
		// The counts start from the whole saved inventory; each placed object takes one away, and
		// whatever is left is saved as unplaced items with no position.
		Dictionary<Block.Type,int> blockDic = new Dictionary<Block.Type, int> ();
		foreach (Block b in Game.game.player.kingdom.blocks) {
			if (!blockDic.ContainsKey (b.type)) {
				blockDic.Add (b.type,1);
			} else {
				blockDic[b.type] += 1;
			}
		}
		Dictionary<Entity.Type,int> minionDic = new Dictionary<Entity.Type, int> ();
		foreach (Guardian g in Game.game.player.kingdom.guardians) {
			if (!minionDic.ContainsKey (g.minion)) {
				minionDic.Add (g.minion,1);
			} else {
				minionDic [g.minion] += 1;
			}
		}
		Dictionary<Trap.TrapType,int> trapDic = new Dictionary<Trap.TrapType, int>();
		foreach (TrapBuilding t in Game.game.player.kingdom.traps) {
			if (!trapDic.ContainsKey (t.type)) {
				trapDic.Add (t.type,1);
			} else {
				trapDic [t.type] += 1;
			}
		}
		List<Block> blocks = new List<Block> ();
		List<Guardian> guardians = new List<Guardian> ();
		List<TrapBuilding> traps = new List<TrapBuilding> ();
		foreach (GameObject obj in mapGenerator.BlocksList) {
			if (Istrap (obj)) {
				TrapBuilding trap = new TrapBuilding ();
				trap.type	= (obj.GetComponent<EntityController> ().Entity as Trap).trapType;
				trap.x		= Mathf.RoundToInt (obj.transform.position.x);
				trap.y 		= Mathf.RoundToInt (obj.transform.position.y);
				trap.isBuild = true;
				bool isExist = false;
				foreach (TrapBuilding t in Game.game.player.kingdom.traps) {
					// Only a chest keeps its earlier date, and only when it stays on the same
					// cell; any other trap, or a moved chest, gets the current time in
					// milliseconds.
					if (t.isBuild && t.type == Trap.TrapType.CHEST && trap.type == t.type && t.x == trap.x && t.y == trap.y) {
						trap.date = t.date;
						isExist = true;
						break;
					}
				}
				if (!isExist) {
					trap.date = DateTime.Now.Ticks / 10000;
				}
				// The decrement assumes the type is already in the dictionary; a placed type
				// missing from the saved inventory throws here.
				trapDic [trap.type]--;
				traps.Add (trap);
			} else if (obj.GetComponent<PlayerKingdomController> () != null) {
				Game.game.player.kingdom.playerX = Mathf.RoundToInt (obj.transform.position.x);
				Game.game.player.kingdom.playerY = Mathf.RoundToInt (obj.transform.position.y);
			} else if (obj.GetComponent<BuildingController> () != null) {
				Block block = new Block ();
				block.type = obj.GetComponent<BuildingController> ().type;
				block.isBuild = true;
				block.isRotated = Mathf.Round (obj.transform.rotation.z) == 1;
				block.x = Mathf.RoundToInt (obj.transform.position.x);
				block.y = Mathf.RoundToInt (obj.transform.position.y);
				blockDic [block.type]--;
				blocks.Add (block);
			} else {
				Guardian guardian = new Guardian ();
				// Guardians are wrapped in a parent object, so the type is read from the first
				// child.
				guardian.minion = obj.transform.GetChild (0).GetComponent<EntityController> ().Entity.type;
				guardian.isBuild = true;
				guardian.x = Mathf.RoundToInt (obj.transform.position.x);
				guardian.y = Mathf.RoundToInt (obj.transform.position.y);
				minionDic [guardian.minion]--;
				guardians.Add (guardian);
			}
		}
		// A leftover count of 2 for a type adds two unplaced blocks; a count at or below zero adds
		// none.
		foreach (Block.Type key in blockDic.Keys) {
			for (int i = 0; i < blockDic [key]; i++) {
				Block block = new Block ();
				block.type = key;
				blocks.Add (block);
			}
		}
		foreach (Entity.Type key in minionDic.Keys) {
			for (int i = 0; i < minionDic [key]; i++) {
				Guardian guardian = new Guardian ();
				guardian.minion = key;
				guardians.Add (guardian);
			}
		}
		foreach (Trap.TrapType key in trapDic.Keys) {
			for (int i = 0; i < trapDic [key]; i++) {
				TrapBuilding t = new TrapBuilding ();
				t.type = key;
				traps.Add (t);
			}
		}
		// The lists are swapped in only after all objects are counted, then the game is saved
		// once.
		Game.game.player.kingdom.guardians = guardians;
		Game.game.player.kingdom.blocks = blocks;
		Game.game.player.kingdom.traps = traps;
		Game.SaveGame ();
	}


	/// <summary>
    /// Check if the obj is trap
    /// </summary>
	/// <param name="obj">the object to check</param>
	/// <returns><value>true</value> if it is a trap, otherwise <value>false</value></returns>
	private bool Istrap(GameObject obj){
		EntityController entity = obj.GetComponent<EntityController> ();
		if (entity != null && entity.Entity is Trap) {
			return true;
		}
		return false;
	}


	/// <summary>
    /// Remove object from the map or parts of it
    /// </summary>
	/// <param name="position">the object's position</param>
	/// <param name="obj">the object</param>
	private void RemoveFromMap(Vector2 position, GameObject obj){
		// The list is walked backwards so RemoveAt does not shift entries that are still to be
		// checked.
		for (int i = map.Count - 1; i >= 0; i--) {
			bool isCorrect = false;
			Vector2 scale = GetScale (obj);
			int yScale = Mathf.RoundToInt (scale.y);
			int xScale = Mathf.RoundToInt (scale.x);
			for (int j = 0; j < yScale; j++) {
				for (int k = 0; k < xScale; k++) {
					if (Mathf.Round (position.x + k) == Mathf.Round (map [i].x)) {
						if (Mathf.Round (position.y + j) == Mathf.Round (map [i].y)) {
							isCorrect = true;
						}
					}
				}
			}
			if (isCorrect) {
				map.RemoveAt (i);
			}
		}
	}



	/// <summary>
    /// Update the matrix of all the blocks on the map
    /// </summary>
	private void UpdateMap(){
		map.Clear ();
		foreach (GameObject t in mapGenerator.BlocksList) {
			Vector2 scale = GetScale (t);
			int yScale = Mathf.RoundToInt (scale.y);
			int xScale = Mathf.RoundToInt (scale.x);
			for (int j = 0; j < yScale; j++) {
				for (int k = 0; k < xScale; k++) {
					// Each object adds one entry per cell it covers, from its position toward +x
					// and +y, so the position is the lower left cell.
					map.Add (new Vector2 (t.transform.position.x + k, t.transform.position.y + j));
				}
			}
		}
	}



	/// <summary>
    /// Check if the position already busy on the map
    /// </summary>
	/// <param name="pos">the position to check</param>
	/// <returns>whether the position is busy</returns>
	private bool CellExists(Vector2 pos){
		foreach (Vector2 t in map) {
			if (Mathf.Round (t.x) == Mathf.Round (pos.x) && Mathf.Round (t.y) == Mathf.Round (pos.y)) {
				return true;
			}
		}
		return false;
	}



	/// <summary>
    /// Activate the grid the build mode
    /// </summary>
	public void ActivateGrid(){
		if (grid != null) {
			Object.Destroy (grid);
		}
		grid = new GameObject ();
		// Horizontal lines sit on half steps from -0.5 up to yOffsetMax - 0.5, so each whole
		// number falls in the middle of a cell.
		for (int i = -1; i < yOffsetMax; i++) {
			GameObject obj = Object.Instantiate (gridLine);
			obj.GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (Game.game.player.kingdom.GetDistance (), 0, 0));
			obj.transform.position = new Vector3 (0f, i+0.5f, 0);
			obj.transform.SetParent (grid.transform);
		}
		for (int i = 0; i < Game.game.player.kingdom.GetDistance () + 1; i++) {
			GameObject obj = Object.Instantiate (gridLine);
			obj.GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (0f, yOffsetMax, 0));
			obj.transform.position = new Vector3 (i, -0.5f, 0);
			obj.transform.SetParent (grid.transform);
		}
		// The grid is moved to xStart so it lines up with the first buildable column, which
		// IsCorrectPlace also uses as the left bound.
		grid.transform.position = new Vector3 (xStart, 0f, 20f);
	}
}
