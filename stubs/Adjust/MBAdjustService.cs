// Stand-in for the attribution SDK's wrapper: prints what it is asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MBAdjustService : MonoBehaviour
{
	public void Init(string appToken, bool isSandbox, bool enableLogging)
	{
		Debug.Log("Attribution stand-in: init app token " + appToken + ", sandbox " + isSandbox + ", logging " + enableLogging);
	}

	public void SendSimpleEvent(string eventName, Dictionary<string, object> data)
	{
		// Only logs the event; unlike the attribution SDK, nothing is sent anywhere.
		Debug.Log("Attribution stand-in: event " + eventName + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
	}
}
