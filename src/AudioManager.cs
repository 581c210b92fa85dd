using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Architecture
{
	/// <summary>
	/// Plays music and sound effects from its clips, found by name. Music cross-fades over frames;
	/// each sound plays on a source of its own.
	/// </summary>
	public class AudioManager : MonoBehaviour, IAudioManager
	{
		[SerializeField] private List<AudioClip> clips = new List<AudioClip>();
		private readonly List<AudioSource>       _sfxSources = new List<AudioSource>();

		public AudioTrack CurrentBGM { get; private set; }

		public void PlayBGM(string bgmName, bool loop, int transitionDurationMs)
		{
			var source = this.StartSource(bgmName, loop);
			if (source == null) return;
			this.StopBGM(transitionDurationMs);
			source.volume = 0f;
			this.FadeAsync(source, 1f, transitionDurationMs).Forget();
			this.CurrentBGM = new AudioTrack(source);
		}

		public void StopBGM(int transitionDurationMs)
		{
			var source = this.CurrentBGM?.GetAudioSource();
			this.CurrentBGM = null;
			if (source != null) this.FadeAsync(source, 0f, transitionDurationMs).Forget();
		}

		public UniTask PlaySFXAsync(string sfxName) => this.PlaySFXAsync(sfxName, false);

		public UniTask PlaySFXAsync(string sfxName, bool loop)
		{
			var source = this.StartSource(sfxName, loop);
			if (source != null) this._sfxSources.Add(source);
			return UniTask.CompletedTask;
		}

		public async UniTask StopSFXAsync(string sfxName, int durationMs)
		{
			var sources = this._sfxSources.Where(e => e.clip.name == sfxName).ToList();
			this._sfxSources.RemoveAll(sources.Contains);
			var fades = sources.Select(e => this.FadeAsync(e, 0f, durationMs)).ToList();
			foreach (var fade in fades) await fade;
		}

		/// <summary>
		/// Sounds still playing, by clip name.
		/// </summary>
		public IEnumerable<string> GetPlayingSFX() => this._sfxSources.Where(e => e.isPlaying).Select(e => e.clip.name);

		private AudioSource StartSource(string clipName, bool loop)
		{
			var clip = this.clips.Find(e => e.name == clipName);
			if (clip == null)
			{
				Debug.LogWarning("No audio clip named " + clipName);
				return null;
			}
			var source = this.gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = loop;
			source.Play();
			return source;
		}

		/// <summary>
		/// Moves the volume to the target over the duration; a source faded to silence stops and
		/// is removed.
		/// </summary>
		private async UniTask FadeAsync(AudioSource source, float volume, int durationMs)
		{
			var from = source.volume;
			for (var elapsed = 0f; elapsed < durationMs / 1000f; elapsed += Time.deltaTime)
			{
				source.volume = from + (volume - from) * elapsed * 1000f / durationMs;
				await UniTask.Yield(PlayerLoopTiming.Update, this.GetCancellationTokenOnDestroy());
			}
			source.volume = volume;
			if (volume > 0f) return;
			source.Stop();
			Destroy(source);
		}
	}
}
