// Stand-in for DOTween (DG.Tweening): the shortcut tweens on engine and TextMeshPro objects that the
// game calls, and kill/complete/restart by target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener To(object target, Func<float[]> get, Action<float[]> set, float duration, params float[] end)
            => new Tweener(target, get, set, end, duration);

        private static float[] F(Vector3 v) => new[] { v.x, v.y, v.z };
        private static Vector3 V3(float[] v) => new Vector3(v[0], v[1], v[2]);
        private static float[] F(Color c) => new[] { c.r, c.g, c.b, c.a };
        private static Color C(float[] v) => new Color(v[0], v[1], v[2], v[3]);
        private static float Snap(float v, bool snapping) => snapping ? MathF.Round(v) : v;

        // Transform
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => To(t, () => new[] { t.position.x }, v => { var p = t.position; p.x = Snap(v[0], snapping); t.position = p; }, duration, endValue);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => To(t, () => new[] { t.localPosition.x }, v => { var p = t.localPosition; p.x = Snap(v[0], snapping); t.localPosition = p; }, duration, endValue);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => To(t, () => F(t.localScale), v => t.localScale = V3(v), duration, F(endValue));
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => To(t, () => new[] { t.localScale.y }, v => { var s = t.localScale; s.y = v[0]; t.localScale = s; }, duration, endValue);
        // Rotations go the short way round from the current angles.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = To(t, () => F(t.eulerAngles), v => t.eulerAngles = V3(v), duration, F(endValue));
            tw.wrapAngles = true;
            return tw;
        }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = To(t, () => F(t.localEulerAngles), v => t.localEulerAngles = V3(v), duration, F(endValue));
            tw.wrapAngles = true;
            return tw;
        }

        // RectTransform
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => To(t, () => new[] { t.anchoredPosition.x, t.anchoredPosition.y },
                  v => t.anchoredPosition = new Vector2(Snap(v[0], snapping), Snap(v[1], snapping)), duration, endValue.x, endValue.y);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
            => To(t, () => new[] { t.anchoredPosition.x }, v => t.anchoredPosition = new Vector2(Snap(v[0], snapping), t.anchoredPosition.y), duration, endValue);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
            => To(t, () => new[] { t.anchoredPosition.y }, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, Snap(v[0], snapping)), duration, endValue);
        // Shakes around the start position with a decaying swing (vibrato half-swings; elasticity
        // scales the swings back past the start) and ends where it began.
        public static Tweener DOPunchAnchorPos(this RectTransform t, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            var tw = To(t, () => new[] { t.anchoredPosition.x, t.anchoredPosition.y },
                        v => t.anchoredPosition = new Vector2(Snap(v[0], snapping), Snap(v[1], snapping)), duration, punch.x, punch.y);
            tw.shape = r => { float s = MathF.Sin(MathF.PI * Math.Max(vibrato, 1) * r) * (1 - r); return s < 0 ? s * elasticity : s; };
            return tw;
        }

        // Colours and fades
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => To(g, () => F(g.color), v => g.color = C(v), duration, F(endValue));
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
            => To(g, () => new[] { g.color.a }, v => { var c = g.color; c.a = v[0]; g.color = c; }, duration, endValue);
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) => To(r, () => F(r.color), v => r.color = C(v), duration, F(endValue));
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
            => To(r, () => new[] { r.color.a }, v => { var c = r.color; c.a = v[0]; r.color = c; }, duration, endValue);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => To(g, () => new[] { g.alpha }, v => g.alpha = v[0], duration, endValue);
        public static Tweener DOFade(this AudioSource s, float endValue, float duration) => To(s, () => new[] { s.volume }, v => s.volume = v[0], duration, endValue);

        public static Tweener DOFloat(this Material m, float endValue, string property, float duration)
            => To(m, () => new[] { m.GetFloat(property) }, v => m.SetFloat(property, v[0]), duration, endValue);
        public static Tweener DOFieldOfView(this Camera c, float endValue, float duration)
            => To(c, () => new[] { c.fieldOfView }, v => c.fieldOfView = v[0], duration, endValue);

        // By target: the target's own tweens (not those nested in sequences).
        public static int DOKill(this Component target, bool complete = false) => KillTarget(target, complete);
        public static int DOKill(this Material target, bool complete = false) => KillTarget(target, complete);
        /// <summary>
        /// withCallbacks is ignored in this stub; in DOTween it decides whether a sequence's inner
        /// callbacks fire while it completes.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            int n = 0;
            foreach (var t in TweenRunner.ByTarget(target)) if (!t.completed && t.loops >= 0) { t.CompleteNow(); n++; }
            return n;
        }

        /// <summary>
        /// includeDelay is ignored; tweens in this stub have no delay to include.
        /// </summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            int n = 0;
            foreach (var t in TweenRunner.ByTarget(target)) { t.Restart(); n++; }
            return n;
        }

        private static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (var t in TweenRunner.ByTarget(target)) { t.Kill(complete); n++; }
            return n;
        }
    }
}
