/*
 * Plays the scene "Game" through its hovers, input flags, quest, log and finish calls and through
 * engine frames, and asserts what the player would see and hear: cursor texture names, log
 * position, fades, sounds, active objects and heard events. The engine's state is static, so time,
 * held buttons and the cursor carry from one test to the next. Each test's new Game loads its own
 * scene, which unloads the last test's objects.
 */
using System.Linq;
using Example;
using Scripts.Inventory;
using Scripts.Sets;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test plays in a fresh load of example/'s scene "Game".
    /// </summary>
    public abstract class GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a new Game that one frame
        /// has already loaded.
        /// </summary>
        protected readonly Game game = new Game();
        protected readonly PointerEventData pointer = new PointerEventData();

        /// <summary>
        /// The name of the texture that was set last; this throws if no cursor has been set yet.
        /// </summary>
        protected static string CursorName => Cursor.Current.name;

        protected static void Frame() => Engine.Frame(Game.Step);
    }

    public class JobTests : GameTest
    {
        [Fact]
        public void HoverShowsItsCursorAndExitRestoresNormal()
        {
            game.hovers["door"].OnPointerEnter(pointer);
            Frame();
            Assert.Equal("click", CursorName);
            game.hovers["door"].OnPointerExit(pointer);
            Frame();
            Assert.Equal("normal", CursorName);
        }

        [Fact]
        public void HeldButtonShowsPressedTexture()
        {
            game.hovers["door"].OnPointerEnter(pointer);
            // The button is held during the frame, then set back so the shared flag does not carry
            // into later tests.
            Input.MouseButtons[0] = true;
            Frame();
            var pressed = CursorName;
            Input.MouseButtons[0] = false;
            Frame();
            Assert.Equal(("click-pressed", "click"), (pressed, CursorName));
        }

        [Fact]
        public void DragKeepsItsCursorOutsideUntilDropped()
        {
            var crate = game.hovers["crate"];
            crate.OnPointerEnter(pointer);
            crate.OnBeginDrag(pointer);
            // Exit comes after begin drag: the drag cursor is expected to stay through ten frames
            // and to give way to normal on drop, with no frame in between.
            crate.OnPointerExit(pointer);
            game.Wait(1);
            Assert.Equal("drag", CursorName);
            crate.OnEndDrag(pointer);
            Assert.Equal("normal", CursorName);
        }

        [Fact]
        public void HiddenHoverIsReleasedOnNextFrame()
        {
            game.hovers["door"].OnPointerEnter(pointer);
            // Hiding takes effect at once, yet the cursor is expected to change only on the next
            // frame.
            game.objects["door"].SetActive(false);
            Assert.Equal("click", CursorName);
            Frame();
            Assert.Equal("normal", CursorName);
            game.hovers["crate"].OnPointerEnter(pointer);
            game.finish.RestartGame();
            // After 31 frames, the hover entered before the restart is expected to be released.
            game.Wait(3.1f);
            Assert.Null(game.mouseManager.CurrentCursorHover);
        }

        [Fact]
        public void DraggingHidesCursorAndRestoresHeldHover()
        {
            game.hovers["door"].OnPointerEnter(pointer);
            game.mouseManager.OnDraggingActivated(true);
            Assert.Equal("invisible", CursorName);
            game.mouseManager.OnDraggingActivated(false);
            Assert.Equal("click", CursorName);
        }

        [Fact]
        public void ActivatedQuestShowsItsObjectAndSlidesLogIn()
        {
            Assert.False(game.objects["chest"].activeSelf);
            // Activation shows the chest at once. The log is then expected at 100 after 2 s, at
            // 220 with showed:key after 3.5 s, and back at 100 with the opener shown after 6.5 s.
            game.quests["key"].Activate();
            Assert.True(game.objects["chest"].activeSelf);
            game.Wait(2);
            Assert.Equal(100, game.logTransform.anchoredPosition.y);
            game.Wait(1.5f);
            // Tests never clear heard, so this holds every event since the Game was built.
            Assert.Equal((220f, "showed:key"), (game.logTransform.anchoredPosition.y, string.Join(",", game.heard)));
            game.Wait(3);
            Assert.Equal((100f, true), (game.logTransform.anchoredPosition.y, game.opener.activeSelf));
        }

        [Fact]
        public void CompletedQuestIsCrossedOutAfterLogShowsIt()
        {
            game.quests["letter"].Complete();
            // After 24 frames and then 2 more, the cross-out is expected between 2.4 s and 2.6 s
            // after Complete.
            game.Wait(2.4f);
            Assert.Empty(game.heard);
            game.Wait(0.2f);
            Assert.Equal("crossed-out:letter", string.Join(",", game.heard));
        }

        [Fact]
        public void OpenShowsLogUntilClose()
        {
            game.log.Open();
            game.Wait(5);
            Assert.Equal((220f, true, false), (game.logTransform.anchoredPosition.y, game.log.logImage.raycastTarget, game.opener.activeSelf));
            game.log.Close();
            game.Wait(1);
            Assert.Equal((100f, false, true), (game.logTransform.anchoredPosition.y, game.log.logImage.raycastTarget, game.opener.activeSelf));
        }

        [Fact]
        public void LastCrossOutPlaysEnding()
        {
            // Zoomed in first so the test can check that the ending zooms out.
            game.zoom.OnActivated(true);
            foreach (var quest in game.quests.Values)
                quest.Complete();
            game.Wait(2.5f);
            Assert.Equal("crossed-out:boat", string.Join(",", game.heard));
            Assert.Null(game.cameraManager.ActiveCameraZoomAsset);
            // These are the door's and the crate's colliders, and both are expected to be
            // disabled.
            Assert.Equal(new[] { false, false }, Object.FindObjectsOfType<Collider2D>().Select(c => c.enabled));
            Assert.True(game.sources["finish"].isPlaying);
            game.Wait(15.9f);
            Assert.Equal((false, 1f, 0f), (game.content.activeSelf, game.fader.alpha, game.sources["music"].volume));
            Assert.True(game.sources["ahoj"].isPlaying && game.sources["final-music"].isPlaying);
            // The content is expected to come back one frame after the 15.9 s point.
            Frame();
            Assert.True(game.content.activeSelf);
            game.Wait(5);
            Assert.Equal((0f, false, true), (game.fader.alpha, game.opener.activeSelf, game.clickBlocker.blocksRaycasts));
        }

        [Fact]
        public void RestartLoadsGameAgainAndResetsQuests()
        {
            // Kept so the test can check that the old log was destroyed.
            var firstLog = game.log;
            game.quests["key"].Activate();
            game.quests["letter"].Complete();
            game.finish.RestartGame();
            game.Wait(3.1f);
            Assert.NotSame(firstLog, game.log);
            // Assert.Null would test the reference, which is still set; this == is
            // UnityEngine.Object's overload, which is true for a destroyed object.
            Assert.True(firstLog == null);
            Assert.Equal((true, false, false), (game.quests["letter"].IsActivated, game.quests["letter"].IsCompleted, game.quests["key"].IsActivated));
            // objects now holds the rebuilt chest, not the first one.
            Assert.False(game.objects["chest"].activeSelf);
        }

        [Fact]
        public void ZoomOutHidesObjectsOfCompletedQuestAndHeldItem()
        {
            game.quests["letter"].Complete();
            game.inventoryManager.Add(game.items["shovel"]);
            // There are no frames in between, so zooming out is expected to hide both objects at
            // once.
            game.zoom.OnActivated(true);
            Assert.True(game.objects["note"].activeSelf && game.objects["shovel"].activeSelf);
            game.zoom.OnActivated(false);
            Assert.False(game.objects["note"].activeSelf || game.objects["shovel"].activeSelf);
        }

        /// <summary>
        /// A subclass that reaches the inherited items field to set it to null.
        /// </summary>
        private class ItemSet : BaseSet<InventoryItem>
        {
            public void DropItems() => items = null;
        }

        private class ItemList : BaseList<InventoryItem>
        {
            public void DropItems() => items = null;
        }

        [Fact]
        public void SetsAddWithoutDuplicatesRecreateNullListAndRemove()
        {
            var item = ScriptableObject.CreateInstance<InventoryItem>();
            var set = ScriptableObject.CreateInstance<ItemSet>();
            // Made with new, so unlike the set it gets no OnEnable.
            var list = new ItemList();
            // Both lists are null before the first Add. Add is expected to recreate them and to
            // keep the item once despite the second call, and Remove is expected to take it out.
            set.DropItems();
            list.DropItems();
            set.Add(item);
            set.Add(item);
            list.Add(item);
            list.Add(item);
            Assert.Equal((1, 1), (set.Items.Count, list.Items.Count));
            set.Remove(item);
            list.Remove(item);
            Assert.False(set.Contains(item) || list.Contains(item));
        }
    }
}
