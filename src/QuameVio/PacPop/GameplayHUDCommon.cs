using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class GameplayHUDCommon : BaseGameplayHUD
    {
        public bool AllowSuperButtonClick { get; set; }
        public void ForceBoosterButtonsToUpdate()
        {
            throw new System.NotImplementedException();
        }
        public Vector3 GetPacFriendHUDFlyToWorldLoc { get; set; }
        public Vector3 GetSuperHUDLocation()
        {
            throw new System.NotImplementedException();
        }
        public SuperType? hasSuperType { get; set; }
        public void HideBottomHUD(bool hide)
        {
            throw new System.NotImplementedException();
        }
        public void HidePauseButton(bool hide)
        {
            throw new System.NotImplementedException();
        }
        public void HideTopHUD(bool hide)
        {
            throw new System.NotImplementedException();
        }
        public event Action PauseButtonClickEvent;
        public void PlayHudIconGlowEffectForFlyTo()
        {
            throw new System.NotImplementedException();
        }
        public void SetSuperHUD(bool active)
        {
            throw new System.NotImplementedException();
        }
    }
}
