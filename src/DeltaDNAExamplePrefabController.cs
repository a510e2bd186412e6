/*
 * Initializes the deltaDNA service wrapper at Start, then draws two stacked IMGUI buttons: the
 * first passes an "ammoFired" event with sample parameters to SendSimpleEvent, and the second
 * calls UploadEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeltaDNAExamplePrefabController : MonoBehaviour
{
	[SerializeField]
	private MBDeltaDNAService m_deltaDNAService;
	
	// Use this for initialization
	void Start()
	{
		m_deltaDNAService.Init("YOUR_ENVIRONMENT_KEY", "http://collectYOUR_ENV_ID.deltadna.net/collect/api", "http://engageYOUR_ENV_ID.deltadna.net", string.Empty, "1.0.0", true);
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

		if (GUI.Button(new Rect(x , y, 300, 20), "Send Event Test")) {
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("ammoType", "bullet");
			data.Add("chapter", 1);
			data.Add("level", 1);
			
			m_deltaDNAService.SendSimpleEvent("ammoFired", data);
		}
		
		x = 10;
		// The second button starts at y = 40, 30 pixels below the first one, which is 20 pixels
		// tall, so there is a 10-pixel gap between them.
		y += 30;

		if (GUI.Button(new Rect(x, y, 300, 20), "Upload events")) {
			m_deltaDNAService.UploadEvent();
		}
	}
}
