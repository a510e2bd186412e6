// Stand-in for the Unity engine: Renderer, SpriteRenderer, MeshRenderer, TextMesh and Camera.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>
    /// An orthographic camera (perspective is treated the same way): the screen centre shows the camera's
    /// x/y, and the screen height spans 2 * orthographicSize world units. Camera.main is the first enabled
    /// camera on a live object tagged "MainCamera".
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel => Screen.height > 0 ? 2f * orthographicSize / Screen.height : 0f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float k = UnitsPerPixel;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) * k, cam.y + (position.y - Screen.height / 2f) * k, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float k = UnitsPerPixel;
            if (k == 0f)
            {
                return Vector3.zero;
            }
            return new Vector3(Screen.width / 2f + (position.x - cam.x) / k, Screen.height / 2f + (position.y - cam.y) / k, position.z - cam.z);
        }
    }
}
