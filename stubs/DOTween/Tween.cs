// Stand-in for DOTween, written from the calls the game's scripts make (not the real library).
// Core: tween types, easing, chain settings and the manager driven by the engine's frame hooks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InBack,
        OutBack,
        OutQuad, // used when SetEase is not called
    }

    public enum RotateMode { Fast }

    public enum ScrambleMode { None }

    // A running animation of one value of a target. Starts when created, advances with game time.
    public abstract class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;          // -1 = forever
        internal TweenCallback onComplete, onKill;
        internal bool alive = true;
        float elapsed;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenManager.Add(this);
        }

        // Sets the animated value for eased progress p (1 means exactly the end value).
        internal abstract void Apply(float p);

        // Stops the tween and runs OnKill. With complete, it first jumps to the end and runs OnComplete.
        public void Kill(bool complete = false)
        {
            if (!alive) return;
            if (complete) { Finish(); return; }
            alive = false;
            TweenManager.Remove(this);
            onKill?.Invoke();
        }

        internal void Step(float dt)
        {
            if (target == null) { alive = false; TweenManager.Remove(this); return; }
            elapsed += dt;
            if (loops >= 0 && elapsed >= duration * loops - 1e-5f) { Finish(); return; } // tolerance: summed frame times
            if (loops < 0 && duration > 0) elapsed %= duration;
            float t = duration > 0 ? (elapsed % duration) / duration : 1f;
            Apply(Evaluate(ease, t));
        }

        void Finish()
        {
            alive = false;
            TweenManager.Remove(this);
            Apply(1f);
            onComplete?.Invoke();
            onKill?.Invoke();
        }

        static float Evaluate(Ease ease, float t)
        {
            if (t >= 1f) return 1f;
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case Ease.OutQuad: return t * (2f - t);
                default: return t;
            }
        }
    }

    // What the shortcuts return: a tween that sets its value through a delegate.
    public sealed class Tweener : Tween
    {
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration)
        {
            this.apply = apply;
        }

        internal override void Apply(float p) => apply(p);
    }

    // Chainable settings; each returns the tween it was given.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever; each loop restarts from the start value.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    // Keeps the running tweens; hooked into the engine's frame loop on the first tween.
    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();
        static readonly Action update = Update;

        internal static void Add(Tween t)
        {
            if (!Engine.frameHooks.Contains(update)) Engine.frameHooks.Add(update);
            active.Add(t);
        }

        internal static void Remove(Tween t) => active.Remove(t);

        // Kills every live tween on target (a copy: OnKill callbacks may start new ones).
        internal static int KillTarget(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                if (t.alive && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            }
            return n;
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if (t.alive) t.Step(dt);
            }
        }
    }
}
