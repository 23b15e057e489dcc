/*
 * An empty asset type; an item is known only by its instance and name.
 */
using UnityEngine;

namespace Scripts.Inventory
{
    [CreateAssetMenu(menuName = "Data/Inventory Item")]
    public class InventoryItem : ScriptableObject
    {
    }
}
