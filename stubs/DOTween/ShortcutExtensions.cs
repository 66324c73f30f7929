// Stand-in for DOTween (DG.Tweening): the DO... shortcut methods the game calls on transforms,
// rect transforms and texts. Each reads its start value when it first runs, as DOTween does.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, snapping, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, snapping, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, duration, snapping, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, duration, snapping, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue);
        }

        // Adds its own change each frame to the position, so other moves on the target still apply.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 done = Vector3.zero;
            return new Tweener(target, duration, null, t =>
            {
                Vector3 now = byValue * t;
                if (snapping)
                {
                    now = Snap(now);
                }
                target.position = target.position + (now - done);
                done = now;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, false, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Turns each axis the short way round to the given euler angles.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                change = new Vector3(Turn(start.x, endValue.x), Turn(start.y, endValue.y), Turn(start.z, endValue.z));
            }, t =>
            {
                target.rotation = Quaternion.Euler(start + change * t);
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.anchoredPosition;
            }, t =>
            {
                Vector2 v = start + (endValue - start) * t;
                target.anchoredPosition = snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
            });
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, snapping, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Float(target, duration, false, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }

        // Writes the new text over the old one from the left, a share of its characters at a time.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            string start = string.Empty;
            string end = endValue ?? string.Empty;
            return new Tweener(target, duration, () =>
            {
                start = target.text ?? string.Empty;
            }, t =>
            {
                // This counts every character, rich-text tags included, so part of a tag can show
                // partway through the tween; DOTween's own DOText keeps rich-text tags whole by
                // default.
                int shown = Math.Min(end.Length, Math.Max(0, (int)Math.Round(end.Length * t)));
                target.text = end.Substring(0, shown) + (start.Length > shown ? start.Substring(shown) : string.Empty);
            });
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, false);
        }

        public static int DOComplete(this Component target)
        {
            return DOTween.ForTarget(target, true);
        }

        private static Tweener Vector(UnityEngine.Object target, float duration, bool snapping, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = get();
            }, t =>
            {
                Vector3 v = start + (end - start) * t;
                set(snapping ? Snap(v) : v);
            });
        }

        private static Tweener Float(UnityEngine.Object target, float duration, bool snapping, Func<float> get, Action<float> set, float end)
        {
            float start = 0f;
            return new Tweener(target, duration, () =>
            {
                start = get();
            }, t =>
            {
                float v = start + (end - start) * t;
                set(snapping ? (float)Math.Round(v) : v);
            });
        }

        private static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        // The signed change from one angle to another, the short way round.
        private static float Turn(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
