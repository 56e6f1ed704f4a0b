// A small replacement for HOTween (which can't be had here): the callback type of TweenParms.OnComplete.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
