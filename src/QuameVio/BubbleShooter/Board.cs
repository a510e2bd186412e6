using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class Board : MonoBehaviour
    {
        public Transform bubbleContainer { get; set; }
        public GameObject ceiling { get; set; }
        public IBubble[] cells { get; set; }
        public int colCount { get; set; }
        public IBubble GetCell(GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public IBubble GetCell(GridPosition gridPosition, int layer)
        {
            throw new System.NotImplementedException();
        }
        public IBubble GetCell(int col, int row)
        {
            throw new System.NotImplementedException();
        }
        public IBubble GetCell(int col, int row, int layer)
        {
            throw new System.NotImplementedException();
        }
        public List<IBubble> GetCells(GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public List<IBubble> GetCells(int col, int row)
        {
            throw new System.NotImplementedException();
        }
        public GridPosition GetIndexFromWorldPoint(Vector2 worldPoint)
        {
            throw new System.NotImplementedException();
        }
        public static GridPosition GetNeighborIndex(GridPosition gridPosition, HexDirection direction)
        {
            throw new System.NotImplementedException();
        }
        public static GridPosition GetNeighborIndex(int col, int row, HexDirection direction, int distance)
        {
            throw new System.NotImplementedException();
        }
        public void GetNeighborIndices(GridPosition gridPosition, GridPosition[] output)
        {
            throw new System.NotImplementedException();
        }
        public void GetNeighborIndices(int col, int row, GridPosition[] output)
        {
            throw new System.NotImplementedException();
        }
        public Vector2 GetPositionOnBoard(GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public void RemoveCell(int col, int row, int layer)
        {
            throw new System.NotImplementedException();
        }
        public void RemoveCells(GridPosition gridPosition)
        {
            throw new System.NotImplementedException();
        }
        public int rowCount { get; set; }
        public void SetCell(GridPosition gridPosition, IBubble bubble)
        {
            throw new System.NotImplementedException();
        }
        public void SetCell(GridPosition gridPosition, IBubble bubble, int layer)
        {
            throw new System.NotImplementedException();
        }
        public void SetCell(int col, int row, IBubble bubble, int layer)
        {
            throw new System.NotImplementedException();
        }
    }
}
