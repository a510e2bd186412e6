using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public interface IPoolable
    {
        GameObject gameObject { get; }
        void OnDespawn();
        void OnSpawn();
        GameObject prefab { get; set; }
    }
}
