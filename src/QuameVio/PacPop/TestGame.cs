using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class TestGame : Game
    {
        public void Init(string levelFileName, PopupService popupService, Camera uiCamera, Camera gameCamera)
        {
            throw new System.NotImplementedException();
        }
    }
}
