// Stand-in for the Unity engine: the event-system handler interfaces and event data. A host
// delivers input by calling the handlers of the object under the pointer.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData() { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData() { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public bool dragging { get; set; }
        public Camera enterEventCamera { get; set; }
        public Camera pressEventCamera { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
    }

    public struct RaycastResult
    {
        public Vector3 worldPosition;
    }
}
