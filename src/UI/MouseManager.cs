/*
 * Shared asset holding the current hover and cursor type. CursorHover components report pointer
 * enter and exit, and each change raises CursorChanged for CursorGraphics. Only one hover is
 * tracked at a time. While the cursor is Invisible during dragging, enter and exit reports are
 * ignored.
 */
using System;
using Scripts.Cameras;
using UnityEngine;

namespace Scripts.UI
{
    [CreateAssetMenu(menuName = "Data/Managers/Mouse Manager")]
    public class MouseManager : ScriptableObject
    {
        public event Action<CursorType> CursorChanged;

        public MouseController MouseController { get; private set; }
        public CursorHover CurrentCursorHover { get; private set; } = null;
        public CursorType CurrentCursorType { get; private set; } = CursorType.Normal;

        [SerializeField] private CameraManager cameraManager;

        private void OnEnable()
        {
        }

        public void RegisterMouseController(MouseController mouseController) => MouseController = mouseController;

        public void RegisterPointerEnter(CursorHover cursorHover)
        {
            // A new enter replaces the current hover even if the previous one never exited.
            if (CurrentCursorHover == cursorHover || CurrentCursorType == CursorType.Invisible) //if already hovering
                return;
            
            CurrentCursorHover = cursorHover;
            CurrentCursorType = CurrentCursorHover.CursorType;
            OnCursorChanged();
        }

        public void RegisterPointerExit(CursorHover cursorHover)
        {
            // Exits from anything but the current hover are ignored, so a late exit from an older
            // hover cannot reset the cursor set by a newer one.
            if (CurrentCursorHover != cursorHover || CurrentCursorType == CursorType.Invisible)
                return;

            CurrentCursorHover = null;
            CurrentCursorType = CursorType.Normal;
            OnCursorChanged();
        }

        private void OnCursorChanged() => CursorChanged?.Invoke(CurrentCursorType);

        public void OnDraggingActivated(bool value)
        {
            if (value)
            {
                CurrentCursorType = CursorType.Invisible;
                OnCursorChanged();
            }
            else
            {
                // Because enters and exits were ignored while invisible, this restores the type of
                // whichever hover is still held. For example, a held Click hover gives Click when
                // the drag ends.
                CurrentCursorType = CurrentCursorHover == null ? CursorType.Normal : CurrentCursorHover.CursorType;
                OnCursorChanged();
            }
        }

        public void UpdateCursorHovering()
        {
            // The plain reference check lets a destroyed hover reach IsDeactivated, whose this ==
            // null test catches it. While the cursor is Invisible, the release waits until
            // dragging ends.
            if (CurrentCursorHover is not null && CurrentCursorHover.IsDeactivated())
                RegisterPointerExit(CurrentCursorHover);
        }
    }
}
