/*
 * Drives hover, cursor-graphics and quest objects through their public calls on a shared game
 * fixture, then asserts the cursor name, events heard and audio or content state that result.
 */
using Scripts.UI;
using Xunit;

namespace Tests
{
    public class RuleTests : GameTest
    {
        [Fact]
        public void MouseManagerIgnoresStaleExitsAndHoversWhileInvisible()
        {
            game.hovers["door"].OnPointerEnter(pointer);
            game.hovers["crate"].OnPointerEnter(pointer);
            // The door's exit arrives after the crate took the hover, so it is ignored and the
            // crate's drag cursor stays.
            game.hovers["door"].OnPointerExit(pointer);
            Assert.Equal("drag", CursorName);

            game.mouseManager.OnDraggingActivated(true);
            game.hovers["crate"].OnPointerExit(pointer);
            game.hovers["door"].OnPointerEnter(pointer);
            // While dragging, the cursor is invisible, and the crate's exit and the door's enter
            // both leave the hover on the crate.
            Assert.Equal((CursorType.Invisible, game.hovers["crate"]), (game.mouseManager.CurrentCursorType, game.mouseManager.CurrentCursorHover));
        }

        [Fact]
        public void CursorGraphicsTakesFirstEntryOfTypeAndKeepsCursorWithoutOne()
        {
            // The Drag entry becomes a second Click entry, so Drag has none.
            game.cursorGraphics.cursorTextures[2].cursorType = CursorType.Click;
            game.hovers["door"].OnPointerEnter(pointer);
            Assert.Equal("click", CursorName);
            game.hovers["crate"].OnPointerEnter(pointer);
            // The crate wants Drag, which now has no entry, so the click cursor is kept.
            Assert.Equal("click", CursorName);
        }

        [Fact]
        public void QuestAssetIgnoresRepeatActivateAndClearsToStartActivated()
        {
            var added = 0;
            game.questLogManager.QuestAdded += quest => added++;
            var key = game.quests["key"];
            key.Activate();
            key.Activate();
            // The second Activate raises QuestAdded no further.
            Assert.Equal(1, added);
            key.Clear();
            Assert.False(key.IsActivated);
        }

        [Fact]
        public void CrossOutLeavingQuestIncompleteStartsNoEnding()
        {
            game.quests["letter"].Complete();
            game.Wait(20);
            Assert.Equal("crossed-out:letter", string.Join(",", game.heard));
            // Content stays hidden, music keeps volume 1 and the finish source stays silent.
            Assert.Equal((false, 1f, false), (game.content.activeSelf, game.sources["music"].volume, game.sources["finish"].isPlaying));
        }

        [Fact]
        public void NewerQuestEventCutsOffRunningShow()
        {
            game.quests["key"].Activate();
            game.Wait(1);
            game.quests["boat"].Activate();
            game.Wait(6);
            // Key's show, begun one tick earlier, is never reported once boat's event arrives.
            Assert.Equal("showed:boat", string.Join(",", game.heard));
        }
    }
}
