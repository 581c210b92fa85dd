/*
 * Ties the base dialogue manager to Ink through InkManager. Initialize registers the line wares in
 * the order they are tried and the instruction wares reached through the coordinator. It also
 * subscribes to Ink knot updates so the last visited story point follows the story. Story queries
 * and movement go to InkManager. Moving to a point or setting the last point updates both the base
 * state and InkManager.
 */
using Architecture;

using CharacterManagement;
using Commands;

using UnityEngine;
using Zenject;

namespace Dialogue
{
    public class InkBasedDialogueManager : BaseDialogueManager
    {
    
        [Inject] protected InkManager InkManager;

        public override void Initialize()
        {
            base.Initialize();

            //order matters, first line in list runs firsts in the queue
            AllLineMiddlewares.Add(new StoryEndWare(this));
            // StoryEndWare comes first and DialogueSentenceLineWare last, so any other ware takes
            // a line before it falls through to plain dialogue.
            AllLineMiddlewares.Add(new TagLineWare(this, InkManager));
            AllLineMiddlewares.Add(new ChoiceLineWare(this));
            AllLineMiddlewares.Add(new ClickEventLineWare(this));
            AllLineMiddlewares.Add(new PassLineWare(this));
            AllLineMiddlewares.Add(new CharacterLineKeywordLineWare(this, CommandManager, CharacterManager));
            AllLineMiddlewares.Add(new InstructionLineWare(this));
            AllLineMiddlewares.Add(new DialogueSentenceLineWare(this, CommandManager, CharacterManager));

            // These handle instruction text that TagLineWare (one call per Ink tag) and
            // InstructionLineWare (">>>" lines) pass to ExecuteByTag.
            InstructionWareCoordinator.AddWare(new AudioVoInstructionWare(CommandManager));
            InstructionWareCoordinator.AddWare(new BackgroundInstructionWare(CommandManager, BackgroundManager));
            InstructionWareCoordinator.AddWare(new BGModInstructionWare(CommandManager, BackgroundManager));
            InstructionWareCoordinator.AddWare(new BGMInstructionWare(CommandManager));
            InstructionWareCoordinator.AddWare(new SfxInstructionWare(CommandManager, AudioManager));
            InstructionWareCoordinator.AddWare(new EmotionInstructionWare(CommandManager ,this, CharacterManager));
            InstructionWareCoordinator.AddWare(new EnterCharacterInstructionWare(CommandManager));
            InstructionWareCoordinator.AddWare(new ExitCharacterInstructionWare(CommandManager));
            InstructionWareCoordinator.AddWare(new QuestInstructionWare(CommandManager));

            // Dispose removes this handler again.
            InkManager.LastVisitedKnotUpdated += LastInkKnotUpdated;
        }

        private void LastInkKnotUpdated()
        {
            // Goes through the override, so the same knot name is also written back to InkManager.
            SetLastVisitedStoryPoint(InkManager.LastVisitedKnot);
        }



        public override void Dispose()
        {
            base.Dispose();
            // Each ware gets OnWareDispose, and null entries are skipped.
            AllLineMiddlewares?.ForEach(e => e?.OnWareDispose());

            if (InkManager != null)
            {
                InkManager.LastVisitedKnotUpdated -= LastInkKnotUpdated;
            }
        }

        public override bool IsChoiceAvailable()
        {
            return InkManager.IsChoiceAvailable();
        }

        public override bool IsStoryFinished()
        {
            return InkManager.IsEndOfStory();
        }

        public override bool IsLineAvailable()
        {
            return InkManager.IsLineAvailable();
        }

        public override void AssignNewLineFromLineProvider()
        {
            // GetNextLine returns "" when nothing is left. StoryEndWare and ChoiceLineWare test
            // for that empty line.
            CurrentLine = InkManager.GetNextLine();
            // Only non-empty lines are logged, and only when VNLineDebugging is set.
            if (_dialogueSettings.VNLineDebugging && !string.IsNullOrEmpty(CurrentLine)) _logger.Log("DialogueLine: " + CurrentLine);
        }

        public override void SetLastVisitedStoryPoint(string value)
        {
            base.SetLastVisitedStoryPoint(value);
            InkManager.SetLastVisitedKnot(value);
        }

        public override void MoveToPointInStory(string storyPoint)
        {
            base.MoveToPointInStory(storyPoint);
            InkManager.MoveToStoryKnot(storyPoint);
        }
    }
}
