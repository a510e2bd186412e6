// Stand-in for the Unity engine: UIBehaviour, the pointer-click handler interfaces and PointerEventData.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>A pointer event; the host makes one to deliver a click to an IPointerClickHandler.</summary>
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1
        }

        public InputButton button { get; set; }
    }

    /// <summary>Base of the UI components; adding one gives its GameObject a RectTransform.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
