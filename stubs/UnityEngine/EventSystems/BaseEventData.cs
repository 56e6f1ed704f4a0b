// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData (Unity can't be had here).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
    }
}
