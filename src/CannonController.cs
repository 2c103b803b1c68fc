/*
 * Drives a stationary cannon that lobs a cannonball toward the opposing side when the nearest
 * minion from GetCloserMinion is within 25 units horizontally. AI calls Attack, which starts
 * UseWeapon only when no shot is in progress and attacking is not stopped; that coroutine holds
 * isAttacking for the whole cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CannonController : TrapController
{
    protected IEnumerator UseWeapon()
    {
        isAttacking = true;
        // Fire happens 0.5 seconds after the attack starts and isAttacking clears 1 second later,
        // so shots are at least 1.5 seconds apart.
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.4f);
        Fire();
        yield return new WaitForSeconds(1.0f);
        isAttacking = false;
    }

    private void Fire()
    {
        // Random launch speeds; player cannons fire to the right from 2 units right and up, enemy
        // cannons mirror the horizontal speed and offset to the left.
        int x = Rand.GetInstance().getInt(500, 700);
        int y = Rand.GetInstance().getInt(300, 500);
        if (!isEnemy)
        {
            float vel = 1;
            GameObject go = Instantiate(Items.CANNONBALL) as GameObject;
            go.GetComponent<ProjectileCannon>().velocity = new Vector2(x * vel, y * vel);
            go.GetComponent<ProjectileCannon>().isEnemy = isEnemy;
            go.GetComponent<ProjectileCannon>().entity = entity;
            go.transform.position = new Vector2(this.transform.position.x + 2.0f, this.transform.position.y + 2.0f); ;
        }
        else
        {
            float vel = 1;
            GameObject go = Instantiate(Items.CANNONBALL) as GameObject;
            go.GetComponent<ProjectileCannon>().velocity = new Vector2(-x * vel, y * vel);
            go.GetComponent<ProjectileCannon>().isEnemy = isEnemy;
            go.GetComponent<ProjectileCannon>().entity = entity;
            go.transform.position = new Vector2(this.transform.position.x - 2.0f, this.transform.position.y + 2.0f); ;
        }
    }

    protected override void AI()
    {
        ListMinionsFound.Telemetry t = GetCloserMinion();
        if (t != null)
        {
            if (t.distanceX <= 25)
            {
                Attack();
            }
        }
    }

    public override void Attack()
    {
        if (!isAttacking && !stop_attacking)
        {
            StartCoroutine(UseWeapon());
        }
    }

    protected override void Init()
    {
        stopMoving = true;
        isGuarding = true;
        if (entity == null)
        {
            entity = new Cannon();
        }
    }


    public override Vector2 Move()
    {
        // Horizontal velocity is dropped so the cannon stays in place while keeping its vertical
        // velocity.
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        return new Vector2(0, rigidbody2D.velocity.y);
    }
}
