/*
 * A layered colored bubble that flips between on and off at each turn end. While on it holds one
 * lock, added on the off-to-on change and removed on the on-to-off change. The isOn setter keeps
 * lock, flag and the art Animator's "On" bool in step, so spawn, turn start, Normalize and
 * Randomize all reassign through it. SetArt copies the flag to new art and, when m_tempPendingArt
 * is set, tints every sprite by bubble color. The map key "isOn" is tied to the property so level
 * data can set the starting state.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using QuameVio;
using QuameVio.PacPop;
using System.Reflection;

namespace QuameVio.BubbleShooter
{
    public class SteelChompBubble : ColoredBubble, IOnOffToggle, IHandleTurnStart, IHandleTurnEnd, IHandleBubbleTouchAfterActivation
    {
        /// <summary>
        /// When true, SetArt tints all child sprites with a color taken from bubbleColorMask;
        /// otherwise the art keeps its own colors.
        /// </summary>
        public bool m_tempPendingArt;

        public override bool isLayer
        {
            get
            {
                return true;
            }
        }

        public bool isOn
        {
            get
            {
                return m_isOn;
            }
            set
            {
                // Locks change only on a real change: off to on adds one lock, on to on adds none,
                // so AddLock and RemoveLock stay paired.
                if (!m_isOn && value)
                {
                    AddLock();
                }
                else if (m_isOn && !value)
                {
                    RemoveLock();
                }

                m_isOn = value;

                // The animator is updated on every assignment, even an unchanged one, which the
                // self-assignments in this class rely on.
                if (bubbleArt)
                {
                    Animator t_animator = bubbleArt.GetComponent<Animator>();

                    if (t_animator)
                    {
                        t_animator.SetBool("On", m_isOn);
                    }
                }
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            // Sets the opposite value first and then the stored one, so the setter sees a real
            // change and lock, animator and flag all agree after spawning.
            bool storedIsOn = m_isOn;
            isOn = !storedIsOn;
            isOn = storedIsOn;
        }

        public virtual void OnTurnStart()
        {
            // Reassigns the same value: the lock is untouched, but the animator is resynced with
            // the flag.
            isOn = m_isOn;
        }

        public virtual void OnTurnEnd()
        {
            // don't change state if turning
            if (isDropped || isScheduledToPop || isPopped)
                return;

            // An on bubble turns off and drops its lock; an off bubble turns on and takes one.
            isOn = !isOn;
        }

        /// <summary>
        /// Acts only while on, when the touching bubble is not popped or scheduled, and when its
        /// exact runtime type is PacColoredBubble.
        /// </summary>
        public virtual void OnBubbleTouchAfterActivation(IBubble bubble)
        {
            if (!isOn)
                return;

            if (bubble.isPopped || bubble.isScheduledToPop)
                return;

            // Exact type comparison, so a class derived from PacColoredBubble is turned away here.
            if (!ReferenceEquals(bubble.GetType(), typeof(PacColoredBubble)))
            {
                return;
            }

            //for 100 Boards, it should be poppable always when vaccuumed by PacBubble.
            //so no need to enable IF, where poppable and isOn is matched cheked.,
            if (!isOn && !isPoppable)
                return;
        }

        //Change to support additional isOn column in PMES (Persistent Map Editor System).
        protected override Dictionary<string, string> KeyAndPropertyNameMapping()
        {
            var dict = base.KeyAndPropertyNameMapping();
            // The property name comes from the lambda, so the "isOn" key follows a rename of the
            // property.
            dict.Add("isOn", PropertyHelper<SteelChompBubble>.GetProperty(x => x.isOn).Name);
            return dict;
        }

        protected override void SetArt(GameObject artPrefab, Transform artPlacement)
        {
            base.SetArt(artPrefab, artPlacement);


            // Runs after base.SetArt so the new art exists; the animator gets the flag directly,
            // not through the setter, so no lock is touched.
            if (bubbleArt)
            {
                Animator animator = bubbleArt.GetComponent<Animator>();

                if (animator)
                {
                    animator.SetBool("On", m_isOn);
                }

                // The true argument includes inactive child renderers, so hidden parts are tinted
                // too.
                SpriteRenderer[] sps = bubbleArt.GetComponentsInChildren<SpriteRenderer>(true);
                if (sps != null && sps.Length > 0 && m_tempPendingArt)
                {
                    Color t_color = Color.white;
                    // Colors not listed stay white; for example a red bubble gets Color.red and a
                    // teal one gets magenta.
                    switch (bubbleColorMask)
                    {
                        case BubbleColorMask.blue:
                            t_color = new Color(0, 0.83f, 1);
                            break;
                        case BubbleColorMask.red:
                            t_color = Color.red;
                            break;
                        case BubbleColorMask.green:
                            t_color = Color.green;
                            break;
                        case BubbleColorMask.purple:
                            t_color = new Color(1, 0.55f, 0.8f);
                            break;
                        case BubbleColorMask.teal:
                            t_color = Color.magenta;
                            break;
                        case BubbleColorMask.yellow:
                            t_color = new Color(1f, 0.6f, 0f);
                            break;
                    }

                    foreach( SpriteRenderer sprite in sps )
                    {
                        sprite.color = t_color;
                    }
                }
            }
        }

        public override void Normalize()
        {
            base.Normalize();
            // Self-assignment pushes the flag to the animator after the base reset without
            // changing the lock count.
            isOn = isOn;
        }

        public override void Randomize()
        {
            base.Randomize();
            // Same resync as Normalize, after the base randomizing.
            isOn = isOn;
        }

        /// <summary>
        /// Backed by m_pachinkoBubble, which starts true for every instance.
        /// </summary>
        public override bool PopAfterDropConditionOverride
        {
            get { return m_pachinkoBubble; }
            set { m_pachinkoBubble = value; }
        }

        private bool m_pachinkoBubble = true;
        private bool m_isOn;
    }
}
