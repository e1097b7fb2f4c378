// Stand-in for UnityEngine.EventSystems: IPointerDownHandler, the event data types and UIBehaviour (there is no EventSystem: nothing delivers pointer events).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
