/*
 * Receives text messages to log; each implementer decides where they go.
 */
namespace Architecture
{
    public interface ILogger
    {
        void Log(string message);
    }
}
