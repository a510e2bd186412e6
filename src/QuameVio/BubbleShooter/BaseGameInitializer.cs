using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public abstract class BaseGameInitializer : MonoBehaviour
    {
        public T GetLevelConfiguration<T>(string key, T defaultValue)
        {
            throw new System.NotImplementedException();
        }
        protected virtual void InitalizeTestGame()
        {
            throw new System.NotImplementedException();
        }
        protected virtual void InitializeGame()
        {
            throw new System.NotImplementedException();
        }
        public const string levelFileNameKey = "levelFileNameKey";
        public const string levelIndexKey = "levelIndexKey";
    }
}
