using System.Collections;
using UnityEngine;

public class PriestController : RangeController
{
    protected override void Init()
    {
        if (entity == null)
            entity = new Priest();
    }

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
