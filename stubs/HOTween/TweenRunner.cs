// A small replacement for HOTween (which can't be had here): the hidden MonoBehaviour that advances the tweens every frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    internal sealed class TweenRunner : MonoBehaviour
    {
        private readonly List<Tweener> tweens = new List<Tweener>();

        public void Add(Tweener tweener)
        {
            tweens.Add(tweener);
        }

        // Called by the host every frame. Tweens added meanwhile (e.g. from an OnComplete) start on the next frame.
        private void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.Step(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.Finished);
        }
    }
}
