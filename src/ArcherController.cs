using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcherController : RangeController
{
    protected override void Init()
    {
        if (entity == null)
        {
            entity = new Archer();
        }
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
