using Cysharp.Threading.Tasks;

namespace Architecture
{
    public interface IAudioManager
    {
        /// <summary>
        /// The music playing or fading in; null before any.
        /// </summary>
        AudioTrack CurrentBGM { get; }

        void PlayBGM(string bgmName, bool loop, int transitionDurationMs);
        void StopBGM(int transitionDurationMs);
        UniTask PlaySFXAsync(string sfxName);
        UniTask PlaySFXAsync(string sfxName, bool loop);
        UniTask StopSFXAsync(string sfxName, int durationMs);
    }
}
