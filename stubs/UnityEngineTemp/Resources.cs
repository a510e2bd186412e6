using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            throw new System.NotImplementedException();
        }
        public static void UnloadAsset(Object assetToUnload)
        {
            throw new System.NotImplementedException();
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            throw new System.NotImplementedException();
        }
    }
}
