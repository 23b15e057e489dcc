// Small working replacement for DOTween, which no registry serves: only the shortcuts that src/
// calls. Each tween moves its value evenly from where it stands to the end value over the
// duration, frame by frame on game time, on a runner kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this AudioSource target, float endValue, float duration)
        {
            var from = target.volume;
            TweenRunner.Add(duration, t => target.volume = from + (endValue - from) * t);
        }

        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var from = target.alpha;
            TweenRunner.Add(duration, t => target.alpha = from + (endValue - from) * t);
        }

        public static void DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            var from = target.anchoredPosition;
            TweenRunner.Add(duration, t => target.anchoredPosition = Vector2.Lerp(from, endValue, t));
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private readonly List<Func<bool>> tweens = new List<Func<bool>>();

        /// <summary>
        /// Applies the share of the duration that has passed; the first step comes in the next
        /// frame.
        /// </summary>
        internal static void Add(float duration, Action<float> apply)
        {
            if (runner == null)
            {
                var gameObject = new GameObject("[DOTween]");
                DontDestroyOnLoad(gameObject);
                runner = gameObject.AddComponent<TweenRunner>();
            }
            var elapsed = 0f;
            runner.tweens.Add(() =>
            {
                elapsed += Time.deltaTime;
                apply(Math.Min(1, elapsed / duration));
                return elapsed < duration;
            });
        }

        private void Update() => tweens.RemoveAll(step => !step());
    }
}
