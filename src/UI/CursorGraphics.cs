/*
 * Sets the hardware cursor to the texture entry matching the cursor type announced by the mouse
 * manager. While the left button is held it uses the entry's pressed texture instead. UpdateCursor
 * remembers the last texture so Cursor.SetCursor runs only when the image changes.
 */
using System;
using UnityEngine;

namespace Scripts.UI
{
    public class CursorGraphics : MonoBehaviour
    {
        public MouseManager mouseManager;
        public CursorTexture[] cursorTextures;

        private CursorTexture currentCursorTexture = null;
        private Texture2D currentCursor;

        private void Awake() => mouseManager.CursorChanged += OnCursorChanged;

        private void Start()
        {
            // The first entry is the starting cursor, so cursorTextures must not be empty.
            currentCursorTexture = cursorTextures[0];
            UpdateCursor(currentCursorTexture.normal, currentCursorTexture.hotSpot);
        }

        private void Update()
        {
            // Entries without a pressed texture skip the per-frame button check entirely.
            if (currentCursorTexture.pressed == null)
                return;
            
            if (Input.GetMouseButton(0))
                UpdateCursor(currentCursorTexture.pressed, currentCursorTexture.hotSpot);
            else UpdateCursor(currentCursorTexture.normal, currentCursorTexture.hotSpot);
        }

        private void OnDestroy() => mouseManager.CursorChanged -= OnCursorChanged;

        private void OnCursorChanged(CursorType newCursorType)
        {
            for (var i = 0; i < cursorTextures.Length; i++)
            {
                // The first entry with the matching type wins; if none matches, the current cursor
                // stays.
                if (cursorTextures[i].cursorType != newCursorType)
                    continue;

                currentCursorTexture = cursorTextures[i];
                UpdateCursor(currentCursorTexture.normal, currentCursorTexture.hotSpot);
                break;
            }
        }

        private void UpdateCursor(Texture2D cursor, Vector2 hotSpot)
        {
            // Compares by texture only, so the hot spot is applied only together with a new
            // texture.
            if (currentCursor == cursor) 
                return;

            currentCursor = cursor;

            Cursor.SetCursor(cursor, hotSpot, CursorMode.Auto);
        }
        
        [Serializable]
        public class CursorTexture
        {
            public CursorType cursorType;
            public Texture2D normal;
            public Texture2D pressed;
            public Vector2 hotSpot;
        }
    }
}
