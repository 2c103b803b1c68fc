using System.Collections;

/// <summary>
/// Base of traps: they neither idle, defend nor use skills unless a trap overrides it.
/// </summary>
public abstract class TrapController : EntityController
{
    public TrapController()
    {
        isTrap = true;
    }

    public override void Idle()
    {
    }

    public override IEnumerator Defend()
    {
        yield return null;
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
