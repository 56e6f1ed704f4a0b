// Stand-in for UnityEngine.HideInInspector (Unity can't be had here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
