/*
 * Two kinds, Play and Stop, for an SFX change.
 */
namespace Dialogue
{
    public enum ChangeSFXType
    {
        Play,
        Stop
    }
}
