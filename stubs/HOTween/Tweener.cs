// A small replacement for HOTween (which can't be had here): one running tween of one target's Vector3 and Color fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    internal sealed class Tweener
    {
        private readonly object target;
        private readonly float duration;
        private readonly EaseType? easeType;
        private readonly TweenDelegate.TweenCallback onComplete;
        private readonly List<FieldInfo> fields = new List<FieldInfo>();
        private readonly List<object> startValues = new List<object>();
        private readonly List<object> endValues = new List<object>();
        private float elapsed;

        public bool Finished { get; private set; }

        // isFrom: each field is set to the given value at once and tweens back to the value it had.
        public Tweener(object target, float duration, TweenParms parms, bool isFrom)
        {
            this.target = target;
            this.duration = duration;
            easeType = parms.Easing;
            onComplete = parms.OnCompleteCallback;
            foreach (KeyValuePair<string, object> prop in parms.Props)
            {
                FieldInfo field = target.GetType().GetField(prop.Key);
                object current = field.GetValue(target);
                fields.Add(field);
                startValues.Add(isFrom ? prop.Value : current);
                endValues.Add(isFrom ? current : prop.Value);
                field.SetValue(target, startValues[startValues.Count - 1]);
            }
        }

        // Advances the tween; at its end sets the exact end values and calls OnComplete. A destroyed target drops it.
        public void Step(float deltaTime)
        {
            var unityObject = target as UnityEngine.Object;
            if (!ReferenceEquals(unityObject, null) && unityObject == null)
            {
                Finished = true;
                return;
            }

            elapsed += deltaTime;
            Finished = elapsed >= duration;
            float eased = Finished ? 1f : EaseCurves.Evaluate(easeType, elapsed / duration);
            for (int i = 0; i < fields.Count; i++)
            {
                fields[i].SetValue(target, Finished ? endValues[i] : Interpolate(startValues[i], endValues[i], eased));
            }
            if (Finished && onComplete != null)
            {
                onComplete();
            }
        }

        private static object Interpolate(object start, object end, float f)
        {
            if (start is Vector3)
            {
                Vector3 a = (Vector3)start;
                return a + ((Vector3)end - a) * f;
            }
            Color c = (Color)start;
            Color d = (Color)end;
            return new Color(c.r + (d.r - c.r) * f, c.g + (d.g - c.g) * f, c.b + (d.b - c.b) * f, c.a + (d.a - c.a) * f);
        }
    }
}
