/*
 * Shows this GameObject once the linked quest is activated, either through the quest's Activated
 * event or by rechecking the quest whenever the camera zoom changes. Start hides the object while
 * the quest is not yet activated.
 */
using Scripts.Cameras;
using UnityEngine;

namespace Scripts.Quests
{
    public class ActivateWithQuest : MonoBehaviour
    {
        public CameraManager cameraManager;
        public QuestAsset questAsset;

        private void Awake()
        {
            // Subscribed in Awake so the handlers stay attached after Start hides the object,
            // which lets it turn itself back on.
            questAsset.Activated += QuestAssetOnActivated;
            cameraManager.CameraZoomActivated += CameraManagerOnCameraZoomActivated;
        }

        private void Start()
        {
            gameObject.SetActive(questAsset.IsActivated);
        }

        private void OnDestroy()
        {
            questAsset.Activated -= QuestAssetOnActivated;
            cameraManager.CameraZoomActivated -= CameraManagerOnCameraZoomActivated;
        }

        private void QuestAssetOnActivated() => gameObject.SetActive(true);

        private void CameraManagerOnCameraZoomActivated(bool value, CameraZoomAsset cameraZoomAsset)
        {
            // Runs on zoom in and zoom out alike, and only ever shows the object.
            if (questAsset.IsActivated)
                gameObject.SetActive(true);
        }
    }
}
