/*
 * Wraps mouse input in static helpers for button state, scroll, pointer position in screen or
 * world space, and hit tests against UI and 2D colliders. Every world conversion uses Camera.main
 * at the moment of the call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public static class GamepadController {

    public static Vector2 getZoom() {
        return Input.mouseScrollDelta;
    }

    public static bool isButton0Down()
    {
        return Input.GetMouseButtonDown(0);
       
    }

    public static bool isButton0Up()
    {
        return Input.GetMouseButtonUp(0);
      
    }

    public static bool isButton0()
    {
        return Input.GetMouseButton(0);
    }

    public static Vector3 getRelativePosition()
    {
        Vector3 newPosition = Input.mousePosition;
        // The distance from the camera to the world's z 0 plane.
        newPosition.z = -Camera.main.transform.position.z;
        newPosition = Camera.main.ScreenToWorldPoint(newPosition);

        return newPosition;
    }

    /// <summary>
    /// Returns screen pixels, not world units. Only z is set, to the same depth that
    /// getRelativePosition uses.
    /// </summary>
    public static Vector3 getAbsolutePosition()
    {
        Vector3 newPosition = Input.mousePosition;
        newPosition.z = -Camera.main.transform.position.z;
       

        return newPosition;
    }

    public static bool ClickSelectUI()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {

            return true;
        }

       return false;
    }

    public static bool IsPointerOverUIObject()
    {
        // Raycasts through all UI raycasters at the current mouse position, and any hit at all
        // counts as over UI.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;

        
    }

    public static GameObject ClickSelect()
    {
        Vector2 position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        // A zero direction and zero distance turn the raycast into a point test at the clicked
        // world position. It returns the hit's GameObject, or null when nothing is there.
        RaycastHit2D hitInformation = Physics2D.Raycast(position, Vector2.zero, 0f);

        if (hitInformation)
        {
            return hitInformation.transform.gameObject;
        }

        return null;
    }

    public static Vector2 ClickPosition()
    {
        // Keeps only the x and y of the world point under the mouse.
        return new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
    }

 




}
