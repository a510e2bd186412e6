using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacFoodBubble : FoodBubble
    {
        public GameObject CreateFreePet()
        {
            throw new System.NotImplementedException();
        }
        public void CreateGroundPet(PacPetsDropZone dropZone, GameObject petIcon)
        {
            throw new System.NotImplementedException();
        }
        public Action FlyToCallback { get; set; }
        public Vector3 FlyToPosition { get; set; }
        public void MakePetsCry()
        {
            throw new System.NotImplementedException();
        }
        public void MakePetsHappy()
        {
            throw new System.NotImplementedException();
        }
        public event Action<PacFoodBubble> RequestFlyToPosition;
        public void SecondChancePetReset()
        {
            throw new System.NotImplementedException();
        }
    }
}
