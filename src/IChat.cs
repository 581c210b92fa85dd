/*
 * Contract for a place that shows sentences and speaker names. PushSentenceAsync takes optional
 * callbacks, one for when writing finishes and one for the writing timer.
 */
using System;
using Cysharp.Threading.Tasks;

using CharacterManagement;

namespace Dialogue
{
    public interface IChat
    {
        UniTask PushSentenceAsync(DialogueSentence dialogueSentence, Action finishedWriting = null, Action finishedWritingTimer = null);
        DialogueSentence GetOriginalSentence();
        void HideSentence();
        void PushSpeaker(ICharacter character);
        void HideSpeaker();
        ICharacter GetSpeaker();
        string GetActiveChatPlaceName();
    }
}
