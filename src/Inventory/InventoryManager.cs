using Scripts.Sets;
using UnityEngine;

namespace Scripts.Inventory
{
    /// <summary>
    /// Shared asset of the items the player holds.
    /// </summary>
    [CreateAssetMenu(menuName = "Data/Managers/Inventory Manager")]
    public class InventoryManager : BaseSet<InventoryItem>
    {
        public bool HasItem(InventoryItem inventoryItem) => Contains(inventoryItem);
    }
}
