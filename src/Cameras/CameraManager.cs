using System;
using UnityEngine;

namespace Scripts.Cameras
{
    /// <summary>
    /// Shared asset that relays zoom changes and records the zoom that is active, null once zoomed
    /// out.
    /// </summary>
    [CreateAssetMenu(menuName = "Data/Managers/Camera Manager")]
    public class CameraManager : ScriptableObject
    {
        public event Action<bool, CameraZoomAsset> CameraZoomActivated;

        public CameraZoomAsset ActiveCameraZoomAsset { get; private set; }

        public void OnCameraZoomActivated(bool value, CameraZoomAsset cameraZoomAsset)
        {
            ActiveCameraZoomAsset = value ? cameraZoomAsset : null;
            CameraZoomActivated?.Invoke(value, cameraZoomAsset);
        }
    }
}
