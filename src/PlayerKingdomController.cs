/*
 * Controls the player's king unit on top of MeleeController. It falls back to a new King entity,
 * drives the animator's Speed and IsDied parameters, and moves at a constant horizontal speed. On
 * death it switches layers, waits five seconds and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerKingdomController : MeleeController {

    private bool isGold = true;

    // Use this for initialization
    
    override protected void Init() {
        // Base initialization runs first, so an entity it assigns is kept and King is only a
        // fallback.
        base.Init();
        if (entity == null) {
            entity = new King();
        }
        animator = GetComponentInChildren<Animator>();
    }
    
    /// <summary>
    /// Checks the state on animator layer 0 only.
    /// </summary>
    protected override bool IsAttackAnimation() {
        return animator.GetCurrentAnimatorStateInfo(0).IsName("attack");
    }

    public override void Idle() {
        animator.SetFloat("Speed", 0);
    }

    /// <summary>
    /// Yields once and ends; the king has no skill action.
    /// </summary>
    public override IEnumerator Skill() {

        yield return null;
    }

    /// <summary>
    /// Horizontal velocity is zeroed while attacking, and the vertical component keeps the
    /// rigidbody's current value so gravity still applies.
    /// </summary>
    public override Vector2 Move() {
        float velocityX = speed;
        if (isAttacking) {
            velocityX = 0;
        }
        animator.SetFloat("Speed", Mathf.Abs(velocityX));
        return new Vector2(velocityX, gameObject.GetComponent<Rigidbody2D>().velocity.y);
    }
    
    /// <summary>
    /// Changes the layer before the five-second wait, so the dying body uses the DIED layer while
    /// its animation plays.
    /// </summary>
    override protected IEnumerator Die(Entity byEntity) {
		if (animator != null) {
			animator.SetBool("IsDied", true);
    	}
        SetLayerRecursively(gameObject, Layers.DIED);
        isDead = true;
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
