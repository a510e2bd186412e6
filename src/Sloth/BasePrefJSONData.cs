using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace Sloth
{
    public abstract class BasePrefJSONData<T>
    {
        protected virtual string GetPrefName { get; set; }
        public virtual string Version { get; set; }
    }
}
