using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Background
{
    /// <summary>
    /// Something that moves or scales a background place's picture over frames.
    /// </summary>
    public interface IBGModifier
    {
        /// <summary>
        /// The kind, one modifier of a kind runs on a place.
        /// </summary>
        string Id { get; }

        UniTask StartAsync(Transform picture, CancellationToken token);

        /// <summary>
        /// Puts the picture back at rest, over frames when animated, else at once.
        /// </summary>
        UniTask StopAsync(Transform picture, bool animated, CancellationToken token);

        /// <summary>
        /// Moves a value from one vector to another over the duration, a step each frame.
        /// </summary>
        static async UniTask LerpAsync(Vector3 from, Vector3 to, float duration, Action<Vector3> set, CancellationToken token)
        {
            for (var elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                set(Vector3.Lerp(from, to, elapsed / duration));
                await UniTask.Yield(PlayerLoopTiming.Update, token);
            }
            set(to);
        }
    }
}
