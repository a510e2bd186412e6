// Stand-in for the analytics SDK's wrapper: prints what it is asked, queues events and uploads them on request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MBDeltaDNAService : MonoBehaviour
{
	private List<string> m_queuedEvents = new List<string>();

	public void Init(string environmentKey, string collectUrl, string engageUrl, string userId, string clientVersion, bool enableLogging)
	{
		Debug.Log("Analytics SDK stand-in: init environment key " + environmentKey + ", collect " + collectUrl + ", engage " + engageUrl
			+ ", user id '" + userId + "', client version " + clientVersion + ", logging " + enableLogging);
	}

	public void SendSimpleEvent(string eventName, Dictionary<string, object> data)
	{
		string text = eventName + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value));
		m_queuedEvents.Add(text);
		Debug.Log("Analytics SDK stand-in: queued event " + text);
	}

	public void UploadEvent()
	{
		// Drops the queued events after logging the count; the analytics SDK instead sends them to
		// its collect service.
		Debug.Log("Analytics SDK stand-in: upload of " + m_queuedEvents.Count + " queued events");
		m_queuedEvents.Clear();
	}
}
