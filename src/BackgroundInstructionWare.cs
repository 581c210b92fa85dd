/*
 * Applies a background tag. Run converts the mode string to a BackgroundChangeMode and finds the
 * active place named by the tag. It sends a loop-default command only when loop was given, and a
 * BackgroundChangeCommand only when an id is present. While skip mode is on, the transition is
 * forced to BLINK. The skip-mode passive is reached through the coordinator, so SetCoordinator
 * must run before Run.
 */
using System;
using Background;
using Commands;

namespace Dialogue
{
    public class BackgroundInstructionWare : InstructionWareBase
    {
        private readonly BackgroundManager _backgroundManager;

        public BackgroundInstructionWare(CommandManager commandManager, BackgroundManager backgroundManager) : base(
            commandManager)
        {
            _backgroundManager = backgroundManager;
        }

        public override Type GetVerbHandlingType()
        {
            return typeof(BGVerbOption);
        }

        public override void Run(object typeVerb, string tag)
        {
            var verb = typeVerb as BGVerbOption;

            // Explicit conversion from the mode string; which string gives which mode is defined
            // by BackgroundChangeMode.
            BackgroundChangeMode mode = (BackgroundChangeMode)verb.Mode;
            var backgroundPlace = _backgroundManager.GetActiveBackgroundPlaceByName(verb.PlaceTag);
            
            // A tag without a loop option, e.g. "BG -i x", leaves the loop default untouched.
            if (verb.loop != null)
            {
                CommandManager.Create<BackgroundLoopDefaultCommand>()?.Supply(verb.loop.Value).Execute();
            }

            if (verb.Id != null)
            {
                string transitionId = verb.TransitionId;

                // Null when no skip-mode passive is registered; the requested transition then
                // stays as given.
                bool? skipModeOn = _wareCoordinator._dmPassivesCollection.GetOfType<SkipModeDmPassive>()?.State?.Value;
                if (skipModeOn != null)
                {
                    transitionId = skipModeOn.Value ? "BLINK" : transitionId;
                }

                Command.Create<BackgroundChangeCommand>()?.Supply(new CommandBackgroundArgs()
                    {
                        BgId = verb.Id,

                        Place = backgroundPlace,
                        transitionDelay = verb.Delay,
                        transitionDuration = verb.TransitionDuration,
                        coverTransitionTypeId = transitionId,
                        ChangeMode = mode
                    })
                    .Execute();
            }
        }
    }
}
