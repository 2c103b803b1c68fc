using System.Collections;
using UnityEngine;

public class KnightController : MeleeController
{
    protected override void Init()
    {
        base.Init();
        if (entity == null)
            entity = new Knight();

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
