/*
 * Holds one shield icon prefab, loaded once through Resources.Load when the class is initialized.
 */
using UnityEngine;

public class Animations {

    public static Object ShieldGreen = Resources.Load("Prefab/Animations/Icons/ShieldGreen", typeof(GameObject));
}
