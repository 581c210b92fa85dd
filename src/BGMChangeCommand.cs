/*
 * Changes the background music as an undoable command. Supply stores the track, mode, loop flag
 * and transition length, and must be called before execution. ExecuteInternal first records the
 * clip name and loop flag of whatever the audio manager is playing, then either stops the music or
 * plays the new track. UndoInternal replays the recorded track with the same transition, so it
 * relies on an earlier execute.
 */
using Architecture;
using Commands;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    public class BGMChangeCommand : Command
    {
        [Inject] private IAudioManager _audioManager;
        
        /// <summary>
        /// Filled on each execute from the audio manager's current track and read only by
        /// UndoInternal.
        /// </summary>
        string  _prevBgmName;
        bool    _prevPlayLoop;
        
        private string        _bgmName;
        private bool          _playInstant;
        private bool          _playLoop;
        private ChangeBGMMode _bgmMode;
        private int           _transitionDurationMs;
        
        public BGMChangeCommand Supply(string bgmName, ChangeBGMMode mode, int transitionDurationMs, bool playLoop)
        {
            this._bgmName              = bgmName;
            this._bgmMode              = mode;
            this._playLoop             = playLoop;
            this._transitionDurationMs = transitionDurationMs;
            return this;
        }
        protected override UniTask<bool> ExecuteInternal()
        {
            if (_audioManager.CurrentBGM!=null) 
            {
                // Keeps the old name and loop flag if the current track has no audio source.
                _prevBgmName  = _audioManager.CurrentBGM.GetAudioSource()?.clip.name ?? _prevBgmName;
                _prevPlayLoop = _audioManager.CurrentBGM.GetAudioSource()?.loop ?? _prevPlayLoop;
            }
            // Every mode other than Stop plays _bgmName.
            if (_bgmMode == ChangeBGMMode.Stop)
            {
                _audioManager.StopBGM(_transitionDurationMs);
            }
            else
            {
                _audioManager.PlayBGM(_bgmName, _playLoop, _transitionDurationMs);
            }

            return UniTask.FromResult(true);
        }

        protected override void UndoInternal()
        {
            // If nothing was playing at execute time, _prevBgmName is still null here and null is
            // what PlayBGM receives.
            _audioManager.PlayBGM(_prevBgmName, _prevPlayLoop, _transitionDurationMs);
        }
    }
}
