using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class BoneAnimation : MonoBehaviour
    {
        public void CrossFade(string animationName)
        {
            throw new System.NotImplementedException();
        }
        public bool isPlaying { get; set; }
        public bool Play()
        {
            throw new System.NotImplementedException();
        }
        public bool Play(string animationName)
        {
            throw new System.NotImplementedException();
        }
        public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate)
        {
            throw new System.NotImplementedException();
        }
        public void Stop()
        {
            throw new System.NotImplementedException();
        }
        public void SwapMaterial(Material originalMaterial, Material newMaterial)
        {
            throw new System.NotImplementedException();
        }
    }
}
