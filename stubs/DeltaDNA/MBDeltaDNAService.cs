using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBDeltaDNAService : MonoBehaviour
{
    public void Init(string environmentKey, string collectUrl, string engageUrl, string userId, string clientVersion, bool enableLogging)
    {
        throw new System.NotImplementedException();
    }
    public void SendSimpleEvent(string eventName, Dictionary<string, object> data)
    {
        throw new System.NotImplementedException();
    }
    public void UploadEvent()
    {
        throw new System.NotImplementedException();
    }
}
