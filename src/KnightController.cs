/// <summary>
/// Melee unit whose Init creates a Knight entity when none is assigned.
/// </summary>
public class KnightController : MeleeController
{
    protected override void Init()
    {
        base.Init();
        if (entity == null)
            entity = new Knight();

    }
}
