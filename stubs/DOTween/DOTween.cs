// Stand-in for DOTween: linear tweens advanced once a frame with scaled time by a hidden updater
// object, as DOTween's own updater does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal bool paused;
        internal Action<float, float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static GameObject updater;

        internal static Tweener Add(object target, float duration, Action<float, float> apply)
        {
            if (!updater)
            {
                tweens.Clear();
                updater = new GameObject("[DOTween]");
                updater.AddComponent<TweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.paused || !tweens.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && !o)
                {
                    tweens.Remove(t);
                    continue;
                }
                float from = t.elapsed;
                t.elapsed = Math.Min(t.duration, t.elapsed + dt);
                t.apply(t.duration <= 0 ? 0 : from / t.duration, t.duration <= 0 ? 1 : t.elapsed / t.duration);
                if (t.elapsed >= t.duration)
                {
                    tweens.Remove(t);
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }

        public static void KillAll() { tweens.Clear(); }
        public static void PauseAll() { tweens.ForEach(t => t.paused = true); }
        public static void PlayAll() { tweens.ForEach(t => t.paused = false); }
    }

    internal class TweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(object target, float from, float to, float duration, Action<float> set)
        {
            return DOTween.Add(target, duration, (a, b) => set(from + (to - from) * b));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return To(t, t.position.x, endValue, duration, v => t.position = new Vector3(v, t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, t.position.y, endValue, duration, v => t.position = new Vector3(t.position.x, v, t.position.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, t.localPosition.y, endValue, duration, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z));
        }

        /// <summary>Adds its share each frame, so other movers (physics) can move the same object.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration)
        {
            return DOTween.Add(t, duration, (a, b) => t.localPosition = t.localPosition + byValue * (b - a));
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return To(g, g.color.a, endValue, duration, v => g.color = new Color(g.color.r, g.color.g, g.color.b, v));
        }

        /// <summary>Kills the tweens whose target is this component.</summary>
        public static int DOKill(this Component c, bool complete = false)
        {
            return DOTween.tweens.RemoveAll(t => t.target == (object)c);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    /// <summary>Do nothing on a null tween, as the game's callers expect.</summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// complete is ignored, unlike DOTween, where true sends the tween to its end and fires
        /// OnComplete before killing.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) DOTween.tweens.Remove(t);
        }

        public static void Pause(this Tween t)
        {
            if (t != null) t.paused = true;
        }
    }
}
