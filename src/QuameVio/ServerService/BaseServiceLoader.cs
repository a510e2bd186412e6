using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using Utils;

namespace QuameVio.ServerService
{
    public class BaseServiceLoader : MBSingleton<BaseServiceLoader>
    {
        public T GetAs<T>() where T : BaseServiceLoader
        {
            throw new System.NotImplementedException();
        }
        public T GetService<T>()
        {
            throw new System.NotImplementedException();
        }
        public bool ServiceExists<T>()
        {
            throw new System.NotImplementedException();
        }
    }
}
