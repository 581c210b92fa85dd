/*
 * A background modifier that scales a picture from its scale at start to a set target over a set
 * duration. On stop it scales the picture back to that starting scale, over a quarter second when
 * animated or at once.
 */
using System.Threading;
using Background;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace PRIRETRO
{
    /// <summary>
    /// Scales the picture to the target over the duration, and holds it there.
    /// </summary>
    public class ScaleBGMod : IBGModifier
    {
        private const float RestDuration = 0.25f;
        private Vector3 _targetScale;
        private float   _duration;
        private Vector3 _rest;

        public string Id => "Scale";

        public void SetupData(Vector3 targetScale, float duration)
        {
            this._targetScale = targetScale;
            this._duration = duration;
        }

        public UniTask StartAsync(Transform picture, CancellationToken token)
        {
            // Stored so StopAsync can return to it. SetupData must run before this, or the target
            // is the zero vector with zero duration, which sets the scale to zero at once.
            this._rest = picture.localScale;
            return IBGModifier.LerpAsync(this._rest, this._targetScale, this._duration, e => picture.localScale = e, token);
        }

        public UniTask StopAsync(Transform picture, bool animated, CancellationToken token) =>
            IBGModifier.LerpAsync(picture.localScale, this._rest, animated ? RestDuration : 0f, e => picture.localScale = e, token);
    }
}
