/*
 * Drives an orthographic camera: a pointer drag pans it, the scroll wheel or a two-finger pinch
 * zooms it, and each frame it is clamped to a rectangle. Update runs the pan first, then Zoom,
 * then Clamp. Every size change made through SetZoom also goes through SetClamp, so the bounds
 * shift with the view, and through ResizeSpriteToScreen, so the child "Background" still covers
 * the screen. SmoothTransition glides the camera to a point in a coroutine, and any drag cancels
 * it through the shared cameraMoved flag. lockCamera suspends all input handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraScript : MonoBehaviour
{
    
    public Transform target;

    public bool freeCamera;
    
    public float smoothTime = 0.3F;

    private Vector2 velocity;

    private Camera camera;


    /// <summary>
    /// These bounds limit the camera centre, and SetClamp shifts them on every zoom change, so they
    /// do not keep their Inspector values after the first zoom.
    /// </summary>
    public float clampXmin = 80, clampXmax = 360, clampYmin = 5.75f, clampYmax = 15;

    public float zoomMin = 8, zoomMax = 17;
    
    private bool cameraLocked;

    private bool center;

    private GameObject centerTarget;

    /// <summary>
    /// Clamp and SmoothTransition both hold the camera at this depth.
    /// </summary>
    float cameraZ = -15;


    private Vector3 clickPosition;

    private bool isClicked;

    public bool noLimits;

    /// <summary>
    /// A drag sets this flag, and MoveCamera's loop checks it, so a user drag stops a running
    /// transition.
    /// </summary>
    private bool cameraMoved;

    // Use this for initialization
    void Start()
    {

        camera = GetComponent<Camera>();

        // Set the velocity to zero
        velocity = Vector3.zero;



        if (!freeCamera)
        {
            // A non-free camera starts offset from the target by Constants.CAMERA_WIDTH on x, at a
            // fixed height, and keeps its current depth.
            transform.position = new Vector3(target.position.x + Constants.CAMERA_WIDTH, Constants.CAMERA_HEIGHT, transform.position.z);
        }
        else
        {
            ResizeSpriteToScreen();

        }

        
    }

    void Update()
    {



        // Pointer input over UI is ignored, so pressing a button neither pans nor zooms the view.
        if (!cameraLocked && !GamepadController.IsPointerOverUIObject())
        {

            if (GamepadController.isButton0Down()) {

      

                isClicked = true;

                // Remembers the world point under the pointer when the press starts, and later
                // frames measure the drag from this point.
                clickPosition = GamepadController.getRelativePosition();

            }
            else if (GamepadController.isButton0() && isClicked)
            {

                Vector3 newPosition = GamepadController.getRelativePosition();

                // Moving by the negative of the pointer's world offset drags the scene along with
                // the pointer: a pointer that is 2 units right of the press point moves the camera
                // 2 units left.
                camera.transform.position -= (newPosition - clickPosition);

                cameraMoved = true;


            }
            else if (GamepadController.isButton0Up())
            {
                isClicked = false;
            }



            Zoom();

            if (!noLimits)
            {

                // Clamp runs after Zoom, so it already uses the bounds that SetClamp just moved;
                // it also forces z back to cameraZ.
                Clamp();
            }

        }
        else if (cameraLocked)
        {
            // Drops any drag in progress, so unlocking does not resume it partway through a press.
            isClicked = false;
        }

    }


    public void SmoothTransition(float x, float y, float zoom)
    {
        StartCoroutine(MoveCamera(new Vector3(x, y, cameraZ), zoom));
    }

    IEnumerator MoveCamera(Vector3 position, float zoom)
    {

        cameraMoved = false;

        // The loop runs while both axes are more than 0.1 from the goal and no drag has happened,
        // so reaching 0.1 on either axis ends it.
        while (Mathf.Abs(this.transform.position.x - position.x) > 0.1f && Mathf.Abs(this.transform.position.y - position.y) > 0.1f && !cameraMoved)
        {
           // Each frame covers a fraction Time.deltaTime*4 of the remaining distance, about 0.067
           // at 60 fps, so the motion slows near the goal.
           this.transform.position = Vector3.Lerp(this.transform.position, position, Time.deltaTime*4);
           // The size shrinks by 5 per second toward zoom but never below it. If the size is
           // already smaller than zoom, Max returns zoom and the size jumps there at once.
           SetZoom(Mathf.Max(zoom, camera.orthographicSize - Time.deltaTime*5));

            yield return null;
        }
    }

    private void Clamp()
    {

        Vector3 position = camera.transform.position;

        position.x = Mathf.Clamp(position.x, clampXmin, clampXmax);
        position.y = Mathf.Clamp(position.y, clampYmin, clampYmax);
        position.z = cameraZ;

        camera.transform.position = position;

    }

    /// <summary>
    /// Replaces the x bounds directly, and later zoom changes shift these new values.
    /// </summary>
    public void SetCameraXOffset(float min, float max)
    {
        clampXmax = max;
        clampXmin = min;
    }

    public void centerCamera(bool b)
    {
        center = b;
        centerTarget = null;
      
    }

    public void centerCamera(bool b, GameObject target)
    {
        center = b;
        centerTarget = target;

    }

    public void lockCamera(bool l)
    {
        cameraLocked = l;
    }

    private void Zoom()
    {
        zoomEditor();
        zoomAndroid();
        fixZoom();
    }

    private void zoomEditor()
    {

        Vector2 zoom = GamepadController.getZoom();

        // Using the normalized y makes each scroll event a step of at most 0.1, whatever its
        // strength. A step that would reach zoomMin or zoomMax is dropped, not clamped.
        if (zoom.magnitude != 0)
        {
            if (this.camera.orthographicSize - zoom.normalized.y * 0.1f < zoomMax)
            {
                if (this.camera.orthographicSize - zoom.normalized.y * 0.1f > zoomMin)
                {
                    SetZoom(this.camera.orthographicSize - zoom.normalized.y * 0.1f);
                }
            }

        }
    }

    public void SetZoom(float size)
    {
        // SetClamp needs the old size, so it must run before the new size is assigned.
        SetClamp(camera.orthographicSize, size);

        camera.orthographicSize = size;
        ResizeSpriteToScreen();
    }

    /// <summary>
    /// Growing the size by dif moves both y bounds inward by dif and both x bounds inward by 1.6
    /// times dif. With the defaults, going from 10 to 11 gives y 6.75..14 and x 81.6..358.4;
    /// shrinking widens the bounds again.
    /// </summary>
    private void SetClamp(float camera_size_old, float camera_size_new_y)
    {
        float dif = camera_size_new_y - camera_size_old;

        clampYmin = clampYmin + dif;
        clampYmax = clampYmax - dif;
        clampXmax = clampXmax - dif * 1.6f;
        clampXmin = clampXmin + dif * 1.6f;
    }

    /// <summary>
    /// This sets orthographicSize directly, so unlike SetZoom it neither shifts the clamp bounds
    /// nor rescales the background.
    /// </summary>
    private void fixZoom()
    {

        if (this.camera.orthographicSize < zoomMin)
        {
            this.camera.orthographicSize = zoomMin;
        }

        if (this.camera.orthographicSize > zoomMax)
        {
            this.camera.orthographicSize = zoomMax;
        }

    }

    private void zoomAndroid()
    {

        float orthoZoomSpeed = 0.05f;

        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            if (camera.orthographic)
            {
                // ... change the orthographic size based on the change in distance between the touches.
                float nextHeight = camera.orthographicSize + deltaMagnitudeDiff * orthoZoomSpeed;

                if (nextHeight < zoomMax && nextHeight > zoomMin)
                {
                    SetZoom(nextHeight);
                }


            }

        }
    }

    public void ResizeSpriteToScreen()
    {

        //SPRITE SIZE AND TARGET SIZE, CALCULATE RATIO
      
        SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();

        // The size comes from the first SpriteRenderer found on this object or its children, using
        // the sprite's own bounds.
        var width = sr.sprite.bounds.size.x;
        var height = sr.sprite.bounds.size.y;


        // The visible height is twice Camera.main's orthographic size, and the width follows the
        // screen aspect; each scale is view over sprite plus a 0.5 margin. Size 10 on 1920x1080
        // with a 10x5 sprite gives 20 by about 35.6 and a scale of about (4.06, 4.5).
        double worldScreenHeight = Camera.main.orthographicSize * 2.0;
        double worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

      
        this.transform.Find("Background").transform.localScale = new Vector2((float)(worldScreenWidth / width) + 0.5f, (float)(worldScreenHeight / height) + 0.5f);

    }

}
