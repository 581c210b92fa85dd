// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's frame step: advances Time, runs Update on live scripts, resumes what waits for
    /// the next frame (UniTask yields, tweens), then carries out the frame's Destroy calls.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static List<Action> _nextFrame = new List<Action>();

        /// <summary>
        /// True while something waits for a coming frame.
        /// </summary>
        public static bool IsBusy => _nextFrame.Count > 0 || destroyQueue.Count > 0;

        public static void Step()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (var behaviour in MonoBehaviour.Live.ToArray().Where(e => e.IsLive)) behaviour.Call("Update");
            var waiting = _nextFrame;
            _nextFrame = new List<Action>();
            waiting.ForEach(resume => resume());
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Object.DestroyNow(obj);
            }
        }

        internal static void OnNextFrame(Action resume) => _nextFrame.Add(resume);
    }

    public static class Time
    {
        public static float deltaTime => 1f / 30f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message, Object context = null) => Write("Error: ", message);
        public static void LogException(System.Exception exception) => Write("Exception: ", exception);
        private static void Write(string level, object message) => Console.Error.WriteLine(level + message);
    }
}
