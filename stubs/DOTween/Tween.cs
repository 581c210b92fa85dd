// Stand-in for DOTween (DG.Tweening): a local-move tween stepped by the engine frame step.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        private readonly Transform _target;
        private readonly Vector3 _end;
        private readonly float _duration;
        private readonly bool _snapping;
        private Vector3 _start;
        private float _elapsed;
        private bool _started;
        internal float delay;
        internal GameObject link;
        internal bool killed;

        internal Tween(Transform target, Vector3 end, float duration, bool snapping)
        {
            this._target = target;
            this._end = end;
            this._duration = duration;
            this._snapping = snapping;
            EngineLoop.OnNextFrame(this.Update);
        }

        private void Update()
        {
            if (this.killed || (this.link is not null && this.link == null)) return;
            this._elapsed += Time.deltaTime;
            if (this._elapsed < this.delay)
            {
                EngineLoop.OnNextFrame(this.Update);
                return;
            }
            if (!this._started) this._start = this._target.localPosition;
            this._started = true;
            var done = this._duration <= 0f ? 1f : Math.Min(1f, (this._elapsed - this.delay) / this._duration);
            // This stub moves at an even pace, unlike DOTween, whose default ease is OutQuad.
            var position = Vector3.Lerp(this._start, this._end, done);
            this._target.localPosition = this._snapping ? new Vector3(MathF.Round(position.x), MathF.Round(position.y), MathF.Round(position.z)) : position;
            if (done < 1f) EngineLoop.OnNextFrame(this.Update);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween tween)
        {
            if (tween != null) tween.killed = true;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        /// <summary>
        /// The tween dies with the object.
        /// </summary>
        public static T SetLink<T>(this T tween, GameObject gameObject) where T : Tween
        {
            tween.link = gameObject;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping) =>
            new Tween(target, endValue, duration, snapping);
    }
}
