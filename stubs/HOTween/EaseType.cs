// A small replacement for HOTween (which can't be had here): the ease curves that the game's scripts use.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutCirc,
        EaseInOutBounce
    }
}
