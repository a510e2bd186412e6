using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class BubbleShooter : MonoBehaviour
    {
        public bool areBubblesDropping { get; set; }
        public Board board { get; set; }
        public BubbleDatabase bubbleDatabase { get; set; }
        public BubbleFireworkLauncher bubbleFireworkLauncher { get; set; }
        public BubbleLauncher bubbleLauncher { get; set; }
        public BubbleQueue bubbleQueue { get; set; }
        protected virtual int CalculateScore(int bubblePopScore)
        {
            throw new System.NotImplementedException();
        }
        public void DropUnanchoredBubbles()
        {
            throw new System.NotImplementedException();
        }
        protected virtual IEnumerator EndTurnSequence()
        {
            throw new System.NotImplementedException();
        }
        public virtual void Init()
        {
            throw new System.NotImplementedException();
        }
        public bool inputEnabled { get; set; }
        public virtual bool IsGameLost()
        {
            throw new System.NotImplementedException();
        }
        public virtual bool IsGameWon()
        {
            throw new System.NotImplementedException();
        }
        public bool IsLevelEditorGame { get; set; }
        public virtual void Load(ILevelData levelData)
        {
            throw new System.NotImplementedException();
        }
        protected virtual IEnumerator LoseSequence()
        {
            throw new System.NotImplementedException();
        }
        public void OnBubbleActivated(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleAddedOnBoard(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleAddedOnQueue(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleDropped(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleLandedOnBoard(IBubble landedBubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubblePopped(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleRemovedOnBoard(IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnBubbleThrown(IBubble thrownBubble)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnFireworkBubbleLaunched(IBubble launchedBubble)
        {
            throw new System.NotImplementedException();
        }
        public int score { get; set; }
        public event Action<int> ScoreChangedEvent;
        public GameObject ScoreTextPrefab { get; set; }
        protected virtual IEnumerator SecondChanceSequence(int quantity)
        {
            throw new System.NotImplementedException();
        }
        public IScoreTextEffect SpawnScoreAtPos(int score, Vector3 position, bool flag)
        {
            throw new System.NotImplementedException();
        }
        public void SpawnScoreAtPosition(int score, Vector3 position)
        {
            throw new System.NotImplementedException();
        }
        public virtual void StartGame()
        {
            throw new System.NotImplementedException();
        }
        protected virtual IEnumerator StartTurnSequence()
        {
            throw new System.NotImplementedException();
        }
        public event Action TurnStartEvent;
        protected virtual IEnumerator WinSequence()
        {
            throw new System.NotImplementedException();
        }
    }
}
