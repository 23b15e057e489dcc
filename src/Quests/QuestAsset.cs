/*
 * A quest asset that holds activated and completed flags. Each change is reported to the quest log
 * manager before the quest's own event is raised, and Clear resets both flags to the configured
 * start state.
 */
using System;
using UnityEngine;

namespace Scripts.Quests
{
    [CreateAssetMenu(menuName = "Data/Quest Asset")]
    public class QuestAsset : ScriptableObject
    {
        public event Action Activated;
        public event Action Completed;
        
        public QuestLogManager questLogManager;
        
        public bool startActivated = true;

        public bool IsCompleted { get; private set; }
        public bool IsActivated { get; private set; }
        
        public float completedDelay = 1;

        private void OnEnable()
        {
        }

        public void Activate()
        {
            // Activation is one-shot: a repeat call neither notifies the log again nor raises
            // Activated.
            if (IsActivated)
                return;

            IsActivated = true;
            questLogManager.AddNewQuest(this);
            Activated?.Invoke();
        }

        public void Complete()
        {
            // Unlike Activate there is no guard, so each call notifies the log and raises
            // Completed again.
            IsCompleted = true;
            questLogManager.OnQuestCompleted(this);
            Completed?.Invoke();
        }

        public void Clear()
        {
            IsCompleted = false;
            // With startActivated true (the default), a cleared quest counts as activated without
            // passing through Activate, so no QuestAdded or Activated event fires.
            IsActivated = startActivated;
        }
    }
}
