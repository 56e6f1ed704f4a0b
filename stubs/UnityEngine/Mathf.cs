// Stand-in for UnityEngine.Mathf (Unity can't be had here).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }
}
