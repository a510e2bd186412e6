// Stand-in for the Unity engine: BaseRaycaster and GraphicRaycaster (present so they can be enabled or disabled).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
