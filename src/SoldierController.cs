/// <summary>
/// Melee Soldier controller that finds its weapon, then makes a Soldier entity if none was set.
/// </summary>
public class SoldierController : MeleeController
{
    protected override void Init()
    {
        base.Init();
        if (entity == null)
            entity = new Soldier();
    }
}
