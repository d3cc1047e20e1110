// DOTween replacement (DG.Tweening): tweens move values along an ease each frame, stepped by a hidden kept behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutExpo, InOutElastic }

    public enum RotateMode { Fast }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        /// <summary>
        /// With no SetEase a tween here runs Linear, while DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease;
        internal bool autoKill = true, unscaled, backwards, playing = true;
        internal Action<float> apply;
        internal TweenCallback onComplete, onUpdate;

        public void PlayBackwards() => backwards = playing = true;

        internal bool alive => target is null || target;

        // Returns false once the tween is killed.
        internal bool Step(float dt)
        {
            if (!alive)
                return false;
            if (!playing)
                return true;
            elapsed = Math.Clamp(elapsed + (backwards ? -dt : dt), 0, duration);
            apply(Evaluate(duration > 0 ? elapsed / duration : backwards ? 0 : 1));
            onUpdate?.Invoke();
            if (backwards ? elapsed > 0 : elapsed < duration)
                return true;
            playing = false;
            if (!backwards)
                onComplete?.Invoke();
            return !autoKill;
        }

        float Evaluate(float t)
        {
            const float c = 2 * MathF.PI / 4.5f;
            switch (ease)
            {
                case Ease.OutExpo:
                    return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1)
                        return t;
                    return t < .5f ? -MathF.Pow(2, 20 * t - 10) * MathF.Sin((20 * t - 11.125f) * c) / 2
                        : MathF.Pow(2, -20 * t + 10) * MathF.Sin((20 * t - 11.125f) * c) / 2 + 1;
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToList())
                    if (!t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                        tweens.Remove(t);
            }
        }

        public static int TotalPlayingTweens() => tweens.Count(t => t.playing && t.alive);

        // Shakes toward start + punch and back vibrato times, the swings past start scaled by elasticity, ending on start.
        public static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = getter();
            return Add(new Tweener { duration = duration, apply = t =>
            {
                float swing = MathF.Sin(t * vibrato * MathF.PI);
                setter(start + punch * (swing < 0 ? swing * elasticity : swing) * (1 - t));
            } });
        }

        internal static Tweener To(UnityEngine.Object target, Vector3 start, Vector3 end, float duration, Action<Vector3> set) =>
            Add(new Tweener { target = target, duration = duration, apply = t => set(start + (end - start) * t) });

        static Tweener Add(Tweener t)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
            }
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, t.position, endValue, duration, v => t.position = v);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, t.localPosition, endValue, duration, v => t.localPosition = v);
        /// <summary>
        /// The mode is ignored and the Euler angles are blended as plain numbers, so 350 to 10
        /// degrees turns back through 180, while DOTween's Fast mode takes the short 20-degree way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.To(t, t.localEulerAngles, endValue, duration, v => t.localEulerAngles = v);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, t.localScale, endValue, duration, v => t.localScale = v);
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) =>
            DOTween.To(t, t.anchoredPosition, endValue, duration, v => t.anchoredPosition = v);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            DOTween.To(g, new Vector3(g.alpha, 0), new Vector3(endValue, 0), duration, v => g.alpha = v.x);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }
}
