/*
 * Reward asset that adds its configured item to the item inventory when gained, and describes
 * itself by that item's name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RewardItem", menuName = "ScriptConfigurations/Reward/Item", order = 1)]
public class RewardItem : Reward
{
    [SerializeField]
    private Sprite ItemIcon = default;

    [SerializeField]
    private Item item = default;

    public override Sprite Icon => ItemIcon;

    private void OnEnable()
    {
    }

    public override void GainReward()
    {
        Singleton<ItemInventory>.Instance.AddItem(item);
    }

    public override string GetDescription()
    {
        // An item named "Fang" gives "Reward: Fang".
        return "Reward: " + item.Name;
    }
}
