using System.Collections;
using UnityEngine;

public class SoldierController : MeleeController
{
    protected override void Init()
    {
        base.Init();
        if (entity == null)
            entity = new Soldier();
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
