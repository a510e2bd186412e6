/*
 * Contract for any bubble on the board: grid position and layer, colour and type, lock and pop
 * state, and events raised on activation, pop, pop end and drop.
 */
using System;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    public interface IBubble
    {
        void Activate();
        event Action<IBubble> ActivateEvent;
        void AddLock();
        Board board { set; }
        GameObject bubbleArt { get; }
        BubbleColorMask bubbleColorMask { get; set; }
        int bubbleType { get; set; }
        int col { get; set; }
        Collider2D collider2d { get; }
        event Action<IBubble> DropEvent;
        GameObject gameObject { get; }
        bool isDropped { get; }
        bool isFloating { get; }
        bool isPoppable { get; }
        bool isPopped { get; }
        bool isScheduledToPop { get; }
        void Launch();
        int layer { get; }
        int MiscId { get; set; }
        void Pop();
        event Action<IBubble> PopEndEvent;
        event Action<IBubble> PopEvent;
        int popScore { get; }
        /// <summary>
        /// With force true, the firework launcher clears the lock just before calling Pop.
        /// </summary>
        void RemoveLock(bool force = false);
        int row { get; set; }
        /// <summary>
        /// Both schedule methods default to no delay.
        /// </summary>
        void SchedulePop(float delay = 0f);
        void SchedulePopBySuper(float delay = 0f);
    }
}
