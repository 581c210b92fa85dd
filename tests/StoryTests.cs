/*
 * Tests of story flow: where a story starts, instruction lines and tags, CLICK and pass lines,
 * choices, story end, chat registration, saving and loading state, and parameter parsing. Most
 * tests build the story through SceneFixture.Play, which prefixes an intro knot that sets
 * lastVisitedKnot, and read results from the screen, the scene's places and the captured error
 * log.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Dialogue.Tests
{
    public class StoryTests : SceneFixture
    {
        [Fact]
        public void StartsAtTestingKnotElseStartKnotElseTop()
        {
            const string story = "VAR lastVisitedKnot = \"\"\nTop line\n=== intro ===\nIntro line\n=== test ===\nTest line\n";
            // Each tuple is (TestingStart, KnotNameToStart, expected first line): testing wins and
            // starts at "test", otherwise "intro" starts there, and an empty knot name starts at
            // the top.
            foreach (var (testing, start, expected) in new[] { (true, "intro", "Test line"), (false, "intro", "Intro line"), (false, "", "Top line") })
            {
                // Each case builds its own scene so the settings apply before Start; using
                // disposes it at the end of every iteration.
                using var scene = new Scene(story);
                scene.InkSettings.TestingStart = testing;
                scene.InkSettings.TestingStartKnot = "test";
                scene.InkSettings.KnotNameToStart = start;
                scene.Start().Command("");
                Assert.Contains("Sentence: " + expected, scene.Screen());
            }
        }

        [Fact]
        public void InstructionLinesAndTagsRunAndABadVerbOnlyWarns()
        {
            // NOPE has no verb, so it only logs a warning; the BG line with -p Far changes
            // Places[1], and the tag on "Hello" without -p changes Places[0].
            this.Play(">>> NOPE -x 1\n>>> BG -i cave -p Far --transitionId BLINK\nHello # BG -i forest --transitionId BLINK\n");
            Assert.Contains("No verb assigned to tag", this.Log.ToString());
            Assert.Equal("cave", this.Scene.Places[1].Background.name);
            Assert.Equal("forest", this.Scene.Places[0].Background.name);
            Assert.Equal("Hello", this.Shown("Sentence"));
        }

        [Fact]
        public void ClickLineHidesSentenceAndSpeakerAndWaits()
        {
            this.Play("Alice\nHello\nCLICK\nAfter\n");
            // The CLICK line empties both the name and the sentence until the next command.
            this.Scene.Command("");
            Assert.Equal("", this.Shown("Name"));
            Assert.Equal("", this.Shown("Sentence"));
            this.Scene.Command("");
            Assert.Contains("After", this.Shown("Sentence"));
        }

        [Fact]
        public void PassLineIsSkippedOnTheNextFrame()
        {
            this.Play("pass the time\nHello\n");
            Assert.Equal("Hello", this.Shown("Sentence"));
        }

        [Fact]
        public void ChoicesShowOneButtonSetAndPickingGoesOnAtTarget()
        {
            // Play shows "Pick", and the two following commands bring up the choice buttons.
            this.Play("Pick\n* [Left] -> left\n* [Right] -> right\n=== left ===\nWent left\n-> END\n=== right ===\nWent right\n-> END\n");
            this.Scene.Command("");
            this.Scene.Command("");
            Assert.Equal(2, this.Scene.ChoicePanel.Buttons.Count);
            // The panel's first child holds exactly two buttons, so only one set of buttons is
            // made.
            Assert.Equal(2, this.Scene.ChoicePanel.transform.GetChild(0).childCount);
            Assert.Equal("Right", this.Scene.ChoicePanel.Buttons[1].keyTMP.text);
            // "2" picks the second choice, the knot "right" plays, and the buttons are cleared.
            this.Scene.Command("2");
            Assert.Equal("Went right", this.Shown("Sentence"));
            Assert.Empty(this.Scene.ChoicePanel.Buttons);
        }

        [Fact]
        public void StoryEndFiresOnceTheLastLineWasShown()
        {
            this.Play("The last line\n");
            Assert.Equal("The last line", this.Shown("Sentence"));
            Assert.False(this.Scene.StoryEnded);
            // StoryEnded becomes true only on the command after the last line was shown, not when
            // it appears.
            this.Scene.Command("");
            Assert.True(this.Scene.StoryEnded);
        }

        [Fact]
        public void ChatRegistersByNameAndLeavesWhenDestroyed()
        {
            this.Play("Hello\n");
            var manager = this.Scene.Manager;
            Assert.Same(this.Scene.Chat, manager.GetActiveChatPlaceByName(Scene.ChatPlaceName));
            Assert.Same(this.Scene.Chat, manager.GetLastUsedChatPlace());
            Object.Destroy(this.Scene.Chat.gameObject);
            // Frames are run so the destroyed chat is unregistered before both lookups are
            // checked.
            this.Scene.RunFrames();
            Assert.Null(manager.GetActiveChatPlaceByName(Scene.ChatPlaceName));
            Assert.Null(manager.GetLastUsedChatPlace());
        }

        [Fact]
        public void StateFollowsTheKnotLoadsFromJsonAndMovesToAKnot()
        {
            this.Play("Hello\nSecond\n-> next\n=== next ===\n~ lastVisitedKnot = \"next\"\nThird\n");
            Assert.Equal("intro", this.Scene.Manager.GetLastVisitedStoryPoint());
            // The state saved while "Hello" is shown is loaded after advancing, so the next
            // command shows "Second" again.
            var saved = this.Scene.Ink.GetCurrentStoryStateJson();
            this.Scene.Command("");
            this.Scene.Ink.LoadJsonStoryState(saved);
            this.Scene.Command("");
            Assert.Equal("Second", this.Shown("Sentence"));
            this.Scene.Manager.MoveToPointInStory("next");
            this.Scene.Command("");
            Assert.Equal("Third", this.Shown("Sentence"));
            // The knot's own assignment to lastVisitedKnot is what moves the reported story point
            // to "next".
            Assert.Equal("next", this.Scene.Manager.GetLastVisitedStoryPoint());
            Assert.False(this.Scene.Ink.IsLineAvailable());
            // StoryOnLastKnot holds state from which a line is available again after the story ran
            // out.
            this.Scene.Ink.LoadJsonStoryState(this.Scene.Ink.StoryOnLastKnot);
            Assert.True(this.Scene.Ink.IsLineAvailable());
        }

        [Fact]
        public void LineDebuggingLogsEachLineOnlyWhenOn()
        {
            // The flag is set in setUp, before Start, so the first line is logged.
            this.Play("Hello\n", setUp: e => e.DialogueSettings.VNLineDebugging = true);
            Assert.Contains("DialogueLine: Hello", this.Log.ToString());
            this.Scene.Dispose();
            this.Play("Quiet\n");
            Assert.DoesNotContain("DialogueLine: Quiet", this.Log.ToString());
        }

        [Fact]
        public void ParametersSplitTrimAndCompare()
        {
            // Text is split on the colon and trimmed; an index past the end gives null, and
            // EqualsAny matches "Bg" against "BG".
            var paramiter = Paramiter.Set("Bg : Forest");
            Assert.Equal("Forest", paramiter.GetText(1));
            Assert.Null(paramiter.GetText(2));
            Assert.True(paramiter.Get(0).EqualsAny("x", "BG"));
#pragma warning disable CS0612
            var split = WordSplitter.Split("bg: true :");
#pragma warning restore CS0612
            Assert.Equal("BG", split.Get(0).text);
            Assert.True(split.Get(1).IsTrue());
            Assert.Null(split.Get(2));
            // After an empty entry is inserted at 0, that position no longer counts as an existing
            // parameter.
            split.InsertEmptyAt(0);
            Assert.False(split.IsParamExist(0));
        }
    }
}
