// Stand-in for SmoothMoves: a user trigger raised by a bone animation clip.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class UserTriggerEvent
    {
        public string tag;
    }
}
