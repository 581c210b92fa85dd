/*
 * Two modes, Play and Stop, for a BGM change.
 */
namespace Dialogue
{
    public enum ChangeBGMMode
    {
        Play,
        Stop
    }
}
