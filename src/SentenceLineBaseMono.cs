/*
 * Base for a single sentence line: it stores the sentence and types its modified text through the
 * writer, cancelled if the object is destroyed.
 */
using Architecture;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Dialogue
{
	public class SentenceLineBaseMono : MonoBehaviour
	{
		[SerializeField] protected TextWriterMono    textWriterMono;
		[SerializeField] protected TextMeshProUGUI   sentenceTMP;
		protected                  DialogueSentence  Sentence;

		/// <summary>
		/// Virtual: ChatScrolledSentenceLineMono overrides it to decorate first and to type
		/// ToString instead of GetModifiedText.
		/// </summary>
		public virtual async UniTask TypeDialogueAsync(DialogueSentence dialogueLineSentence)
		{
			Sentence = dialogueLineSentence;
			await this.textWriterMono.TypeAsync(dialogueLineSentence.GetModifiedText(), false, null, null, this.GetCancellationTokenOnDestroy());
		}
	}
}
