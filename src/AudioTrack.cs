using UnityEngine;

namespace Architecture
{
    /// <summary>
    /// A music track and the source that plays it.
    /// </summary>
    public class AudioTrack
    {
        private readonly AudioSource _audioSource;

        public AudioTrack(AudioSource audioSource) => this._audioSource = audioSource;

        public AudioSource GetAudioSource() => this._audioSource;
    }
}
