using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter.LevelEditor
{
    public class BubblePaintable : MonoBehaviour
    {
        public IBubble GetBubble(LevelEditor levelEditor)
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnClick(LevelEditor levelEditor, GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnHoverEnter(LevelEditor levelEditor, GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnHoverExit(LevelEditor levelEditor)
        {
            throw new System.NotImplementedException();
        }
        public virtual void OnHoverStay(LevelEditor levelEditor, GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public void SetCell(Board board, GridPosition gridPosition, IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
    }
}
