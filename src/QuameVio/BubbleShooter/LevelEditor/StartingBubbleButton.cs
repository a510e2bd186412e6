/*
 * Cycles a level-editor button through the bubble colors that have icons, with left click stepping
 * forward and right click stepping backward, wrapping at both ends. Awake copies the icon
 * dictionary's keys into a list and selects blue. Each change swaps which icon is shown, updates
 * the label and raises ColorChangedEvent. The cycle order is the order in which the dictionary
 * enumerates its keys.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Text = UnityEngine.UI.Text;

namespace QuameVio.BubbleShooter.LevelEditor
{
    public class StartingBubbleButton : FullInspector.BaseBehavior, IPointerClickHandler
    {
        private BubbleColorMask m_activeColorMask;

        public Dictionary<BubbleColorMask, GameObject> icons;
        public Text colorName;
        private GameObject activeIcon;

        private List<BubbleColorMask> colors;
        private int activeIndex;

        public event Action<BubbleColorMask> ColorChangedEvent;

        /// <summary>
        /// Only a real change does any work. The setter indexes icons directly, so a mask with no
        /// icon entry throws KeyNotFoundException. The event fires before the icon and label are
        /// updated.
        /// </summary>
        public BubbleColorMask activeColorMask
        {
            get
            {
                return m_activeColorMask;
            }
            set
            {
                var previousColorMask = m_activeColorMask;

                m_activeColorMask = value;

                if (previousColorMask != m_activeColorMask)
                {
                    if (ColorChangedEvent != null)
                        ColorChangedEvent(m_activeColorMask);

                    if (activeIcon != null)
                    {
                        activeIcon.SetActive(false);
                    }

                    activeIcon = icons[activeColorMask];
                    activeIcon.SetActive(true);

                    colorName.text = (m_activeColorMask == BubbleColorMask.random) ? "RANDOM" : m_activeColorMask.ToString().ToUpper();

                    var i = 0;
                    // The index is the mask's place in colors, which the click handlers step through.
                    foreach (var color in colors)
                    {
                        if (color.Equals(m_activeColorMask))
                        {
                            activeIndex = i;
                        }
                        i++;
                    }
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            colors = new List<BubbleColorMask>();
            foreach (var color in icons.Keys)
            {
                colors.Add(color);
            }

            // This runs only after colors is filled, because the setter looks up the new mask's
            // index in that list.
            activeColorMask = BubbleColorMask.blue;
        }

        /// <summary>
        /// With four colors and activeIndex 3, a left click gives 4, which wraps to 0.
        /// </summary>
        private void OnLeftClick(PointerEventData eventData)
        {
            activeIndex++;

            if (activeIndex >= colors.Count)
            {
                activeIndex = 0;
            }

            activeColorMask = colors[activeIndex];
        }

        /// <summary>
        /// From index 0, a right click gives -1, which wraps to the last index, Count minus 1.
        /// </summary>
        private void OnRightClick(PointerEventData eventData)
        {
            activeIndex--;

            if (activeIndex < 0)
            {
                activeIndex = colors.Count - 1;
            }

            activeColorMask = colors[activeIndex];
        }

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
