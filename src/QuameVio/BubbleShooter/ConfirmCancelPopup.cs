using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class ConfirmCancelPopup : AnimatorPopup
    {
        protected virtual void OnCloseClicked()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void OnConfirmClicked()
        {
            throw new System.NotImplementedException();
        }
    }
}
