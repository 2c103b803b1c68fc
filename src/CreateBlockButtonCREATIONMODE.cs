/*
 * Drives one palette button in build mode. Start shows a block, trap or minion icon according to
 * typeEntity, and a click asks the BuildController to create that kind of entity. Any type other
 * than BUILDING or TRAP is treated as a minion.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateBlockButtonCREATIONMODE : MonoBehaviour
{
    public Block.Type type;
    public Trap.TrapType trapType;
    private GameObject block;
    public BuildController buildController;
    public Entity.Type typeEntity = Entity.Type.BUILDING;
    private int n = 0;
    // Start is called before the first frame update
    void Start()
    {
        if (typeEntity == Entity.Type.BUILDING)
        {
            this.block = Blocks.GetBlock(type);
            // Takes the block icon from the first sprite renderer found in the block prefab's
            // children. preserveAspect keeps the sprite from stretching to fill the icon box.
            transform.Find("Icon").GetComponent<Image>().sprite =
                block.GetComponentInChildren<SpriteRenderer>().sprite;
            transform.Find("Icon").GetComponent<Image>().preserveAspect = true;
        }
        else if (typeEntity == Entity.Type.TRAP)
        {
            transform.Find("Icon").GetComponent<Image>().sprite = Traps.GetTrapPicture(trapType);
            transform.Find("Icon").GetComponent<Image>().preserveAspect = true;
        }
        else
        {
            transform.Find("Icon").GetComponent<Image>().sprite = Minions.getPicture(typeEntity);
            transform.Find("Icon").GetComponent<Image>().preserveAspect = true;
        }
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        if (typeEntity == Entity.Type.BUILDING)
        {
            // Halts any ongoing motion of the scroll view two parents up before the
            // BuildController creates the item.
            transform.parent.transform.parent.GetComponent<ScrollRect>().StopMovement();
            this.buildController.CreateNewBlock(this.type);
        } else if (typeEntity == Entity.Type.TRAP)
        {
            transform.parent.transform.parent.GetComponent<ScrollRect>().StopMovement();
            this.buildController.CreateNewTrap(this.trapType);
        }
        else
        {
            transform.parent.transform.parent.GetComponent<ScrollRect>().StopMovement();
            this.buildController.CreateNewMinion(typeEntity);
        }
    }
}
