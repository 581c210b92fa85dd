/*
 * Tests of how spoken lines are typed, styled, attributed to speakers and advanced, each driven
 * through SceneFixture.Play and read back from the screen with Shown. Tests move the scene forward
 * with Command, Click, EngineLoop.Step and RunFrames, and watch manager events such as
 * CurrentDialogueChanged and SpeakerChanged. A test that calls Scene.Dispose and then Play again
 * replaces the fixture's Scene, so later assertions read the new scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CharacterManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Dialogue.Tests
{
    public class SentenceTests : SceneFixture
    {
        [Fact]
        public void SpokenLineIsTypedOverFramesThenChangesTheDialogue()
        {
            // click is false so the handler is attached before Play's own first click could raise
            // the event.
            this.Play("Hello there, how are you?\n", click: false);
            DialogueSentence changed = null;
            this.Scene.Manager.CurrentDialogueChanged += e => changed = e;
            this.Scene.Click();
            // Two frames are enough to show only part of the line (1 to 10 characters) while the
            // event is still unraised.
            EngineLoop.Step();
            EngineLoop.Step();
            Assert.InRange(this.Shown("Sentence").Length, 1, 10);
            Assert.Null(changed);
            this.Scene.RunFrames();
            Assert.Equal("Hello there, how are you?", this.Shown("Sentence"));
            Assert.Equal("Hello there, how are you?", changed.GetInitialText());
        }

        [Fact]
        public void CancelledTypingStops()
        {
            this.Play("A long line that takes many frames to type.\n", click: false);
            var changed = false;
            this.Scene.Manager.CurrentDialogueChanged += e => changed = true;
            // The sentence component is taken before the chat object is destroyed, so its text can
            // still be read afterwards.
            var sentence = this.Scene.Chat.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
            this.Scene.Click();
            EngineLoop.Step();
            EngineLoop.Step();
            // Destroying the chat mid-typing must freeze the typed text and keep
            // CurrentDialogueChanged from firing.
            Object.Destroy(this.Scene.Chat.gameObject);
            EngineLoop.Step();
            var typed = sentence.text;
            this.Scene.RunFrames();
            Assert.Equal(typed, sentence.text);
            Assert.False(changed);
        }

        [Fact]
        public void KeywordLinesChangeTheSpeaker()
        {
            // The story mixes keyword lines, a custom speaker line and a plain line that only
            // looks like a speaker name.
            this.Play("al\nHello\nAlice\nAgain\ncustom: Stranger\nWho?\nCustom Stranger\n", click: false);
            var speakers = new List<ICharacter>();
            this.Scene.Manager.SpeakerChanged += speakers.Add;
            this.Scene.Command("");
            Assert.Equal("Alice", this.Shown("Name"));
            this.Scene.Command("");
            Assert.Contains("Again", this.Shown("Sentence"));
            this.Scene.Command("");
            Assert.Equal("Stranger", this.Shown("Name"));
            this.Scene.Command("");
            Assert.Equal("Custom Stranger", this.Shown("Sentence"));
            // Only two speakers are recorded, so the test expects SpeakerChanged once per new
            // speaker even though Alice is set twice.
            Assert.Equal(new[] { "Alice", "Stranger" }, speakers.Select(e => e.GetName()));
        }

        [Fact]
        public void ThoughtIsItalicWithIconAndNarratorIsBracketedWithoutName()
        {
            this.Play("Bob\n^Hmm\n%It rains.\n");
            // The thought prefix yields the sprite tag, colour and italics while keeping Bob as
            // the name; the narrator prefix clears the name and adds brackets.
            Assert.Equal("<sprite name=\"Thought\"> <color=#6699FFFF><i>Hmm</i></color>", this.Shown("Sentence"));
            Assert.Equal("Bob", this.Shown("Name"));
            this.Scene.Command("");
            Assert.Equal("", this.Shown("Name"));
            Assert.Equal("[It rains.]", this.Shown("Sentence"));
        }

        [Fact]
        public void SkipModeStopsAtChoicesAndAutoModeGoesOnAfterTypingAndClicks()
        {
            this.Play("One\nCLICK\nTwo\n* [Go] -> END\n");
            // Skip mode passes the CLICK line but stops before the choice on "Two" and switches
            // itself off.
            this.Scene.Command("s");
            Assert.Equal("Two", this.Shown("Sentence"));
            Assert.False(this.Scene.Manager.DmPassives.GetOfType<SkipModeDmPassive>().State);
            this.Scene.Dispose();
            this.Play("One\nCLICK\nTwo\nThree\n");
            // Auto mode runs through the CLICK line and every remaining line until the story ends,
            // with no further commands.
            this.Scene.Command("a");
            Assert.True(this.Scene.StoryEnded);
        }

        [Fact]
        public void BlockerHoldsTheStoryAndTooManyChainedLinesThrow()
        {
            this.Play("One\nTwo\n");
            // While the "menu" modifier is present the command does not advance past "One".
            this.Scene.Manager.ContinueBlocker.AddModifier("menu", "open");
            this.Scene.Command("");
            Assert.Equal("One", this.Shown("Sentence"));
            this.Scene.Manager.ContinueBlocker.RemoveModifier("menu");
            this.Scene.Command("");
            Assert.Equal("Two", this.Shown("Sentence"));
            this.Scene.Dispose();
            // 26 repeats of the pair give 52 chained speaker lines before "End", which makes Tick
            // throw LockRecursionException.
            this.Play(string.Concat(Enumerable.Repeat("Alice\nBob\n", 26)) + "End\n", click: false);
            this.Scene.Click();
            Assert.Throws<LockRecursionException>(() => ((ITickable)this.Scene.Manager).Tick());
        }

        [Fact]
        public void ScrolledChatAddsNamedLinesTrimsOldOnesAndScrollsToTheNewest()
        {
            this.Play("Alice\nOne\nBob\nTwo\nThree\nFour\nFive\n", scrolled: true);
            var scroll = this.Scene.Chat.transform.GetChild(0).GetComponent<ScrollRect>();
            // Play already showed "One"; these three commands show "Two", "Three" and "Four", and
            // the next shows "Five".
            for (var i = 0; i < 3; i++) this.Scene.Command("");
            // The scroll is moved away from the bottom to check that the next line resets it to 0.
            scroll.verticalNormalizedPosition = 0.5f;
            this.Scene.Command("");
            var screen = this.Scene.Screen();
            // "One" is gone from the screen, so older entries are trimmed once more lines are
            // added.
            Assert.DoesNotContain("One", screen);
            Assert.Contains("  Bob: <color=#6699FFFF>Two</color>", screen);
            Assert.EndsWith("  Bob: <color=#6699FFFF>Five</color>", screen.TrimEnd());
            Assert.Equal(0f, scroll.verticalNormalizedPosition);
        }

        [Fact]
        public void UndoRestoresPreviousSentenceAndSpeaker()
        {
            this.Play("Alice\nOne\nBob\nTwo\nBob\nThree\n");
            this.Scene.Command("");
            // The first undo returns from Bob's "Two" to Alice's "One", keeping her colour.
            this.Scene.Command("u");
            Assert.Equal("<color=#FF6666FF>One</color>", this.Shown("Sentence"));
            this.Scene.Command("u");
            Assert.Equal("Alice", this.Shown("Name"));
            this.Scene.Command("");
            Assert.Equal("Bob", this.Shown("Name"));
            this.Scene.Dispose();
            this.Play("Alice\nOne\n");
            // Undoing twice from the first line leaves no name and a null CurrentSpeaker.
            this.Scene.Command("u");
            this.Scene.Command("u");
            Assert.Equal("", this.Shown("Name"));
            Assert.Null(this.Scene.Manager.CurrentSpeaker);
        }
    }
}
