/*
 * A serialized set of quest assets whose Init resets every quest through QuestAsset.Clear.
 */
using Scripts.Sets;
using UnityEngine;

namespace Scripts.Quests
{
    [CreateAssetMenu(menuName = "Data/Quest Assets Set")]
    public class QuestAssetsSet : AssetsSet<QuestAsset>
    {
        public void Init()
        {
            for (var i = 0; i < items.Count; i++) 
                items[i].Clear();
        }
    }
}
