/*
 * Drives a level-editor toggle that flips between left and right on either a left or a right
 * click. It mirrors its image horizontally and raises DirectionChangedEvent only when the
 * direction actually changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace QuameVio.BubbleShooter.LevelEditor
{
    public class LeftRightButton : MonoBehaviour, IPointerClickHandler
    {
        public Image image;

        private bool m_isRight;

        /// <summary>
        /// Setting the value always reapplies the mirror, even when it is unchanged. The x scale
        /// keeps its magnitude and takes the sign, so right gives a positive scale and left a
        /// negative one.
        /// </summary>
        public bool isRight
        {
            get
            {
                return m_isRight;
            }
            set
            {
                var wasRight = m_isRight;

                m_isRight = value;

                if (wasRight != m_isRight)
                {
                    if (DirectionChangedEvent != null)
                        DirectionChangedEvent(m_isRight);
                }

                var direction = m_isRight ? 1f : -1f;

                image.rectTransform.localScale = new Vector3(Mathf.Abs(image.rectTransform.localScale.x) * direction,
                    image.rectTransform.localScale.y,
                    image.rectTransform.localScale.z);

            }
        }

        public event System.Action<bool> DirectionChangedEvent;

        private void OnLeftClick(PointerEventData eventData)
        {
            isRight = !isRight;
        }

        private void OnRightClick(PointerEventData eventData)
        {
            isRight = !isRight;
        }

        /// <summary>
        /// Both mouse buttons toggle the same way, and any other button, such as middle, is
        /// ignored.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnLeftClick(eventData);
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                OnRightClick(eventData);
            }
        }
    }
}
