/*
 * Shared asset that relays quest log events. Quests call AddNewQuest and OnQuestCompleted, and the
 * log view calls OnQuestShowed and OnQuestCrossOut once its animation reaches those points.
 * Listeners subscribe to the matching events. It also keeps the registered log view and reports
 * whether every quest in its set is completed.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Scripts.Quests
{
    [CreateAssetMenu(menuName = "Data/Quest Log Manager", order = 0)]
    public class QuestLogManager : ScriptableObject
    {
        public event Action<QuestAsset> QuestCompleted;

        public event Action<QuestAsset> QuestCrossOut;

        public event Action<QuestAsset> QuestAdded;

        public event Action<QuestAsset> QuestShowed;

        public QuestLogView QuestLogView { get; private set; }

        public QuestAssetsSet questAssetsSet;

        /// <summary>
        /// Returns true for an empty set, because All is true when there are no items.
        /// </summary>
        public bool AllQuestsCompleted
            => questAssetsSet.Items.All(q => q.IsCompleted);

        public void RegisterQuestLogView(QuestLogView questLogView) => QuestLogView = questLogView;

        public void OnQuestCompleted(QuestAsset questAsset) => QuestCompleted?.Invoke(questAsset);

        public void OnQuestCrossOut(QuestAsset questAsset) => QuestCrossOut?.Invoke(questAsset);

        public void AddNewQuest(QuestAsset questAsset) => QuestAdded?.Invoke(questAsset);
        
        public void OnQuestShowed(QuestAsset questAsset) => QuestShowed?.Invoke(questAsset);
    }
}
