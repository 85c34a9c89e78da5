// Stand-in for DOTween (DG.Tweening): tweens move their target from its current value to the end value on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        public object id;
        public TweenCallback onComplete;
        internal Object target;
        internal float duration, elapsed;
        internal bool unscaled, started;
        internal Action begin;
        internal Action<float> apply;
        internal static readonly List<Tween> running = new List<Tween>();

        static Tween()
        {
            Engine.Frame += Step;
        }

        internal static Tweener Run(Object target, float duration, Action begin, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            running.Add(t);
            return t;
        }

        static void Step()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!running.Contains(t)) continue;
                if (t.target == null) { running.Remove(t); continue; }
                try { t.Advance(); }
                catch (Exception e) { running.Remove(t); Engine.errors.Add(e); Debug.LogError(e); }
            }
        }

        void Advance()
        {
            if (!started) { begin(); started = true; }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed >= duration) End(true);
            else { float p = elapsed / duration; apply(p * (2f - p)); }
        }

        internal void End(bool complete)
        {
            if (!running.Remove(this) || !complete) return;
            if (!started) begin();
            apply(1f);
            onComplete?.Invoke();
        }

        internal void Restart()
        {
            elapsed = 0f;
            if (started) apply(0f);
        }
    }

    public class Tweener : Tween
    {
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public string id;
        public bool playing;

        /// <summary>
        /// Only raises the flag, so nothing moves; the real DOTweenAnimation plays its configured
        /// tween.
        /// </summary>
        public void DOPlay() => playing = true;
    }

    public static class DOTween
    {
        static void Each(object id, Action<Tween> tween, bool playing)
        {
            foreach (Tween t in Tween.running.ToArray())
                if (Equals(t.id, id)) tween?.Invoke(t);
            foreach (DOTweenAnimation a in Object.FindObjectsOfType<DOTweenAnimation>())
                if (Equals(a.id, id)) a.playing = playing;
        }

        public static void Play(object id) => Each(id, null, true);
        /// <summary>
        /// includeDelay is ignored here because these tweens have no delay; DOTween uses it to
        /// decide whether the restart replays the delay.
        /// </summary>
        public static void Restart(object id, bool includeDelay = true) => Each(id, t => t.Restart(), true);
        public static void Kill(object id, bool complete = false) => Each(id, t => t.End(complete), false);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.End(complete);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float Angle(float a, float b, float p) => a + (((b - a) % 360f + 540f) % 360f - 180f) * p;

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return Tween.Run(t, duration, () => from = t.localScale, p => t.localScale = Vector3.Lerp(from, end, p));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return Tween.Run(t, duration, () => from = t.localPosition, p => t.localPosition = Vector3.Lerp(from, end, p));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return Tween.Run(t, duration, () => from = t.localEulerAngles,
                p => t.localEulerAngles = new Vector3(Angle(from.x, end.x, p), Angle(from.y, end.y, p), Angle(from.z, end.z, p)));
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = default;
            // Picks a fresh random offset within the current strength on every frame and ignores
            // vibrato, randomness and snapping; DOTween shakes a vibrato-set number of times,
            // spreads directions by randomness and rounds positions when snapping is set.
            return Tween.Run(t, duration, () => from = t.localPosition, p =>
            {
                float s = p >= 1f ? 0f : fadeOut ? strength * (1f - p) : strength;
                t.localPosition = from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration, bool snapping = false)
        {
            Vector2 from = default;
            return Tween.Run(t, duration, () => from = t.anchoredPosition, p =>
            {
                Vector2 v = Vector2.Lerp(from, end, p);
                t.anchoredPosition = snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
            });
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            Color from = default;
            return Tween.Run(g, duration, () => from = g.color,
                p => g.color = Color.Lerp(from, end, p));
        }

        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            float from = 0f;
            return Tween.Run(i, duration, () => from = i.fillAmount, p => i.fillAmount = Mathf.Lerp(from, end, p));
        }

        public static Tweener DOIntensity(this Light l, float end, float duration)
        {
            float from = 0f;
            return Tween.Run(l, duration, () => from = l.intensity, p => l.intensity = Mathf.Lerp(from, end, p));
        }
    }
}
