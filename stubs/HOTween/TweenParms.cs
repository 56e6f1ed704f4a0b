// A small replacement for HOTween (which can't be had here): the parameters of a tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
        // HOTween's default ease is EaseOutQuad; null stands for it.
        internal EaseType? Easing;
        internal TweenDelegate.TweenCallback OnCompleteCallback;

        public TweenParms Prop(string propertyName, object endValue)
        {
            Props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            Easing = easeType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            OnCompleteCallback = callback;
            return this;
        }
    }
}
