// A small replacement for HOTween (which can't be had here): one running tween of one target's Vector3 and Color members.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    internal sealed class Tweener
    {
        private sealed class PropTween
        {
            public MemberInfo Member;
            public object StartValue;
            public object EndValue;
        }

        private readonly object target;
        private readonly float duration;
        private readonly EaseType? easeType;
        private readonly TweenDelegate.TweenCallback onComplete;
        private readonly List<PropTween> props = new List<PropTween>();
        private float elapsed;

        public bool Finished { get; private set; }

        // isFrom: each member is set to the given value at once and tweens back to the value it had.
        public Tweener(object target, float duration, TweenParms parms, bool isFrom)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            this.target = target;
            this.duration = duration;
            easeType = parms.Easing;
            onComplete = parms.OnCompleteCallback;

            foreach (KeyValuePair<string, object> prop in parms.Props)
            {
                if (!(prop.Value is Vector3) && !(prop.Value is Color))
                {
                    throw new ArgumentException("HOTween stand-in tweens only Vector3 and Color values, not " + prop.Value + " for " + prop.Key);
                }
                MemberInfo member = FindMember(target.GetType(), prop.Key, prop.Value.GetType());
                object current = GetValue(member);
                PropTween propTween = new PropTween { Member = member };
                if (isFrom)
                {
                    propTween.StartValue = prop.Value;
                    propTween.EndValue = current;
                    SetValue(member, prop.Value);
                }
                else
                {
                    propTween.StartValue = current;
                    propTween.EndValue = prop.Value;
                }
                props.Add(propTween);
            }
        }

        // Advances the tween; at its end sets the exact end values and calls OnComplete. A destroyed target drops it.
        public void Step(float deltaTime)
        {
            if (Finished)
            {
                return;
            }
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            if (!ReferenceEquals(unityObject, null) && unityObject == null)
            {
                Finished = true;
                return;
            }

            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                foreach (PropTween prop in props)
                {
                    SetValue(prop.Member, prop.EndValue);
                }
                Finished = true;
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }

            float eased = EaseCurves.Evaluate(easeType, elapsed / duration);
            foreach (PropTween prop in props)
            {
                SetValue(prop.Member, Interpolate(prop.StartValue, prop.EndValue, eased));
            }
        }

        private static object Interpolate(object start, object end, float f)
        {
            if (start is Vector3)
            {
                Vector3 a = (Vector3)start;
                Vector3 b = (Vector3)end;
                return a + (b - a) * f;
            }
            Color c = (Color)start;
            Color d = (Color)end;
            return new Color(c.r + (d.r - c.r) * f, c.g + (d.g - c.g) * f, c.b + (d.b - c.b) * f, c.a + (d.a - c.a) * f);
        }

        private static MemberInfo FindMember(Type type, string name, Type valueType)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null && property.CanRead && property.CanWrite && property.PropertyType == valueType)
            {
                return property;
            }
            FieldInfo field = type.GetField(name, flags);
            if (field != null && field.FieldType == valueType)
            {
                return field;
            }
            throw new ArgumentException("HOTween stand-in: " + type.Name + " has no writable " + valueType.Name + " member named " + name);
        }

        private object GetValue(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                return property.GetValue(target);
            }
            return ((FieldInfo)member).GetValue(target);
        }

        private void SetValue(MemberInfo member, object value)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                property.SetValue(target, value);
            }
            else
            {
                ((FieldInfo)member).SetValue(target, value);
            }
        }
    }
}
