using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A one-shot overlay that records a drawn stroke, casts the spell along it, then destroys itself.
/// </summary>
public class Gesture2Controller : MonoBehaviour {

	/// <summary>
	/// Transform prefab used to draw the touches on the screen.
	/// It must have a LineRenderer Component attached to it.
	/// </summary>
	public Transform gestureOnScreenPrefab;
	
	/// <summary>
	/// The area where the player should draw.
	/// </summary>
	private Rect drawArea;
	private List<Vector2> gesturePoints = new List<Vector2> ();
	/// <summary>
	/// Platform on which the application is running.
	/// </summary>
	private RuntimePlatform platform;

	/// <summary>
	/// The gesture, which consists on a list of 2D Points.
	/// </summary>
	private List<Point> points = new List<Point>();

	/// <summary>
	/// The index of the current stroke.
	/// </summary>
	private int strokeId = -1;

	/// <summary>
	/// The total amount of vertex drawn on the screen (accross all the strokes).
	/// </summary>
	private int vertexCount = 0;

	/// <summary>
	/// The position where the user is touching the screen.
	/// </summary>
	private Vector3 virtualKeyPosition = Vector2.zero;

	/// <summary>
	/// The line renderer for the current stroke being created.
	/// </summary>
	private LineRenderer currentGestureLineRenderer;

	/// <summary>
	/// The list with the line renderers for all the gestures on the screen.
	/// </summary>
	private List<LineRenderer> gestureLinesRenderer = new List<LineRenderer>();

	/// <summary>
	/// The name for the new gesture being created.
	/// </summary>
	private string newGestureName = string.Empty;

	/// <summary>
	/// The message visualized on the top of the screen.
	/// </summary>
	private string message;

	/// <summary>
	/// Is the gesture being recognized?
	/// </summary>
	public bool recognized;


	private bool correctPosition;

	private float time;

	public Spell.TypeSpell spell;

	public  Game2Controller gameController;
	private bool canGesture = true;

	private string spellName;
	public SpellCastingController controller;
	private LineRenderer tmpGestureLineRenderer;
	public int nPointsRequested;



	void Start(){
		// Locks the camera while drawing so the stroke's world coordinates stay put, and Spawn
		// unlocks it.
		Camera.main.GetComponent<CameraScript> ().lockCamera (true);
		SetFilter (true);
	}

	void Update(){

		// Input.mousePresent keeps this branch active on desktop even when there is no touch.
		if (Input.touchCount == 1 || Input.mousePresent){
			if (canGesture) {
				time += Time.deltaTime;
				virtualKeyPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
				Vector3 mouse = new Vector3 ();
				Vector3 central_screen = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane) );

				if( GamepadController.isButton0Down() ) {
					Vector3 max = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, Camera.main.orthographicSize));
					Vector3 min = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, Camera.main.orthographicSize));
					Vector3 range = max - min; 
					Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(virtualKeyPosition.x, virtualKeyPosition.y, 10));
					mouse = Input.mousePosition;
					mouse.x -= Screen.width/2;
					mouse.y -= Screen.height/2;
					// Each press starts a new stroke with its own line renderer, but only the
					// newest one feeds GetPoints.
					strokeId ++;
					Transform gestureOnScreen = Instantiate( gestureOnScreenPrefab, Camera.main.transform.position, transform.rotation);

					currentGestureLineRenderer = gestureOnScreen.GetComponent<LineRenderer>();

					
					// Add a new line renderer to the list to keep track in case we want to remove it
					gestureLinesRenderer.Add( currentGestureLineRenderer );
					// Reset the vertex count

					vertexCount = 0;
				}
				if( GamepadController.isButton0() && currentGestureLineRenderer != null) {
					// Y is negated when stored, so points and GetMidPoint use a flipped y axis.
					points.Add(new Point(virtualKeyPosition.x, -virtualKeyPosition.y, strokeId ));
					currentGestureLineRenderer.positionCount = ++vertexCount;
					Vector3 l = Camera.main.ScreenToWorldPoint(new Vector3(virtualKeyPosition.x, (virtualKeyPosition.y), 10));
					// Vertices are stored relative to the screen centre and mapped back to world
					// space in GetPoints using the line's transform.
					currentGestureLineRenderer.SetPosition( vertexCount - 1,(l - central_screen));
					


					// With nPointsRequested at 0, casting waits for the button to be released.
					if (nPointsRequested > 0) {
						if (points.Count >= nPointsRequested) {
							Spawn ();
						}
					}

				} else if( GamepadController.isButton0Up() && currentGestureLineRenderer != null) {
					// Only a drawn stroke is cast: a press made before the overlay opened has none.
					Spawn ();
				 }
			}

		}
	}

	void Spawn() {
		SetFilter (false);
		if (gameController != null) {
			gameController.SpellCast (spell, GetPoints(), Game.game.skirmish.playerOnRight );
		}

		if (controller != null) {
			controller.SpellCast(spell, GetPoints());
		}
		RemoveGesture ();
		// Set before Destroy so no further input is handled this frame.
		canGesture = false;
		Camera.main.GetComponent<CameraScript> ().lockCamera (false);
		Destroy (gameObject);
	}

	void SetFilter(bool value) {
		// Expects the main camera to have a "Background" child whose first child holds a
		// SpriteRenderer.
		SpriteRenderer filter = Camera.main.transform.Find ("Background").GetChild (0).GetComponent<SpriteRenderer> ();
		filter.gameObject.SetActive (value);
	}

	List<Vector2> GetPoints() {
		List<Vector2> v = new List<Vector2> ();
		// Reads only the current stroke; points from earlier strokes are not passed to the spell.
		for (int i = 0; i < currentGestureLineRenderer.positionCount; i++) {
			
			v.Add (new Vector2 (currentGestureLineRenderer.GetPosition (i).x + currentGestureLineRenderer.transform.position.x
			, currentGestureLineRenderer.GetPosition (i).y + currentGestureLineRenderer.transform.position.y));
		}
		return v;
	}

	/// <summary>
	/// Returns the mid point.
	/// </summary>
	/// <returns>The mid point.</returns>
	private Vector2 GetMidPoint()
	{
		int total = points.Count;
		if (total > 0)
		{
			float x = 0;
			float y = 0;
			for (int i = 0; i < total; i++)
			{
				x += points[i].X;
				y += points[i].Y;
			}
			return new Vector2(x / total, y / total);
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Clears the gesture on screen by destroying it.
	/// </summary>
	public void RemoveGesture()
	{
		// Start all over again.
		recognized = false;
		
		// Reset the unique stroke ID
		strokeId = -1;
		
		// Clear the current gesture
		points.Clear();

		
		// Destroy the gesture Line Renderer
		foreach(LineRenderer lineRenderer in gestureLinesRenderer)
		{
			// Clears the vertices before Destroy, which only takes effect at the end of the frame.
			lineRenderer.positionCount = 0;
			Destroy(lineRenderer.gameObject);
		}
		gestureLinesRenderer.Clear();
	}

	// defines a point with an addition stroke ID for 
	// distinguishing paths/strokes
	public class Point {
		// x-coordinate
		public float X;
		// y-coordinate
		public float Y;
		// the stroke-id of the stroke the point belongs to
		public int StrokeID;

		public Point(float x, float y, int strokeId)
		{
			this.X = x;
			this.Y = y;
			this.StrokeID = strokeId;
		}
	}
}
