/*
 * Fires a cannonball with a single force, turns it each physics step to follow its velocity, and
 * makes it burst on contact. The rotation uses the same approach as the arrow projectile. Touching
 * any object with an EntityController, on either side, or the ground deals damage to every
 * opposing entity in the radius. Damage falls off linearly with distance and does not depend on
 * speed. Buildings are not excluded here. DestroyItself then spawns an enlarged explosion and
 * removes the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileCannon : WeaponController
{
    Rigidbody2D body;
    public GameObject explosion;

    /// <summary>
    /// Force vector set before Start runs; the sign of its x part fixes the facing direction.
    /// </summary>
    public Vector2 velocity;
    private bool isReverse;
    private const float seconds = .05f;
    public float damage = 1;
    private bool isQuitting;
    /// <summary>
    /// Blast radius in world units.
    /// </summary>
    private float radius = 3;
    // Start is called before the first frame update
    void Start()
    {
        body = this.GetComponent<Rigidbody2D>();
        if (velocity.x >= 0)
        {
            isReverse = false;
        }
        else
        {
            isReverse = true;
        }
        body.AddForce(velocity);
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }
    void FixedUpdate()
    {

        Vector2 vectorUnityCorrected;
        if (isReverse)
        {
            vectorUnityCorrected = body.velocity;
        }
        else
        {
            vectorUnityCorrected = new Vector2(body.velocity.x * -1, body.velocity.y);
        }
        float x = 0;
        float y = 0;
        if (!vectorUnityCorrected.Equals(Vector2.zero))
        {
            x = Quaternion.LookRotation(vectorUnityCorrected).eulerAngles.x;
            y = Quaternion.LookRotation(vectorUnityCorrected).eulerAngles.y;
        }
        if (x <= 90)
        {
            x = x + 360;
        }
        float angle = Mathf.Sqrt((x * x) + (y * y));

        if (!isReverse)
        {
            angle = 360 - angle;
        }
        body.rotation = angle;
    }

    public void DestroyItself() {
        GameObject explosion = Instantiate(this.explosion);
        // Explosion spawned at twice its normal scale.
        explosion.transform.localScale = new Vector3(2, 2, 2);
        // Explosion placed at a fixed offset from the ball, on a fixed depth.
        explosion.transform.position = new Vector3(gameObject.transform.position.x - 5.14f, gameObject.transform.position.y + 5.30f, -5);
        Destroy(gameObject);
    }



    void OnTriggerEnter2D(Collider2D other)
    {
        // Friendly units set off the burst too, even though only opposing ones take damage.
        if (other.GetComponent<EntityController>() != null || other.gameObject.layer.Equals(Layers.GROUND))
        {


            // Where am i
            Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position, radius);
            Dictionary<EntityController, float> targets = new Dictionary<EntityController, float>();
            foreach (Collider2D collider in colliders)
            {
                EntityController entity = collider.gameObject.GetComponent<EntityController>();
                // The overlap circle may catch colliders whose centre lies beyond radius; they
                // take no damage.
                if (entity != null && entity.isEnemy == !isEnemy)
                {
                    Vector2 myPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                    Vector2 otherPos = new Vector2(entity.transform.position.x, entity.transform.position.y);
                    float distance = (myPos - otherPos).magnitude;
                    
                    // Example: 1.5 units away with radius 3 gives 0.5.
                    float prop = Mathf.Max(0, 1 - distance / radius);
                    // An entity with several colliders in the circle is damaged only once.
                    if (!targets.ContainsKey(entity))
                    {
                        targets.Add(entity, prop);
                    }
                }
            }
            foreach (EntityController entity in targets.Keys)
            {
                float propVal = 0;
                targets.TryGetValue(entity, out propVal);
                // Example: with dmg 8 and prop 0.5 the hit is 4.
                entity.OnHit(Mathf.Abs(this.entity.weapon.dmg * propVal));
            }
            // Runs once per triggering contact, so the explosion is spawned before the object is
            // removed.
            DestroyItself();
        }
    }

    IEnumerator waitToDelete()
    {

        yield return new WaitForSeconds(seconds);
    }

}
