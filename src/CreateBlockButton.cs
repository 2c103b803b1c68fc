using UnityEngine;
using System;
using UnityEngine.UI;

public class CreateBlockButton : MonoBehaviour {

	public Block.Type type;
	public Trap.TrapType trapType;
	private GameObject block;
	private BuildController buildController;
	private int n;
	public Entity.Type typeEntity = Entity.Type.BUILDING;


	/// <summary>
    /// Set the icon of the button
    /// </summary>
	void Start () {
		if (typeEntity == Entity.Type.BUILDING) {
			block = Blocks.GetBlock (type);
			transform.Find ("Icon").GetComponent<Image> ().sprite = block.GetComponentInChildren<SpriteRenderer> ().sprite;
			transform.Find ("Icon").GetComponent<Image> ().preserveAspect = true;
		} else if (typeEntity == Entity.Type.TRAP) {
			transform.Find ("Icon").GetComponent<Image> ().sprite = Traps.GetTrapPicture (trapType);
			transform.Find ("Icon").GetComponent<Image> ().preserveAspect = true;
		} else {
			transform.Find ("Icon").GetComponent<Image> ().sprite = Minions.getPicture (typeEntity);
			transform.Find ("Icon").GetComponent<Image> ().preserveAspect = true;
		}
	}


	void Update () {
	}


	/// <summary>
    /// Set the number of available items
    /// </summary>
	/// <param name="n">the number of available items</param>
	public void SetQuantity(int n){
		this.n = n;
		GetComponentInChildren<Text> ().text = n.ToString ();
	}


	/// <summary>
    /// Set the build controller
    /// </summary>
	/// <param name="buildController">the build controller</param>
	public void SetController(BuildController buildController){
		this.buildController = buildController;
	}


	/// <summary>
    /// Give back one item when its object is destroyed
    /// </summary>
	public void OnDestroyBlock(){
		// Called when a placed object of this type is removed, giving one item back.
		n++;
		GetComponentInChildren<Text> ().text = n.ToString ();
	}


	/// <summary>
    /// Create a new object to place on the map
    /// </summary>
	public void OnClick(){
		// Each click spends one item; at zero the button destroys itself, and a later removal
		// makes a new one through the controller.
		if (n > 0) {
			if (typeEntity == Entity.Type.BUILDING) {
				// Stopping the scroll keeps the list from drifting while the new piece is being
				// dragged.
				transform.parent.transform.parent.GetComponent<ScrollRect> ().StopMovement ();
				buildController.CreateNewBlock (type);
			} else if (typeEntity == Entity.Type.TRAP) {
				transform.parent.transform.parent.GetComponent<ScrollRect> ().StopMovement ();
				buildController.CreateNewTrap (trapType);
			} else {
				transform.parent.transform.parent.GetComponent<ScrollRect> ().StopMovement ();
				buildController.CreateNewMinion (typeEntity);
			}
			n--;
			GetComponentInChildren<Text> ().text = n.ToString ();
			if (n == 0) {
				Destroy (gameObject);
			}
		}
	}
}
