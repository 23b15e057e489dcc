/*
 * Slides the quest log panel between a resting offset and a shown position, driven by quest log
 * manager events and by Open and Close calls. Each trigger stops the running sequence and starts
 * ShowLog, which waits, slides the log in, and for new or completed quests tells the manager when
 * to show or cross out the entry before sliding back. A click blocker fades in while the log is
 * up. Awake resets every quest in the set, so any activation made before it runs is undone.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.Quests
{
    public class QuestLogView : MonoBehaviour
    {
        public QuestLogManager questLogManager;
        public QuestAssetsSet questAssetsSet;
        public RectTransform logTransform;
        public Image logImage;
        public CanvasGroup clickBlocker;
        public GameObject opener;
        
        /// <summary>
        /// Anchored Y of the resting position; Awake, Close and ShowLog all slide back to it.
        /// </summary>
        private float originalOffset = 100;

        private void Awake()
        {
            questAssetsSet.Init();
            
            questLogManager.QuestCompleted += OnQuestCompleted;
            questLogManager.QuestAdded += OnQuestAdded;

            logTransform.anchoredPosition = new Vector2(0, originalOffset);

            clickBlocker.alpha = 0;
            clickBlocker.blocksRaycasts = false;
            logImage.raycastTarget = false;

            questLogManager.RegisterQuestLogView(this);
        }

        private void OnDestroy()
        {
            questLogManager.QuestCompleted -= OnQuestCompleted;
            questLogManager.QuestAdded -= OnQuestAdded;
        }

        private void OnQuestCompleted(QuestAsset questAsset)
        {
            // Only one sequence runs at a time, so an interrupted New or Completed sequence never
            // reaches its OnQuestShowed or OnQuestCrossOut call.
            StopAllCoroutines();
            StartCoroutine(ShowLog(QuestAction.Completed, questAsset));
        }

        private void OnQuestAdded(QuestAsset questAsset)
        {
            StopAllCoroutines();
            StartCoroutine(ShowLog(QuestAction.New, questAsset));
        }

        public void Open()
        {
            StopAllCoroutines();
            StartCoroutine(ShowLog(QuestAction.Check));
        }

        public void Close()
        {
            clickBlocker.blocksRaycasts = false;
            clickBlocker.DOFade(0, 0.2f);
            logTransform.DOAnchorPos(new Vector2(0, originalOffset), 0.5f);
            logImage.raycastTarget = false;
            opener.SetActive(true);
        }
        
        private IEnumerator ShowLog(QuestAction questLogAction, QuestAsset questAsset = null)
        {
            clickBlocker.blocksRaycasts = true;
            opener.SetActive(false);

            // New quests wait a fixed 2 s and completed ones wait their own completedDelay. Only a
            // manual Check skips the wait and makes the log image clickable.
            if (questLogAction == QuestAction.Completed)
                yield return new WaitForSeconds(questAsset.completedDelay);
            else if (questLogAction == QuestAction.New)
                yield return new WaitForSeconds(2);
            else logImage.raycastTarget = true;
            
            clickBlocker.DOFade(1, 0.2f);
            // Shown Y is the panel height minus 180; for example, a 500-high panel stops at y =
            // 320.
            logTransform.DOAnchorPos(new Vector2(0, logTransform.sizeDelta.y - 180), 0.5f);

            // A manual check stays open until Close is called.
            if (questLogAction == QuestAction.Check)
                yield break;

            yield return new WaitForSeconds(1.5f);
            
            // Runs 1.5 s after the slide-in starts. FinishController listens for cross-outs to
            // start the ending.
            if (questLogAction == QuestAction.Completed)
                questLogManager.OnQuestCrossOut(questAsset);
            else if (questLogAction == QuestAction.New)
                questLogManager.OnQuestShowed(questAsset);

            yield return new WaitForSeconds(2f);
            
            clickBlocker.DOFade(0, 0.2f);

            // After the last quest is crossed out, the blocker keeps blocking raycasts, the opener
            // stays hidden and the log leaves slowly over 3 s.
            if (questLogManager.AllQuestsCompleted)
            {
                yield return new WaitForSeconds(2);
                
                logTransform.DOAnchorPos(new Vector2(0, originalOffset), 3);
            }
            else
            {
                clickBlocker.blocksRaycasts = false;
                
                logTransform.DOAnchorPos(new Vector2(0, originalOffset), 0.5f);
                
                yield return new WaitForSeconds(0.5f);
                
                opener.SetActive(true);
            }
        }
    }
}
