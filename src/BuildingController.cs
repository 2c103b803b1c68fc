/*
 * Runs a building's damage model: ground impacts, rock projectiles not yet marked hit, and weapon
 * hits subtract life, swap in damaged sprites as the life ratio drops, and start the death path at
 * zero life. Init must run first, since it sets the layer, finds the SpriteRenderer that hits
 * swap, and creates the Building entity whose mass sets the parent Rigidbody2D. Destroy forces
 * death from outside, with another layer and a longer delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingController : EntityController
{
    public Sprite destroy1;
    public Sprite destroy2;

    private Vector2 firstPosition;

    public Block.Type type;

    private SpriteRenderer spriteRenderer;

    public override IEnumerator Defend()
    {
        yield return null ;
    }

    public override IEnumerator GoBackwards()
    {
        yield return null;
    }

    public override void Idle()
    {
        
    }

    public override Vector2 Move()
    {
        float velocity = GetComponent<Rigidbody2D>().velocity.y;
        return Vector2.zero;
    }

    /// <summary>
    /// Zeroes life even when already dead; the isDead guard makes the layer change and the 20
    /// second Die run happen once.
    /// </summary>
    public void Destroy()
    {
        if(entity != null)
        {
            entity.life = 0;
            if (!isDead)
            {
                if (gameObject != null)
                {
                    SetLayerRecursively(gameObject, Layers.DIED);
                    StartCoroutine(Die(null, 20f));
                    isDead = true;
                }
            }
        }
    }

    /// <summary>
    /// Damage is this body's own speed for a rock hit, but the relative impact speed for a ground
    /// hit.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer.Equals(Layers.PROJECTILE)
            )
        {
            if(other.gameObject.GetComponent<RockController>())
            {
                if (!other.gameObject.GetComponent<RockController>().hit)
                {
                    OnHit(GetComponent<Rigidbody2D>().velocity.magnitude);
                }
            }
        }

        if (other.gameObject.layer.Equals(Layers.GROUND))
        {
            OnHit(other.relativeVelocity.magnitude);
        }
    }

    public override void OnHit(float dmg)
    {
        // Even a zero or negative hit costs 0.1 life, so every contact wears the building down.
        if (dmg <= 0)
        {
            dmg = 0.1f;
        }

        entity.life -= dmg;

        // The 0.3 check comes first so the heavier damage sprite wins; e.g. maxLife 100 and life
        // 20 give 0.2 and destroy2, life 65 gives destroy1, and with destroy2 unset a ratio of 0.2
        // falls through to destroy1.
        if (entity.life / entity.maxLife <= 0.3 && destroy2!=null)
        {
            spriteRenderer.sprite = destroy2;
        }
        else if (entity.life / entity.maxLife <= 0.7 && destroy1!=null)
        {
            spriteRenderer.sprite = destroy1;
        }

        if (entity.life <= 0 && !isDead)
        {
            // The building moves to the DESTROYED_BUILDING layer, then Die runs with a 5 second
            // delay, once.
            SetLayerRecursively(gameObject, Layers.DESTROYED_BUILDING);
            StartCoroutine(Die(null, 5));
            isDead = true;
        }
    }

    public override void OnHit(WeaponController weapon)
    {
        // Both the entity's and the controller's armor reduce weapon damage; e.g. 10 - (3 + 2) =
        // 5.
        float dmg = weapon.entity.weapon.dmg - (entity.armor + armor);
        if (dmg <= 0)
        {
            dmg = 0.1f;
        }
        entity.life -= dmg;

        if (entity.life / entity.maxLife <= 0.3 && destroy2!=null)
        {
            spriteRenderer.sprite = destroy2;
        }
        else if (entity.life / entity.maxLife <= 0.7 && destroy1!=null)
        {
            spriteRenderer.sprite = destroy1;
        }

        // Unlike the collision path, this kills immediately with no isDead check.
        if (entity.life <= 0)
        {
            DieInstantly();
            isDead = true;
        }
    }

    private void ReduceMass(float v)
    {
        GetComponentInParent<Rigidbody2D>().mass = ((Building)entity).mass * v;
    }

    protected override void Init()
    {
        firstPosition = gameObject.transform.position;
        isBuilding = true;
        if (isEnemy)
        {
            SetLayerRecursively(gameObject, Layers.BUILDING_ENEMY);
        }
        else
        {
            SetLayerRecursively(gameObject, Layers.BUILDING_PLAYER);
        }
        spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
        // The renderer is sought in children, then parents, then this object; the first found is
        // the one damage sprites replace.
        if (spriteRenderer==null)
        {
            spriteRenderer = gameObject.GetComponentInParent<SpriteRenderer>();
        }
        if (spriteRenderer == null)
        {
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        }
        if (spriteRenderer != null)
        {
            // A sprite name containing wood or stone, in any case, picks the material and replaces
            // any entity already set; otherwise an existing entity stays or a default Building is
            // made.
            if (spriteRenderer.sprite.name.ToLower().Contains("wood"))
            {
                entity = new Building(Building.MaterialType.WOOD);
            }
            else if (spriteRenderer.sprite.name.ToLower().Contains("stone"))
            {
                entity = new Building(Building.MaterialType.ROCK);
            }
        }

        if (entity == null)
        {
            entity = new Building();
        }
        GetComponentInParent<Rigidbody2D>().mass = ((Building)entity).mass;
    }

    public override IEnumerator Skill()
    {
        yield return null;
    }

    protected override bool IsAttackAnimation()
    {
        return false;
    }
}
