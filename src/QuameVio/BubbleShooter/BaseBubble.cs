using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BaseBubble : MonoBehaviour, IBubble, IPoolable
    {
        public event Action<IBubble> ActivateEvent;
        public event Action<IBubble> DropEvent;
        public event Action<IBubble> PopEndEvent;
        public int MiscId { get; set; }
        public GameObject prefab { get; set; }
        public virtual void Launch()
        {
            throw new System.NotImplementedException();
        }
        public void SchedulePopBySuper(float delay = 0f)
        {
            throw new System.NotImplementedException();
        }
        public virtual void Activate()
        {
            throw new System.NotImplementedException();
        }
        public void AddLock()
        {
            throw new System.NotImplementedException();
        }
        public Transform artPlacement { get; set; }
        public Board board { get; set; }
        public GameObject bubbleArt { get; set; }
        public BubbleColorMask bubbleColorMask { get; set; }
        public int bubbleType { get; set; }
        public int col { get; set; }
        public Collider2D collider2d { get; set; }
        public bool disableAnimatorOnHide { get; set; }
        public virtual void Drop()
        {
            throw new System.NotImplementedException();
        }
        public virtual void HandleOnScreenExit()
        {
            throw new System.NotImplementedException();
        }
        public int id { get; set; }
        public bool isAnchor { get; set; }
        public bool isDropped { get; set; }
        public virtual bool isFloating { get; set; }
        public virtual bool isLayer { get; set; }
        public bool isPoppable { get; set; }
        public bool isPopped { get; set; }
        public bool isScheduledToPop { get; set; }
        protected virtual Dictionary<string, string> KeyAndPropertyNameMapping()
        {
            throw new System.NotImplementedException();
        }
        public virtual int layer { get; set; }
        public virtual void OnDespawn()
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnSpawn()
        {
            throw new System.NotImplementedException();
        }
        public virtual void Pop()
        {
            throw new System.NotImplementedException();
        }
        public virtual bool PopAfterDropConditionOverride { get; set; }
        protected virtual IEnumerator PopAnimationSequence()
        {
            throw new System.NotImplementedException();
        }
        public GameObject popEffectPrefab { get; set; }
        public event Action<IBubble> PopEvent;
        public int popScore { get; set; }
        public AudioClip popSfx { get; set; }
        public void RaiseActivateEvent()
        {
            throw new System.NotImplementedException();
        }
        public void RemoveLock(bool force = false)
        {
            throw new System.NotImplementedException();
        }
        public int row { get; set; }
        public void SchedulePop(float delay = 0f)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void SetArt(GameObject artPrefab, Transform artPlacement)
        {
            throw new System.NotImplementedException();
        }
    }
}
