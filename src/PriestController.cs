/// <summary>
/// Ranged Priest unit controller that makes a Priest entity when none was set.
/// </summary>
public class PriestController : RangeController
{
    protected override void Init()
    {
        if (entity == null)
            entity = new Priest();
    }
}
