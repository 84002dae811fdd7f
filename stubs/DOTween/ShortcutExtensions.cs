// Stand-in for DOTween, written from the calls the game's scripts make (not the real library).
// Shortcuts: each reads the target's current value now and tweens it to the end value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return Make(target, duration, p => target.position = Lerp(start, endValue, p));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return Make(target, duration, p => { Vector3 v = target.position; v.x = Lerp(start, endValue, p); target.position = v; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            return Make(target, duration, p => { Vector3 v = target.position; v.y = Lerp(start, endValue, p); target.position = v; });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return Make(target, duration, p => target.localPosition = Lerp(start, endValue, p));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return Make(target, duration, p => target.localScale = Lerp(start, endValue, p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns about z only: the z angle goes from the current one to endValue.z as a plain number.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            float start = target.eulerAngles.z;
            return Make(target, duration, p => target.rotation = Quaternion.Euler(0f, 0f, Lerp(start, endValue.z, p)));
        }

        // ---- Graphic (Image, Text) and SpriteRenderer colours ----

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            ToColor(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            ToColor(target, () => target.color, c => target.color = c, endValue, duration);

        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float start = get().a;
            return Make(target, duration, p => { Color c = get(); c.a = Lerp(start, endValue, p); set(c); });
        }

        static Tweener ToColor(UnityEngine.Object target, Func<Color> get, Action<Color> set, Color endValue, float duration)
        {
            Color start = get();
            return Make(target, duration, p => set(Lerp(start, endValue, p)));
        }

        // ---- Text ----

        // Types endValue out over the text shown when it starts: the first characters are the new text's,
        // more of them as the eased progress grows, and the rest of the old text follows.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            string start = target.text;
            return Make(target, duration, p =>
            {
                int n = (int)Math.Clamp(endValue.Length * p, 0f, endValue.Length);
                target.text = p >= 1f || start.Length <= n ? endValue.Substring(0, n) : endValue.Substring(0, n) + start.Substring(n);
            });
        }

        // ---- Killing ----

        // Kills every tween whose target is this component (OnKill only unless complete). Returns the count.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillTarget(target, complete);
        }

        // ---- helpers: progress 1 gives the end value exactly ----

        static Tweener Make(UnityEngine.Object target, float duration, Action<float> apply)
        {
            return new Tweener(target, duration, apply);
        }

        static float Lerp(float a, float b, float p) => p == 1f ? b : a + (b - a) * p;

        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => p == 1f ? b : Vector3.LerpUnclamped(a, b, p);

        static Color Lerp(Color a, Color b, float p) => p == 1f ? b : Color.LerpUnclamped(a, b, p);
    }
}
