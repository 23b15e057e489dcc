/*
 * Reports pointer enter and exit on this object to the mouse manager, which switches the cursor to
 * this object's cursorType. For Drag-type hovers, leaving the object mid-drag keeps it registered
 * until the drag ends. IsDeactivated lets the manager drop a hover that was destroyed or disabled,
 * or is neither hovered nor dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scripts.UI
{
    public class CursorHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public CursorType CursorType => cursorType;
        
        [SerializeField] protected MouseManager mouseManager;
        [SerializeField] protected CursorType cursorType = CursorType.Click;
        
        protected bool isMouseOver;
        private bool isDragging;

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Clearing the flag on disable makes IsDeactivated true, so the manager's per-frame check
        /// releases this hover.
        /// </summary>
        protected virtual void OnDisable() => isMouseOver = false;

        public virtual bool IsDeactivated() =>
            this == null || gameObject == null || !gameObject.activeInHierarchy ||
            !isMouseOver && !isDragging;

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isMouseOver = true;
            
            UpdatePointer(true);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isMouseOver = false;

            // A dragged Drag-type hover keeps its registration when the pointer leaves; the exit
            // is deferred to OnEndDrag.
            if (isDragging && cursorType == CursorType.Drag)
                return;

            UpdatePointer(false);
        }

        protected void UpdatePointer(bool register)
        {
            if (register)
                mouseManager.RegisterPointerEnter(this);
            else
                mouseManager.RegisterPointerExit(this);
        }

        public void SetCursorType(CursorType newCursorType) => cursorType = newCursorType;

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Only Drag-type hovers track dragging.
            if (cursorType != CursorType.Drag)
                return;
            
            isDragging = true;
        }

        /// <summary>
        /// Empty, but implementing IDragHandler is what makes the event system deliver begin and
        /// end drag events here.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (cursorType != CursorType.Drag)
                return;

            isDragging = false;

            // Releases the hover only if the pointer already left during the drag.
            if (!isMouseOver)
                UpdatePointer(false);
        }
    }
}
