/*
 * A settings asset, made from the Create menu, holding the VNLineDebugging flag behind
 * IDialogueSettings.
 */
using System;
using UnityEngine;

namespace Dialogue
{
    [Serializable]
    [CreateAssetMenu(menuName = "SO/Settings/DialogueSettings", fileName = "DialogueSettings")]
    public class DialogueSettings : ScriptableObject, IDialogueSettings
    {
        [field: SerializeField] public bool VNLineDebugging { get; set; }
    }
}
