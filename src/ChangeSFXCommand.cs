/*
 * Plays or stops a sound effect through the audio manager as a command and finishes when the audio
 * call's task completes. The two Supply overloads differ only in whether a loop flag is passed on
 * to playback. Undo does nothing.
 */
using Architecture;
using Commands;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Starts or stops a sound effect. Any type other than Play stops the effect.
    /// </summary>
    public class ChangeSFXCommand : Command
    {
        [Inject] private IAudioManager _audioManager;
        
        private string        _sfxName;
        private ChangeSFXType _type;
        
        /// <summary>
        /// Chooses the playback overload. Only the three-argument Supply sets it, and nothing
        /// resets it, so once true it stays true for this instance.
        /// </summary>
        private bool          suppliedLoop;
        private bool          loop;

        public Command Supply(string sfxName, ChangeSFXType action)
        {
            this._sfxName    = sfxName;
            this._type       = action;
            return this;
        }
        
        public Command Supply(string sfxName, ChangeSFXType action, bool loop)
        {
            this._sfxName    = sfxName;
            this._type       = action;
            this.suppliedLoop = true;
            this.loop = loop;
            return this;
        }
        protected override async UniTask<bool> ExecuteInternal()
        {
            switch (_type)
            {
                case ChangeSFXType.Play:
                {
                    // Without a supplied flag the one-argument PlaySFXAsync is used, so looping is
                    // left to that overload.
                    if (!suppliedLoop)
                    {
                        await _audioManager.PlaySFXAsync(_sfxName);
                    }
                    else
                    {
                        await _audioManager.PlaySFXAsync(_sfxName, loop);
                    }
                    
                    break;
                }
                default:
                {
                    // Every non-Play type reaches this branch and stops the named effect, passing
                    // 0 as the second argument.
                    await _audioManager.StopSFXAsync(_sfxName, 0);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// The change isn't reversed on undo.
        /// </summary>
        protected override void UndoInternal()
        {}
    }
}
