// Stand-in for DOTween (DG.Tweening): the shortcut tweens the game calls. Each goes from the value
// at the call to the target over the duration on Unity's scaled time, and ends exactly on the target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = target.color;
            To(duration, t => target.color = new Color(Mathf.Lerp(from.r, endValue.r, t), Mathf.Lerp(from.g, endValue.g, t),
                Mathf.Lerp(from.b, endValue.b, t), Mathf.Lerp(from.a, endValue.a, t)));
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            To(duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static void DOScale(this Transform target, float endValue, float duration)
        {
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static void DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            To(duration, t => target.localPosition = new Vector3(Mathf.Lerp(from, endValue, t), target.localPosition.y, target.localPosition.z));
        }

        /// <summary>Sets the share t of the way each frame until the duration has passed, then sets 1.</summary>
        static void To(float duration, Action<float> set)
        {
            float start = Time.time, end = start + duration;
            Engine.tickers.Add(() =>
            {
                set(Time.time >= end ? 1 : (Time.time - start) / duration);
                return Time.time >= end;
            });
        }
    }
}
