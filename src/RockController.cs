/*
 * Drives a rock spell that follows a given path and is removed three seconds after its first
 * contact. Start loads the spell data, sets the body's mass from it and plays a sound from an
 * AudioSource added at run time. SetTarget stores the path, and MoveRock steers a TargetJoint2D
 * through each point every 0.02 seconds. A collision or trigger sets delete, which ends the path
 * and starts the removal timer. FixedUpdate caps the speed at maxVelocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockController : WeaponController
{
    private const int seconds = 3;
    bool delete;

    float maxVelocity = 60f;

    // Start is called before the first frame update
    void Start()
    {
        entity = Game.game.player.GetSpell(Spell.TypeSpell.ROCK);
        // Added at run time, so each rock plays its own sound.
        gameObject.AddComponent<AudioSource>();
        AudioClip swift = Resources.Load<AudioClip>("Audio/SFX/Spell/Rock");
        gameObject.GetComponent<AudioSource>().clip = swift;
        gameObject.GetComponent<AudioSource>().Play();
        // The cast throws if the spell data is not a Rock.
        GetComponent<Rigidbody2D>().mass = ((Rock)entity).mass;
    } 

    private List<Vector2> target;
    private int n;

    public void SetTarget(List<Vector2> target) {
        gameObject.transform.position = new Vector3(target[0].x, target[0].y, -8);
        this.target = target;

        StartCoroutine(MoveRock());
    }

    

    public IEnumerator MoveRock() {
        foreach (Vector2 pos in target) {
            GetComponent<TargetJoint2D>().target = pos;
            yield return new WaitForSeconds(0.02f);
            // Checked after each wait, so a hit stops path following at the next step.
            if (delete) break;
        }
        GetComponent<TargetJoint2D>().enabled = false;
        yield return null;
    }

    void Update() {

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (!delete) {
            // Set first so that only one removal timer runs.
            delete = true;
            StartCoroutine("waitToDelete");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!delete) {
            delete = true;
            StartCoroutine("waitToDelete");
        }
    }

    IEnumerator waitToDelete()
    {
        // The joint is released at once, so after a hit the rock moves under physics alone until
        // it is destroyed.
        GetComponent<TargetJoint2D>().enabled = false;
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }

    void FixedUpdate() {
        // Caps speed at 60 without changing direction.
        GetComponent<Rigidbody2D>().velocity = Vector2.ClampMagnitude(GetComponent<Rigidbody2D>().velocity, maxVelocity);
    }
}
