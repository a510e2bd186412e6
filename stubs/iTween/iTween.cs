using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        throw new System.NotImplementedException();
    }
    public static void MoveTo(GameObject target, Hashtable args)
    {
        throw new System.NotImplementedException();
    }
    public enum EaseType
    {
        easeOutBounce,
    }
}
