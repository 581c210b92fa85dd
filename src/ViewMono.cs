using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Architecture
{
	/// <summary>
	/// Shows and hides its object: an open view's object is active, a closed one's inactive.
	/// StateChanged gives the previous state (null before the first change) and the new one.
	/// </summary>
	public class ViewMono : MonoBehaviour
	{
		public ViewState? State { get; private set; }
		public event Action<ViewState?, ViewState> StateChanged;

		public UniTask OpenAsync() => this.OpenInstantly();

		public UniTask CloseAsync() => this.CloseInstantly();

		public UniTask OpenInstantly()
		{
			this.SetState(ViewState.Opening);
			this.gameObject.SetActive(true);
			this.SetState(ViewState.Opened);
			return UniTask.CompletedTask;
		}

		public UniTask CloseInstantly()
		{
			this.SetState(ViewState.Closing);
			this.gameObject.SetActive(false);
			this.SetState(ViewState.Closed);
			return UniTask.CompletedTask;
		}

		private void SetState(ViewState state)
		{
			var previous = this.State;
			this.State = state;
			this.StateChanged?.Invoke(previous, state);
		}
	}
}
