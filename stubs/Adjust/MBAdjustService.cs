using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBAdjustService : MonoBehaviour
{
    public void Init(string appToken, bool isSandbox, bool enableLogging)
    {
        throw new System.NotImplementedException();
    }
    public void SendSimpleEvent(string eventName, Dictionary<string, object> data)
    {
        throw new System.NotImplementedException();
    }
}
