using System;
using System.IO;
using System.Linq;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dialogue.Tests
{
    /// <summary>
    /// One scene a test, built by the example's own scene code, with the log captured.
    /// </summary>
    public abstract class SceneFixture : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        protected Scene Scene;

        protected SceneFixture() => Console.SetError(this.Log);

        /// <summary>
        /// Starts a story whose start knot holds the lines, and clicks once unless told not to.
        /// </summary>
        protected Scene Play(string lines, bool scrolled = false, Action<Scene> setUp = null, bool click = true)
        {
            this.Scene = new Scene("VAR lastVisitedKnot = \"\"\n=== intro ===\n~ lastVisitedKnot = \"intro\"\n" + lines, scrolled);
            setUp?.Invoke(this.Scene);
            this.Scene.Start();
            if (click) this.Scene.Command("");
            return this.Scene;
        }

        /// <summary>
        /// What the screen shows after the label, e.g. "Name".
        /// </summary>
        protected string Shown(string label) =>
            this.Scene.Screen().Split(Environment.NewLine).First(e => e.StartsWith(label + ":")).Substring(label.Length + 1).Trim();

        public void Dispose() => this.Scene?.Dispose();
    }
}
