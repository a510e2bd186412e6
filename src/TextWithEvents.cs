using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public class TextWithEvents : UnityEngine.UI.Text
{
    public void ParseStringAndClean(string text)
    {
        throw new System.NotImplementedException();
    }
}
