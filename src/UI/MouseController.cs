/*
 * Registers itself with the mouse manager asset in Awake and, every frame, asks the manager to
 * release a hover whose object has become inactive.
 */
using Scripts.Cameras;
using UnityEngine;

namespace Scripts.UI
{
    public class MouseController : MonoBehaviour
    {
        [SerializeField] private MouseManager mouseManager;
        [SerializeField] private CameraManager cameraManager;

        private bool mouseRegistered;

        private void Awake() => mouseManager.RegisterMouseController(this);

        private void Update()
        {
            mouseManager.UpdateCursorHovering();
        }
    }
}
