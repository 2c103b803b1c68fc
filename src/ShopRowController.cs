/*
 * One row of the shop, selling a guardian minion, a building block or a trap depending on entity.
 * BUILDING uses buildingType, TRAP uses trapType, and any other value is sold as a guardian of
 * that minion type. Start fills in the price and picture, and Update shows the remaining count as
 * "x" plus the construction level's allowance minus what the kingdom owns. OnClickBuy sends the
 * click to the matching Buy method, which charges gold, adds one item to the kingdom's list and
 * saves the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRowController : MonoBehaviour
{
    public Entity.Type entity;
    public Block.Type buildingType;
    public Trap.TrapType trapType;
    public int gold;
    public string description;

    public Text gold_text;
    public Image picture;
    public Text description_text;
    public Text number_text;
    
    // Use this for initialization
    void Start()
    {
        gold_text.text = gold.ToString();
        // The minion picture is tried first and kept only if one is found. For buildings and traps
        // it is then replaced by the block's child SpriteRenderer sprite or by the trap picture.
        Sprite tmp_picture = Minions.getPicture(entity);
        if (tmp_picture != null)
        {
            picture.sprite = tmp_picture;
        }

        if (entity.Equals(Entity.Type.BUILDING))
        {
            GameObject go = Blocks.GetBlock(buildingType);
            picture.sprite = go.GetComponentInChildren<SpriteRenderer>().sprite;
        }

        if (entity.Equals(Entity.Type.TRAP))
        {
            picture.sprite = Traps.GetTrapPicture(trapType);
        }
    }

    public void Update()
    {
        if (entity.Equals(Entity.Type.BUILDING))
        {
            // For example, an allowance of 3 with 1 owned shows "x2". The formula is repeated in
            // each branch because GetValue and GetAmount are called with a different key type in
            // each.
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(buildingType) - Game.game.player.kingdom.GetAmount(buildingType)).ToString();
        }
        else if (entity.Equals(Entity.Type.TRAP))
        {
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(trapType) - Game.game.player.kingdom.GetAmount(trapType)).ToString();
        }
        else
        {
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(entity) - Game.game.player.kingdom.GetAmount(entity)).ToString();
        }
    }

    public void OnClickBuy()
    {
        if (entity.Equals(Entity.Type.BUILDING))
        {
            BuyBlock();
        }
        else if (entity.Equals(Entity.Type.TRAP))
        {
            BuyTrap();
        }
        else
        {
            BuyGuardian();
        }
    }

    private void BuyTrap() {
        // A purchase needs both enough gold and an allowance above the owned amount; if either
        // check fails, nothing changes and nothing is saved.
        if (Game.game.player.gold >= gold &&
            Game.game.GetConstructionLevel().GetValue(trapType) > Game.game.player.kingdom.GetAmount(trapType)) {
            Game.game.player.gold -= gold;

            TrapBuilding instance = new TrapBuilding();
            instance.type = trapType;
            Game.game.player.kingdom.traps.Add(instance);
            // Refreshed at once, so the row shows the purchase before the next Update.
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(trapType) - Game.game.player.kingdom.GetAmount(trapType)).ToString();

            Game.SaveGame();
        }
    }

    private void BuyGuardian()
    {
        if (Game.game.player.gold >= gold &&
            Game.game.GetConstructionLevel().GetValue(entity) > Game.game.player.kingdom.GetAmount(entity))
        {
            Game.game.player.gold -= gold;

            Guardian guardian = new Guardian();
            guardian.minion = entity;

            Game.game.player.kingdom.guardians.Add(guardian);
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(entity) - Game.game.player.kingdom.GetAmount(entity)).ToString();

            Game.SaveGame();
        }
    }

    private void BuyBlock() {
        if (Game.game.player.gold >= gold &&
            Game.game.GetConstructionLevel().GetValue(buildingType) > Game.game.player.kingdom.GetAmount(buildingType)) {
            Game.game.player.gold -= gold;

            Block block = new Block();
            block.type = buildingType;

            Game.game.player.kingdom.blocks.Add(block);
            number_text.text = "x" + (Game.game.GetConstructionLevel().GetValue(buildingType) - Game.game.player.kingdom.GetAmount(buildingType)).ToString();

            Game.SaveGame();
        }
    }
}
