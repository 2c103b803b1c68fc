/// <summary>
/// Supplies a new Archer entity at initialization when none was already assigned.
/// </summary>
public class ArcherController : RangeController
{
    protected override void Init()
    {
        if (entity == null)
        {
            entity = new Archer();
        }
    }
}
