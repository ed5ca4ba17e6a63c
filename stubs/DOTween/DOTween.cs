// Stand-in for DOTween's DG.Tweening.DOTween: keeps the live tweens and advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        /// <summary>
        /// In this stub Init takes no arguments and returns nothing, while DOTween's Init takes
        /// optional settings and returns an IDOTweenInit for chaining.
        /// </summary>
        public static void Init()
        {
            EnsureRunner();
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            tweens.Capacity = Math.Max(tweens.Count, tweenersCapacity + sequencesCapacity);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Advance(deltaTime);
            }
            tweens.RemoveAll(tween => !tween.isActive);
        }

        private static void EnsureRunner()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
        }
    }

    // The hidden object whose Update drives every tween.
    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
