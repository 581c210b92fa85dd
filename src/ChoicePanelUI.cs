using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Dialogue
{
	/// <summary>
	/// Shows a button per current choice when the story offers choices; picking one makes the
	/// choice, clears the buttons and goes on.
	/// </summary>
	public class ChoicePanelUI : MonoBehaviour
	{
		[SerializeField] private ChoiceButtonUI choiceButtonPrefab;
		[SerializeField] private Transform      content;
		[Inject]         private IDialogueManager _dialogueManager;
		[Inject]         private InkManager       _inkManager;
		private readonly List<ChoiceButtonUI>   _buttons = new List<ChoiceButtonUI>();

		public IReadOnlyList<ChoiceButtonUI> Buttons => this._buttons;

		private void OnEnable() => this._dialogueManager.ChoicePresent += this.ShowChoices;

		private void OnDisable() => this._dialogueManager.ChoicePresent -= this.ShowChoices;

		private void ShowChoices()
		{
			this.ClearButtons();
			foreach (var choice in this._inkManager.GetCurrentChoices())
			{
				var button = Instantiate(this.choiceButtonPrefab.gameObject, this.content).GetComponent<ChoiceButtonUI>();
				button.keyTMP.SetText(choice.text);
				button.AnimateEntry();
				var index = choice.index;
				button.SetChoiceAction(() =>
				{
					this._inkManager.MakeAChoice(index);
					this.ClearButtons();
					this._dialogueManager.ContinueOnNewFrame();
				});
				this._buttons.Add(button);
			}
		}

		private void ClearButtons()
		{
			this._buttons.ForEach(e => Destroy(e.gameObject));
			this._buttons.Clear();
		}
	}
}
