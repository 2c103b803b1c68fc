using System.Collections;
using UnityEngine;

/// <summary>
/// Fights at close range: stops at the closest enemy or enemy block and swings the child weapon,
/// whose trigger then damages the target through its EntityController.
/// </summary>
public abstract class MeleeController : EntityController
{
    protected Animator animator;
    private WeaponController weapon;

    protected override void Init()
    {
        weapon = GetComponentInChildren<WeaponController>();
    }

    protected override void AI()
    {
        // distanceX is from this unit's middle: it swings within half a unit of its side.
        ListMinionsFound.Telemetry t = GetCloserMinionBlock();
        if (IsEnemyClose() || (t != null && t.distanceX < scaleX / 2 + 0.5f))
            Attack();
    }

    public override void Attack()
    {
        if (!isAttacking && !stop_attacking)
            StartCoroutine(UseWeapon());
    }

    private IEnumerator UseWeapon()
    {
        // Drawn again, the weapon's trigger touches the target anew: one hit per swing, a swing a second.
        isAttacking = true;
        weapon.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        weapon.hit = false;
        weapon.gameObject.SetActive(true);
        AudioManager.Instance.PlayMeeleSound(gameObject);
        yield return new WaitForSeconds(0.5f);
        isAttacking = false;
    }

    public override Vector2 Move()
    {
        // The unit stands while it swings; it keeps falling as gravity has it.
        return new Vector2(isAttacking ? 0 : base.Move().x, GetComponent<Rigidbody2D>().velocity.y);
    }

    public override IEnumerator Defend()
    {
        return IncreaseArmor(2);
    }

    protected override bool IsAttackAnimation()
    {
        return gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack");
    }

    public override void Idle()
    {
        // Speed drives the animator's walk blend; zero selects the idle pose.
        GetComponent<Animator>().SetFloat("Speed", 0);
    }

    public override IEnumerator Skill()
    {
        yield return null;
    }
}
