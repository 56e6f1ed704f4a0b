// A small replacement for HOTween (which can't be had here): To and From, run by a hidden MonoBehaviour.
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static TweenRunner runner;

        // Created lazily, and again when the host's scene reset has destroyed it (its tweens go with it).
        private static TweenRunner Runner
        {
            get
            {
                if (runner == null)
                {
                    GameObject runnerObject = new GameObject("HOTween");
                    runner = runnerObject.AddComponent<TweenRunner>();
                }
                return runner;
            }
        }

        // Tweens the target's members from their current values to the given ones over duration seconds of game time.
        public static void To(object target, float duration, TweenParms parms)
        {
            // HOTween's To returns the Tweener; this stub returns nothing.
            Runner.Add(new Tweener(target, duration, parms, false));
        }

        // Sets the target's members to the given values at once and tweens them back to the values they had.
        public static void From(object target, float duration, TweenParms parms)
        {
            Runner.Add(new Tweener(target, duration, parms, true));
        }
    }
}
