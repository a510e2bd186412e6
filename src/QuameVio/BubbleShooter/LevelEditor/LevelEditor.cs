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
    public class LevelEditor : MonoBehaviour
    {
        public Board board { get; set; }
    }
}
