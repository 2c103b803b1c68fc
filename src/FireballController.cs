/*
 * Drives a fireball spell that flies along a given path, bursts on contact and damages opposing
 * units around it. SetTarget places the fireball at the first path point and starts two
 * coroutines: Move steers it through the remaining points, and a 20-second timer destroys it if
 * nothing else does. FixedUpdate turns the body to face its velocity and caps its speed every
 * physics step. When the fireball touches an opposing unit, a building or the ground,
 * OnTriggerEnter2D scales damage by distance and speed, then DestroyItself spawns one explosion.
 * The delete flag ends path following and ignores later triggers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireballController : WeaponController
{
    private const int seconds = 2;
    private bool delete;
    public GameObject explosion;
    private bool isExplosion;
    /// <summary>
    /// Shared by every fireball instance: Start sets it true, and only the parameterless
    /// waitToDelete sets it false.
    /// </summary>
    public static bool isActive = false;
    private bool isQuitting;
    /// <summary>
    /// Recorded only while damage is applied, so it stays zero if the burst hit no one, and the
    /// explosion then spawns at the current position.
    /// </summary>
    private Vector2 lastVelocity;
    /// <summary>
    /// Blast radius in world units; damage falls linearly to zero at this distance.
    /// </summary>
    private float radius = 4;

    /// <summary>
    /// Used both as the speed cap in FixedUpdate and as the speed that gives full damage.
    /// </summary>
    private float maxVelocity = 60f;

    // Start is called before the first frame update
    void Start()
    {
        // Spell data whose weapon.dmg sets the full blast damage.
        entity = Game.game.player.GetSpell(Spell.TypeSpell.FIREBALL);
        isActive = true;
    }

    public void SetTarget(List<Vector2> target) {
        gameObject.transform.position = new Vector3(target[0].x, target[0].y, -8);
        StartCoroutine(Move(target));
        // Fallback so a fireball that never touches anything is still removed.
        StartCoroutine(waitToDelete(20f));
    }

    

    public IEnumerator Move(List<Vector2> target) {
        
        foreach (Vector2 pos in target) {
            GetComponent<TargetJoint2D>().target = pos;
            yield return new WaitForSeconds(0.02f);
            // Checked after the wait, so a hit during the pause stops the path at the next step.
            if (delete) break;
        }
        // With the joint off, the body keeps moving under physics alone after the path ends or
        // stops.
        GetComponent<TargetJoint2D>().enabled = false;
        yield return null;
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (delete) return;
        // Only a shield marked as an enemy shield stops the fireball; it passes through other
        // shields without harm.
        if (other.gameObject.layer.Equals(Layers.SHIELD))
        {
            if (other.gameObject.GetComponent<ShieldKingController>().isEnemyShield)
            {
                DestroyItself();
            }
        }
        else if (other.GetComponent<EntityController>() != null && other.GetComponent<EntityController>().isEnemy != isEnemy || other.GetComponent<BuildingController>() != null || other.gameObject.layer.Equals(Layers.GROUND)) {
            

            // Where am i
            Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, radius);
            Dictionary<EntityController, float> targets = new Dictionary<EntityController, float>();
            foreach (Collider2D collider in colliders) {
                EntityController entity = collider.gameObject.GetComponent<EntityController>();
                // Buildings set off the blast but never take its damage.
                if (entity != null && entity.isEnemy != isEnemy && !entity.IsBuilding()) {
                    Vector2 myPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                    Vector2 otherPos = new Vector2(entity.transform.position.x, entity.transform.position.y);
                    float distance = (myPos - otherPos).magnitude;
                    if (distance <= radius) {
                        // Example: 1 unit from the centre gives 1 - 1/4 = 0.75.
                        float prop = 1 - distance/radius;
                        // One unit with several colliders is damaged only once.
                        if (!targets.ContainsKey(entity)) {
                            targets.Add(entity, prop);
                        }
                    }
                }
            }
            foreach (EntityController entity in targets.Keys) {
                lastVelocity = GetComponent<Rigidbody2D>().velocity;
                float propVal = 0;
                targets.TryGetValue(entity, out propVal);
                // Example: speed 30 gives 30/60 = 0.5; with dmg 10 and prop 0.75 the hit is 3.75.
                float totalPower = lastVelocity.magnitude/maxVelocity;
                if (totalPower > 1) {
                    totalPower = 1;
                } else if (totalPower < 0) {
                    totalPower = 0;
                }
                entity.OnHit(Mathf.Abs(this.entity.weapon.dmg * totalPower * propVal)); 
            }
            // Set before destroying so further triggers and the Move loop stop at once.
            delete = true;

            DestroyItself();
        }
    }

    IEnumerator waitToDelete()
    {
        isActive = false;
        yield return new WaitForSeconds(seconds);
        DestroyItself();
        
    }

    IEnumerator waitToDelete(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        DestroyItself();

    }

    public void DestroyItself() {
        // Moves the explosion one frame ahead along the last recorded velocity.
        Vector2 future  = new Vector2(transform.position.x , transform.position.y) + (lastVelocity)*Time.deltaTime;
        InstantiateExplosion(future);
        Destroy(gameObject);
    }

    private void InstantiateExplosion(Vector3 position) {
        // Ensures one explosion even if the timeout and a hit both call DestroyItself.
        if (!isExplosion) {
            GameObject explosion = Instantiate(this.explosion);
            explosion.transform.position = new Vector3(position.x - 10, position.y + 10, -8);
            isExplosion = true;
        }
    }

    void FixedUpdate()
    {

        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        Vector3 lookAt = transform.position + new Vector3(v.x, v.y, 0);
        Vector3 directionToTarget = lookAt - transform.position;
        directionToTarget.Normalize();
        // Heading angle in degrees; moving right gives 0, so the rotation is 90.
        float rotClockwise = Mathf.Atan2(directionToTarget.y, directionToTarget.x) * Mathf.Rad2Deg;
        GetComponent<Rigidbody2D>().rotation = rotClockwise + 90;
        GetComponent<Rigidbody2D>().velocity = Vector2.ClampMagnitude(GetComponent<Rigidbody2D>().velocity, maxVelocity);
    }
}
