/// <summary>
/// Melee Rogue controller that finds its weapon, then makes a Rogue entity if none was set.
/// </summary>
public class RogueController : MeleeController
{
    protected override void Init()
    {
        base.Init();
        if (entity == null)
            entity = new Rogue();
    }
}
