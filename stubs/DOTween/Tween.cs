// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases and the settings the game chains on
// them. A tween moves its value over the frames of the engine stand-in's frame loop and then
// calls its completion; a tween whose target was destroyed stops without completing, and so does a
// sequence holding it. A tween eases OutQuad unless told otherwise, a sequence Linear, as in DOTween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic
    }

    public abstract class Tween
    {
        internal object m_target;
        internal float m_duration;
        internal float m_elapsed;
        internal Ease m_ease;
        internal TweenCallback m_onComplete;
        internal bool m_started;
        internal bool m_completed;
        internal bool m_killed;
        internal bool m_paused;
        internal bool m_nested;

        internal Tween(object target, float duration, Ease ease)
        {
            m_target = target;
            m_duration = Math.Max(0f, duration);
            m_ease = ease;
            DOTween.Add(this);
        }

        internal bool TargetAlive()
        {
            UnityEngine.Object o = m_target as UnityEngine.Object;
            return ReferenceEquals(o, null) || o != null;
        }

        // Called once, when the tween first runs: reads its start value.
        internal abstract void Begin();

        // Sets the value for the eased progress. False when the tween must stop (a sequence whose tween died).
        internal abstract bool Apply(float eased);

        // Moves the tween to the given time from its start; fires the completion at its end.
        internal void Goto(float time)
        {
            if (m_killed || m_completed)
            {
                return;
            }
            if (!TargetAlive())
            {
                Kill();
                return;
            }
            if (!m_started)
            {
                m_started = true;
                Begin();
            }
            m_elapsed = Math.Min(Math.Max(time, 0f), m_duration);
            float progress = m_duration <= 0f ? 1f : m_elapsed / m_duration;
            if (!Apply(Easing.Evaluate(m_ease, progress)))
            {
                Kill();
                return;
            }
            if (m_elapsed >= m_duration)
            {
                m_completed = true;
                DOTween.Remove(this);
                DOTween.Fire(m_onComplete);
            }
        }

        internal void Complete()
        {
            if (!m_killed && !m_completed)
            {
                m_paused = false;
                Goto(m_duration);
            }
        }

        internal void Kill()
        {
            m_killed = true;
            DOTween.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        private readonly Action m_begin;
        private readonly Action<float> m_apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
            : base(target, duration, Ease.OutQuad)
        {
            m_begin = begin;
            m_apply = apply;
        }

        internal override void Begin()
        {
            if (m_begin != null)
            {
                m_begin();
            }
        }

        internal override bool Apply(float eased)
        {
            m_apply(eased);
            return true;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> m_children = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(null, 0f, Ease.Linear)
        {
        }

        public Sequence Append(Tween t)
        {
            if (t == null || t.m_nested || t.m_started || m_started)
            {
                return this;
            }
            t.m_nested = true;
            DOTween.Remove(t);
            m_children.Add(new KeyValuePair<float, Tween>(m_duration, t));
            m_duration += t.m_duration;
            return this;
        }

        internal override void Begin()
        {
        }

        internal override bool Apply(float eased)
        {
            float time = eased * m_duration;
            foreach (KeyValuePair<float, Tween> child in m_children)
            {
                if (time < child.Key || child.Value.m_completed)
                {
                    continue;
                }
                child.Value.Goto(time - child.Key);
                if (child.Value.m_killed)
                {
                    return false;
                }
            }
            return true;
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InCubic:
                    return t * t * t;
                default:
                    return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_onComplete = action;
            return t;
        }
    }
}
