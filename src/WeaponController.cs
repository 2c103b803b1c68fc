using UnityEngine;

/// <summary>
/// Carries the damage source of a weapon or projectile: the target's EntityController reads entity
/// and side on contact and sets hit after the first damage.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public Entity entity;
    public bool isEnemy;
    public bool hit;
    public bool multihit;
}
