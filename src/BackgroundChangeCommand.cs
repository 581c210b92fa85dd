/*
 * Runs a background change as a command. Supply stores the arguments and returns the same command,
 * so it must come before Execute. The run looks up the place and picture through the
 * BackgroundManager and waits for the place to swap. Only a run that returns true can be kept for
 * undo.
 */
using Background;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace Commands
{
    /// <summary>
    /// Shows a picture on a background place after the delay. An unknown picture, mode or place
    /// logs a warning and changes nothing.
    /// </summary>
    public class BackgroundChangeCommand : Command
    {
        [Inject] private BackgroundManager _backgroundManager;
        private CommandBackgroundArgs _args;

        public Command Supply(CommandBackgroundArgs args)
        {
            this._args = args;
            return this;
        }

        protected override async UniTask<bool> ExecuteInternal()
        {
            // A null Place falls back to the first registered place; with none registered it stays
            // null and the run fails.
            var place = this._args.Place ?? this._backgroundManager.GetActiveBackgroundPlaceByName(null);
            var background = this._backgroundManager.GetBackgroundById(this._args.BgId);
            if (place == null || background == null || this._args.ChangeMode == null)
            {
                Debug.LogWarning($"Background {this._args.BgId} not shown: unknown picture, change mode or place");
                return false;
            }

            // Completes only after the delay plus the cover duration have passed; a "BLINK"
            // transition skips the duration.
            await place.ChangeBackgroundAsync(background, this._backgroundManager.DefaultLoop, this._args.transitionDelay,
                this._args.coverTransitionTypeId, this._args.transitionDuration);
            return true;
        }
    }
}
