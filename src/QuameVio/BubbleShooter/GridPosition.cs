using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class GridPosition
    {
        public GridPosition()
        {
        }
        public GridPosition(GridPosition other)
        {
        }
        public GridPosition(int col, int row)
        {
        }
        public int col { get; set; }
        public int row { get; set; }
    }
}
