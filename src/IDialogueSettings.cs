/*
 * Settings for the dialogue manager; VNLineDebugging turns on logging of fetched lines.
 */
namespace Dialogue
{
    public interface IDialogueSettings
    {
        bool VNLineDebugging { get; }
    }
}
