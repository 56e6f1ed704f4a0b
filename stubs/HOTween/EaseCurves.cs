// A small replacement for HOTween (which can't be had here): Robert Penner's easing equations, on 0..1.
using System;
namespace Holoville.HOTween.Core
{
    internal static class EaseCurves
    {
        // Maps the elapsed fraction t (0..1) to the eased fraction; null is HOTween's default, EaseOutQuad.
        public static float Evaluate(EaseType? easeType, float t)
        {
            if (easeType == null)
            {
                return -t * (t - 2f);
            }
            switch (easeType.Value)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseInQuad:
                    return t * t;
                case EaseType.EaseOutCirc:
                    t -= 1f;
                    return (float)Math.Sqrt(1f - t * t);
                // Every other ease type lands here, unlike HOTween, which gives each its own
                // curve.
                default: // EaseInOutBounce
                    if (t < 0.5f)
                    {
                        return (1f - BounceOut(1f - t * 2f)) * 0.5f;
                    }
                    return BounceOut(t * 2f - 1f) * 0.5f + 0.5f;
            }
        }

        private static float BounceOut(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
