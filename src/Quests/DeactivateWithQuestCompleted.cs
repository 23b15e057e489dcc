/*
 * On each zoom-out event (value false), hides this GameObject once the linked quest is completed
 * and shows it while the quest is still open.
 */
using Scripts.Cameras;
using UnityEngine;

namespace Scripts.Quests
{
    public class DeactivateWithQuestCompleted : MonoBehaviour
    {
        public CameraManager cameraManager;
        public QuestAsset questAsset;
        
        private void Start() => cameraManager.CameraZoomActivated += OnCameraZoomActivated;

        private void OnDestroy() => cameraManager.CameraZoomActivated -= OnCameraZoomActivated;

        private void OnCameraZoomActivated(bool value, CameraZoomAsset cameraZoomAsset)
        {
            if (!value)
                gameObject.SetActive(!questAsset.IsCompleted);
        }
    }
}
