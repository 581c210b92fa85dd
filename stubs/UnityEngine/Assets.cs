// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    /// <summary>
    /// A picture; only its name is kept.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays its clip from Play until Stop, or until the clip's length has passed when not looped.
    /// </summary>
    public class AudioSource : Component
    {
        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => this._playing && (this.loop || this.clip == null || Time.time - this._startTime < this.clip.length);

        public void Play()
        {
            this._playing = true;
            this._startTime = Time.time;
        }

        public void Stop() => this._playing = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
