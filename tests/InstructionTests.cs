/*
 * Plays short dialogue scripts through the scene fixture and checks what each instruction line
 * leaves in the scene: backgrounds and their modifiers, music, sounds and quest tasks. Each test
 * plays a script, moves time on with EngineLoop.Step or the scene's RunFrames, sends clicks or
 * console commands, and then checks scene objects, the screen text or the log.
 */
using Commands;
using Questing;
using UnityEngine;
using Xunit;

namespace Dialogue.Tests
{
    public class InstructionTests : SceneFixture
    {
        [Fact]
        public void BackgroundChangesAfterItsTransitionAtOnceInSkipModeWithLoopSetFirst()
        {
            this.Play(">>> BG -i forest\nOne\n>>> BG -i cave -p Far --loop true\nTwo\n>>> BG -i nowhere\nThree\n", click: false);
            // Places[0] gets the lines without -p, and Places[1] gets the one placed with -p Far.
            var (main, far) = (this.Scene.Places[0], this.Scene.Places[1]);
            this.Scene.Click();
            // One frame after the click the main place still has no background, because the change
            // waits for its transition; only RunFrames lets it land.
            EngineLoop.Step();
            Assert.Null(main.Background);
            this.Scene.RunFrames();
            Assert.Equal("forest", main.Background.name);
            Assert.False(main.Loop);
            // With skip mode switched on, the cave background is in place after a single frame,
            // and the --loop flag from the same line is already set.
            this.Scene.Manager.DmPassives.GetOfType<SkipModeDmPassive>().Switch();
            this.Scene.Click();
            EngineLoop.Step();
            Assert.Equal("cave", far.Background.name);
            Assert.True(far.Loop);
            this.Scene.RunFrames();
            // The unknown name nowhere is only logged, and the main place keeps forest.
            Assert.Contains("Background nowhere not shown", this.Log.ToString());
            Assert.Equal("forest", main.Background.name);
        }

        [Fact]
        public void BackgroundModifiersScaleBounceAndRemoveBackToRest()
        {
            // Scale takes its target from the position-target arguments, and the REMOVE line names
            // it in lower case, so the ids must match whatever the case.
            this.Play(">>> BGMOD -i Scale --positionTargetX 2 --positionTargetY 2 --positionTargetZ 2 --duration 0.2\nOne\n" +
                ">>> BGMOD -i scale -m REMOVE --duration 0\nTwo\n>>> BGMOD -i Bounce --bounceTimes 1 --positionTargetY 10 --duration 1\nThree\n");
            var place = this.Scene.Places[0];
            var picture = place.transform.GetChild(0);
            Assert.Equal(new Vector3(2f, 2f, 2f), picture.localScale);
            Assert.Contains(place.Modifiers, e => e.Id == "Scale");
            // Once the REMOVE line with duration 0 has run, the scale is back to one and no
            // modifier is left.
            this.Scene.Command("");
            Assert.Equal(Vector3.one, picture.localScale);
            Assert.Empty(place.Modifiers);
            this.Scene.Click();
            // Ten frames of 1/30 s make a third of the one-second bounce, so the picture is still
            // above rest; RunFrames then lets it settle at zero.
            for (var i = 0; i < 10; i++) EngineLoop.Step();
            Assert.True(picture.localPosition.y > 0f);
            this.Scene.RunFrames();
            Assert.Equal(Vector3.zero, picture.localPosition);
        }

        [Fact]
        public void MusicPlaysInAnyCaseAndAnotherModeStops()
        {
            this.Play(">>> BGM -i theme -m play -d 0\nOne\n>>> BGM -i theme -m pause\nTwo\n");
            Assert.Equal("theme", this.Scene.Audio.CurrentBGM.GetAudioSource().clip.name);
            Command.Create<BGMChangeCommand>().Supply("rain", ChangeBGMMode.Play, 0, false).Execute(true);
            Command.Create<BGMChangeCommand>().Supply(null, ChangeBGMMode.Stop, 0, false).Execute(true);
            // Each u steps back one executed command: undoing the stop brings back rain, and
            // undoing the rain play brings back theme.
            this.Scene.Command("u");
            Assert.Equal("rain", this.Shown("Music").Split(' ')[0]);
            this.Scene.Command("u");
            Assert.Equal("theme", this.Shown("Music").Split(' ')[0]);
            // The pause line stops the music, leaving no current track and a dash on the screen.
            this.Scene.Command("");
            Assert.Null(this.Scene.Audio.CurrentBGM);
            Assert.Equal("-", this.Shown("Music").Split(' ')[0]);
        }

        [Fact]
        public void SoundPlaysLoopedAndAnUnknownModeStops()
        {
            this.Play(">>> SFX -i rain -l\nOne\n>>> SFX -i rain -m halt\nTwo\n");
            Assert.Contains("Sounds: rain", this.Scene.Screen());
            // The unknown mode halt leaves no sound playing.
            this.Scene.Command("");
            Assert.Contains("Sounds: -", this.Scene.Screen());
        }

        [Fact]
        public void QuestSetsStateOrSecretAndAnUnknownStateOnlyWarns()
        {
            // The lower-case active is accepted as a state, Q works like QUEST, and Lost is not a
            // known state.
            this.Play(">>> QUEST -t main -i map -s active\n>>> Q -t main -i key -s Completed -e true\n>>> QUEST -t main -i gem -s Lost\nOne\n");
            var quests = this.Scene.Container.Resolve<QuestManager>();
            Assert.Equal(TaskState.Active, quests.GetRuntimeTaskById("map").State);
            // With -e the task is made secret and its state is not applied, so key stays Inactive.
            Assert.True(quests.GetRuntimeTaskById("key").Secret);
            Assert.Equal(TaskState.Inactive, quests.GetRuntimeTaskById("key").State);
            // An unknown state creates no task and only writes a warning to the log.
            Assert.Null(quests.GetRuntimeTaskById("gem"));
            Assert.Contains("unsupported tag", this.Log.ToString());
        }
    }
}
