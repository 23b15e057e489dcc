using UnityEngine;

namespace Scripts.Cameras
{
    [CreateAssetMenu(menuName = "Data/Camera Zoom Asset")]
    public class CameraZoomAsset : ScriptableObject
    {
        public CameraManager cameraManager;

        /// <summary>
        /// True zooms in on this asset, false zooms out.
        /// </summary>
        public void OnActivated(bool value) => cameraManager.OnCameraZoomActivated(value, this);
    }
}
