using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public class TitleScreenController : MonoBehaviour
{
    public class CResponseEula
    {
        public TitleScreenController.CTexts texts { get; set; }
    }
    public class CTexts
    {
        public string agree { get; set; }
        public string agreement { get; set; }
        public string play { get; set; }
        public string short_eula { get; set; }
    }
}
