using UnityEngine;

/// <summary>
/// Shield spell: stands at target for time seconds, then is removed.
/// </summary>
public class ShieldKingController : MonoBehaviour
{
    public float time;
    public bool isEnemyShield;
    public Vector3 target;

    void Start()
    {
        transform.position = target;
        Destroy(gameObject, time);
    }
}
