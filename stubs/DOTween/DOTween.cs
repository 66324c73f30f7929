// Stand-in for DOTween (DG.Tweening): the DOTween entry class and the running tweens, driven
// once per frame by the engine stand-in's frame loop with the frame's scaled delta time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_active = new List<Tween>();

        static DOTween()
        {
            Engine.OnFrame += Update;
            Engine.Resetting += s_active.Clear;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween t)
        {
            s_active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_active.Remove(t);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        // Pauses or completes the running tweens made on the target; returns how many.
        internal static int ForTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in s_active.ToArray())
            {
                if (!ReferenceEquals(t.m_target, target) || t.m_killed || t.m_completed)
                {
                    continue;
                }
                // A tween that is already paused is counted again here, while DOTween's own
                // DOPause counts only the tweens it actually pauses.
                count++;
                if (complete)
                {
                    t.Complete();
                }
                else
                {
                    t.m_paused = true;
                }
            }
            return count;
        }

        private static void Update()
        {
            float delta = Time.deltaTime;
            foreach (Tween t in s_active.ToArray())
            {
                if (t.m_killed || t.m_completed || t.m_paused || t.m_nested)
                {
                    continue;
                }
                try
                {
                    t.Goto(t.m_elapsed + delta);
                }
                catch (Exception e)
                {
                    t.Kill();
                    Engine.Report(e);
                }
            }
        }
    }
}
