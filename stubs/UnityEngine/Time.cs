// Stand-in for UnityEngine.Time (Unity can't be had here): the Player runs frames of 1/60 s of game time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
