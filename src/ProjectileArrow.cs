/*
 * Launches an arrow with a single force and turns it each physics step to follow its flight. Start
 * records the launch direction once from the sign of velocity.x. The arrow is removed two seconds
 * after a trigger contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileArrow : WeaponController
{
    Rigidbody2D arrow;
    public Vector2 velocity;
    private bool isReverse;
    private const int seconds = 2;
    public float damage = 1;
    // Start is called before the first frame update
    void Start()
    {
        arrow = this.GetComponent<Rigidbody2D>();
        if (velocity.x >= 0)
        {
            isReverse = false;
        }
        else
        {
            isReverse = true;
        }
        // Applied once, as a force and not a set speed, so the starting speed also depends on the
        // body's mass.
        arrow.AddForce(velocity);
    }

    void FixedUpdate()
    {

        Vector2 vectorUnityCorrected;
        if (isReverse)
        {
            vectorUnityCorrected = arrow.velocity;
        } else {
            vectorUnityCorrected = new Vector2(arrow.velocity.x * -1, arrow.velocity.y);
        }
        float x = 0;
        float y = 0;
        // Skips LookRotation on a zero vector; both angles then stay 0 before the adjustment
        // below.
        if (!vectorUnityCorrected.Equals(Vector2.zero ))
        {
            x = Quaternion.LookRotation(vectorUnityCorrected).eulerAngles.x;
            y = Quaternion.LookRotation(vectorUnityCorrected).eulerAngles.y;
        }
        if (x <= 90)
        {
            x = x + 360;
        }
        // Merges the two Euler angles into one value and mirrors it when isReverse is false.
        float angle = Mathf.Sqrt((x * x) + (y * y));
        if (!isReverse)
        {
            angle = 360 - angle;
        }
        arrow.rotation = angle;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // With no flag, each trigger entry starts another timer, and the earliest one destroys the
        // arrow.
        StartCoroutine("waitToDelete");
    }

    IEnumerator waitToDelete()
    {

        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}
