/*
 * Initializes the Adjust service wrapper once at Start, then draws an IMGUI button whose click
 * sends an "ammoFired" event with three sample parameters.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdjustExamplePrefabController : MonoBehaviour
{
	[SerializeField]
	private MBAdjustService m_AdjustService;
	
	// Use this for initialization
	void Start()
	{
		m_AdjustService.Init("YOUR_APP_TOKEN", true, true);
	}

	// Update is called once per frame
	void Update()
	{
			
	}
	
	void OnDestroy() {
		
	}
	
	void OnGUI() {
		int y = 0;
		int x = 0;
		x += 10;
		y = 10;

		// The button is drawn at (10,10), 300 by 20 pixels; GUI.Button returns true only on the
		// click, so each click sends one event.
		if (GUI.Button(new Rect(x , y, 300, 20), "Send Event Test")) {
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("ammoType", "bullet");
			data.Add("chapter", 1);
			data.Add("level", 1);
			
			m_AdjustService.SendSimpleEvent("ammoFired", data);
		}
	}
}
