using System;
using System.Threading;
using Background;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace PRIRETRO
{
    /// <summary>
    /// Moves the picture out to the target offset and back, bounceTimes times over the duration.
    /// </summary>
    public class BounceBGMod : IBGModifier
    {
        private const float RestDuration = 0.25f;
        private int     _bounceTimes;
        private Vector3 _target;
        private float   _duration;
        private Vector3 _rest;

        public string Id => "Bounce";

        public void SetupData(int bounceTimes, Vector3 target, float duration)
        {
            this._bounceTimes = bounceTimes;
            this._target = target;
            this._duration = duration;
        }

        public async UniTask StartAsync(Transform picture, CancellationToken token)
        {
            this._rest = picture.localPosition;
            for (var elapsed = 0f; elapsed < this._duration; elapsed += Time.deltaTime)
            {
                var bounce = elapsed / this._duration * this._bounceTimes % 1f;
                picture.localPosition = this._rest + this._target * (1f - Math.Abs(1f - 2f * bounce));
                await UniTask.Yield(PlayerLoopTiming.Update, token);
            }
            picture.localPosition = this._rest;
        }

        public UniTask StopAsync(Transform picture, bool animated, CancellationToken token) =>
            IBGModifier.LerpAsync(picture.localPosition, this._rest, animated ? RestDuration : 0f, e => picture.localPosition = e, token);
    }
}
