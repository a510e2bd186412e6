// Stand-in for PlayMaker: the action category attribute (no effect outside the editor).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public sealed class ActionCategoryAttribute : System.Attribute
    {
        public ActionCategoryAttribute(string category)
        {
        }
    }
}
