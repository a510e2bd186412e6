using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.GameLib.Scripts
{
    public class PlayerData
    {
        public void AddInventoryQuantity(int itemId, int amount)
        {
            throw new System.NotImplementedException();
        }
        public string currentEventNumber { get; set; }
        public int GetInventoryQuantity(int itemId)
        {
            throw new System.NotImplementedException();
        }
        public int highestLevelCompletedIndex { get; set; }
        public double lastLifeReplenished { get; set; }
        public int life { get; set; }
        public static int maxLife { get; set; }
        public void RemoveInventoryQuantity(int itemId, int amount)
        {
            throw new System.NotImplementedException();
        }
    }
}
