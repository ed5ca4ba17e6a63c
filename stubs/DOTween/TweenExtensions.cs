// Stand-in for DOTween's tween setting and control extensions (DG.Tweening); a null tween is ignored.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null)
            {
                t.isSpeedBased = isSpeedBased;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        // Tweens play from the start and nothing pauses them, so there is nothing left to start.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.Kill(complete);
            }
        }

        public static YieldInstruction WaitForKill(this Tween t)
        {
            if (t == null)
            {
                return null;
            }
            return new TweenWait(() => t.isActive);
        }

        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            if (t == null)
            {
                return null;
            }
            return new TweenWait(() => t.isActive && !t.isComplete);
        }
    }
}
