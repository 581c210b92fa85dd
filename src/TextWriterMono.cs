using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Architecture
{
	/// <summary>
	/// Types text into its text box over frames, a rich-text tag at a time as one step. A new call
	/// replaces one still typing, which then ends without its callbacks.
	/// </summary>
	public class TextWriterMono : MonoBehaviour
	{
		[SerializeField] private TextMeshProUGUI textTMP;
		[SerializeField] private float           charactersPerSecond = 40f;
		[SerializeField] private float           readingDelay        = 1f;
		private                  int             _typingCount;

		/// <summary>
		/// Calls finishedWriting once the whole text shows, then finishedWritingTimer after the
		/// reading delay. A cancelled token stops the typing.
		/// </summary>
		public async UniTask TypeAsync(string text, bool instant, Action finishedWriting, Action finishedWritingTimer, CancellationToken token)
		{
			var typing = ++this._typingCount;
			var shown = instant ? text.Length : 0;
			for (var elapsed = 0f; shown < text.Length; elapsed += Time.deltaTime)
			{
				while (shown < text.Length && shown < elapsed * this.charactersPerSecond)
					shown = text[shown] == '<' ? Math.Max(text.IndexOf('>', shown), shown) + 1 : shown + 1;
				this.textTMP.SetText(text.Substring(0, shown));
				await UniTask.Yield(PlayerLoopTiming.Update, token);
				if (typing != this._typingCount) return;
			}
			this.textTMP.SetText(text);
			finishedWriting?.Invoke();
			for (var elapsed = 0f; elapsed < this.readingDelay; elapsed += Time.deltaTime)
			{
				await UniTask.Yield(PlayerLoopTiming.Update, token);
				if (typing != this._typingCount) return;
			}
			finishedWritingTimer?.Invoke();
		}
	}
}
