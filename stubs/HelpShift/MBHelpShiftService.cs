// Stand-in for the support SDK's wrapper: prints what it is asked.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBHelpShiftService : MonoBehaviour
{
	public void Init(string apiKey, string domainName, string appId, bool enableLogging)
	{
		Debug.Log("Support SDK stand-in: init api key " + apiKey + ", domain " + domainName + ", app id " + appId + ", logging " + enableLogging);
	}

	public void ShowFAQ()
	{
		Debug.Log("Support SDK stand-in: show FAQ");
	}
}
