using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;
using QuameVio.GameLib.Scripts;

namespace QuameVio.PacPop
{
    public class SaveService : MonoBehaviour
    {
        public PlayerData playerData { get; set; }
    }
}
