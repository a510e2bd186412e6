using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBHelpShiftService : MonoBehaviour
{
    public void Init(string apiKey, string domainName, string appId, bool enableLogging)
    {
        throw new System.NotImplementedException();
    }
    public void ShowFAQ()
    {
        throw new System.NotImplementedException();
    }
}
