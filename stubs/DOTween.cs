// Stand-in for DOTween: each tween sets its end value at once.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tweener
    {
        public Tweener SetEase(Ease ease) { return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            target.anchoredPosition = endValue;
            return new Tweener();
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            target.eulerAngles = endValue;
            return new Tweener();
        }

        /// <summary>
        /// Returns a tween but never moves the camera, whereas DOTween shakes its position over the
        /// duration.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness)
        {
            return new Tweener();
        }
    }
}
