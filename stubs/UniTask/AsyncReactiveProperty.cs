// Stand-in for UniTask (Cysharp.Threading.Tasks): single-threaded tasks that resume inside the engine frame step.
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public class AsyncReactiveProperty<T>
    {
        public AsyncReactiveProperty(T value) => this.Value = value;

        public T Value { get; set; }

        public static implicit operator T(AsyncReactiveProperty<T> property) => property.Value;
    }

    public static class UniTaskCancellationExtensions
    {
        /// <summary>
        /// Cancelled when the script's object is destroyed.
        /// </summary>
        public static CancellationToken GetCancellationTokenOnDestroy(this MonoBehaviour behaviour)
        {
            behaviour.destroyCancellation ??= new CancellationTokenSource();
            if (behaviour == null) behaviour.destroyCancellation.Cancel();
            return behaviour.destroyCancellation.Token;
        }
    }
}
