// Stand-in for the Unity engine: UI graphics Graphic, MaskableGraphic, Image and Text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        /// <summary>
        /// The setter only stores the colour, unlike Unity's, which also marks the graphic for
        /// redraw.
        /// </summary>
        public virtual Color color { get => m_Color; set => m_Color = value; }

        public RectTransform rectTransform
        {
            get
            {
                gameObject.EnsureRectTransform();
                return (RectTransform)transform;
            }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
