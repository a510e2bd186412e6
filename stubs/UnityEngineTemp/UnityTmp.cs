namespace UnityEngine { public class ScriptableObject : Object {} public sealed class Coroutine : YieldInstruction {} public class YieldInstruction {} public sealed class RectTransform : Transform {} public class Texture : Object {} }
namespace UnityEngine.Events { public delegate void UnityAction(); public delegate void UnityAction<T0, T1>(T0 a, T1 b); }
namespace UnityEngine.UI { public class Selectable : EventSystems.UIBehaviour {} public class MaskableGraphic : Graphic {} public class BaseRaycaster : EventSystems.UIBehaviour {} }
namespace UnityEngine.EventSystems { public class UIBehaviour : MonoBehaviour {} }
