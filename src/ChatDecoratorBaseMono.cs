/*
 * Base types for decorators. Chat decorators adjust the chat view for a sentence or a speaker.
 * Sentence decorators store a sentence, may replace it with a decorated one, and the chat UIs read
 * the result back through Sentence.
 */
using CharacterManagement;
using UnityEngine;

namespace Dialogue
{
    public abstract class ChatDecoratorBaseMono : MonoBehaviour
    {
        public abstract void Decorate(DialogueSentence sentence);
        public abstract void Decorate(ICharacter speaker);
    }

    public abstract class SentenceDecoratorBaseMono : MonoBehaviour
    {
        public DialogueSentence Sentence { get; protected set; }

        /// <summary>
        /// The base version only stores the sentence, so Sentence returns exactly what was passed
        /// in.
        /// </summary>
        public virtual void SetSentenceAndDecorate(DialogueSentence sentence)
        {
            Sentence = sentence;
        }

        public abstract void DecorateByCharacter(ICharacter character);
    }

}
