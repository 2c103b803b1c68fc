/*
 * Holds game-wide tuning values as public static fields that any code can read and also reassign
 * while running.
 */
using UnityEngine;

public class Constants {

    public static float CAMERA_HEIGHT = 8f;
    public static float CAMERA_WIDTH = 5f;
    public static float CAMERA_MIN_SIZE = 10f;
    public static float CAMERA_MAX_SIZE = 15f;
    public static bool ACTIVE_SPAWN = true;
    public static int UPDATE_WIND = 10;
    public static int ARMY_SIZE = 20;
}
