// Stand-in for DOTween's Tween, Tweener, PathType and PathMode (DG.Tweening).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Sidescroller2D
    }

    public abstract class Tween
    {
        internal readonly Component target;
        // Seconds, or units per second when speed based.
        internal readonly float duration;
        // How far the tween goes (path length, alpha change), for speed based tweens.
        internal readonly float distance;
        // Sets the target at a fraction (0..1) of the way.
        internal readonly Action<float> apply;
        internal bool isSpeedBased;
        internal bool autoKill = true;
        internal bool isComplete;
        internal bool isActive = true;
        private float elapsed;

        internal Tween(Component target, float duration, float distance, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.distance = distance;
            this.apply = apply;
        }

        internal void Advance(float deltaTime)
        {
            if (!isActive)
            {
                return;
            }
            if (target == null || target.gameObject == null)
            {
                Kill(false);
                return;
            }
            if (isComplete)
            {
                return;
            }
            elapsed += deltaTime;
            float total = isSpeedBased ? distance / duration : duration;
            // The margin absorbs the rounding of summed frame times (five 0.02 s frames make 0.1 s).
            float fraction = total > 0f && elapsed < total - 1e-5f ? elapsed / total : 1f;
            apply(fraction);
            if (fraction >= 1f)
            {
                isComplete = true;
                if (autoKill)
                {
                    Kill(false);
                }
            }
        }

        internal void Kill(bool complete)
        {
            if (complete && !isComplete && target != null)
            {
                apply(1f);
                isComplete = true;
            }
            isActive = false;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Component target, float duration, float distance, Action<float> apply)
            : base(target, duration, distance, apply)
        {
        }
    }

    // What WaitForKill and WaitForCompletion hand to a coroutine.
    internal class TweenWait : CustomYieldInstruction
    {
        private readonly Func<bool> waiting;

        public TweenWait(Func<bool> waiting)
        {
            this.waiting = waiting;
        }

        public override bool keepWaiting
        {
            get { return waiting(); }
        }
    }
}
