using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Architecture;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace Background
{
	/// <summary>
	/// A place that shows one background picture and runs modifiers on it, one of each kind. It
	/// registers by name when it wakes and leaves when destroyed.
	/// </summary>
	public class BackgroundPlace : MonoBehaviour
	{
		[SerializeField] private string    placeName;
		[SerializeField] private Transform picture;
		[Inject]         private BackgroundManager _backgroundManager;
		private readonly List<(IBGModifier Modifier, CancellationTokenSource Stop)> _modifiers = new List<(IBGModifier, CancellationTokenSource)>();

		public Sprite Background { get; private set; }
		public bool   Loop       { get; private set; }
		public IEnumerable<IBGModifier> Modifiers => this._modifiers.Select(e => e.Modifier);

		public string GetPlaceName() => this.placeName;

		private void Awake() => this._backgroundManager.AddActiveBackgroundPlace(this);

		private void OnDestroy() => this._backgroundManager.RemoveActiveBackgroundPlace(this);

		/// <summary>
		/// After the delay, "BLINK" swaps the picture at once; any other transition covers the
		/// place for its duration, then swaps.
		/// </summary>
		public async UniTask ChangeBackgroundAsync(Sprite background, bool loop, float delay, string transitionId, float duration)
		{
			var wait = delay + (transitionId.EqualsEx("BLINK") ? 0f : duration);
			for (var elapsed = 0f; elapsed < wait; elapsed += Time.deltaTime)
				await UniTask.Yield(PlayerLoopTiming.Update, this.GetCancellationTokenOnDestroy());
			this.Background = background;
			this.Loop = loop;
		}

		public async UniTask AddReplaceAndStartBackgroundModifierAsync(IBGModifier modifier)
		{
			await this.StopCompleteRemoveBackgroundModifierAsync(modifier.Id, false);
			var stop = CancellationTokenSource.CreateLinkedTokenSource(this.GetCancellationTokenOnDestroy());
			this._modifiers.Add((modifier, stop));
			await modifier.StartAsync(this.picture, stop.Token);
		}

		/// <summary>
		/// Stops the modifier of that kind, puts the picture back at rest and removes it.
		/// </summary>
		public async UniTask StopCompleteRemoveBackgroundModifierAsync(string id, bool animated)
		{
			var running = this._modifiers.Find(e => e.Modifier.Id.EqualsEx(id));
			if (running.Modifier == null) return;
			this._modifiers.Remove(running);
			running.Stop.Cancel();
			await running.Modifier.StopAsync(this.picture, animated, this.GetCancellationTokenOnDestroy());
		}
	}
}
