using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static Scene GetActiveScene()
        {
            throw new System.NotImplementedException();
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            throw new System.NotImplementedException();
        }
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            throw new System.NotImplementedException();
        }
    }
}
