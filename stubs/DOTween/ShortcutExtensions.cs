// Stand-in for DOTween's shortcut extensions on Unity components (DG.Tweening): DOPath and DOFade.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves along straight segments from the current position through the waypoints; pathType,
        // pathMode, resolution and gizmoColor only shape curves and gizmos, which are not drawn here.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
        {
            Vector3[] points = new Vector3[path.Length + 1];
            points[0] = target.position;
            path.CopyTo(points, 1);
            float length = 0f;
            for (int i = 1; i < points.Length; i++)
            {
                length += Distance(points[i - 1], points[i]);
            }
            return DOTween.Add(new Tweener(target, duration, length, fraction =>
            {
                float left = fraction * length;
                for (int i = 1; i < points.Length; i++)
                {
                    float segment = Distance(points[i - 1], points[i]);
                    if (left <= segment || i == points.Length - 1)
                    {
                        target.position = Vector3.MoveTowards(points[i - 1], points[i], left);
                        return;
                    }
                    left -= segment;
                }
            }));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            return DOTween.Add(new Tweener(target, duration, Math.Abs(endValue - start), fraction =>
            {
                target.alpha = start + (endValue - start) * fraction;
            }));
        }

        private static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }
}
