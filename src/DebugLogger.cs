using UnityEngine;

namespace Architecture
{
    /// <summary>
    /// Logger that writes to the engine's debug log.
    /// </summary>
    public class DebugLogger : ILogger
    {
        public void Log(string message) => Debug.Log(message);
    }
}
