using System.Collections;
using UnityEngine;

/// <summary>
/// Fights from afar: stops while the closest enemy unit ahead is within RANGE and shoots arrows at
/// it.
/// </summary>
public abstract class RangeController : EntityController
{
    private const float RANGE = 10;

    protected override void AI()
    {
        ListMinionsFound.Telemetry t = GetCloserMinion();
        if (t != null && t.distanceX <= RANGE)
            Attack();
    }

    public override void Attack()
    {
        if (!isAttacking && !stop_attacking)
            StartCoroutine(Shoot());
    }

    private IEnumerator Shoot()
    {
        isAttacking = true;
        yield return new WaitForSeconds(0.5f);
        ListMinionsFound.Telemetry t = GetCloserMinion();
        if (t != null)
        {
            GameObject arrow = Instantiate(Items.Arrow) as GameObject;
            ProjectileArrow projectile = arrow.GetComponent<ProjectileArrow>();
            projectile.entity = entity;
            projectile.isEnemy = isEnemy;
            // With an arrow of mass 1 the force 600 gives 12 units per second forward; the upward
            // part, 20 per unit of distance, brings it back to its height about distanceX ahead.
            projectile.velocity = new Vector2(isEnemy ? -600 : 600, 20 * t.distanceX);
            arrow.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            AudioManager.Instance.PlayRangerSound(gameObject);
        }
        yield return new WaitForSeconds(1f);
        isAttacking = false;
    }

    public override Vector2 Move()
    {
        return new Vector2(isAttacking ? 0 : base.Move().x, GetComponent<Rigidbody2D>().velocity.y);
    }

    public override IEnumerator Defend()
    {
        return IncreaseArmor(2);
    }

    /// <summary>
    /// Checks only animator layer 0 for a state named "attack".
    /// </summary>
    protected override bool IsAttackAnimation()
    {
        return gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack");
    }

    public override void Idle()
    {
        GetComponent<Animator>().SetFloat("Speed", 0);
    }

    public override IEnumerator Skill()
    {
        yield return null;
    }
}
