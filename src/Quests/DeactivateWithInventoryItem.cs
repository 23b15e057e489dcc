/*
 * On each zoom-out event (value false), hides this GameObject when the inventory holds the given
 * item and shows it otherwise. Zoom-in events change nothing.
 */
using Scripts.Cameras;
using Scripts.Inventory;
using UnityEngine;

namespace Scripts.Quests
{
    public class DeactivateWithInventoryItem : MonoBehaviour
    {
        public CameraManager cameraManager;
        public InventoryManager inventoryManager;
        public InventoryItem inventoryItem;
        
        private void Start() => cameraManager.CameraZoomActivated += OnCameraZoomActivated;

        private void OnDestroy() => cameraManager.CameraZoomActivated -= OnCameraZoomActivated;

        private void OnCameraZoomActivated(bool value, CameraZoomAsset cameraZoomAsset)
        {
            if (!value)
                gameObject.SetActive(!inventoryManager.HasItem(inventoryItem));
        }
    }
}
