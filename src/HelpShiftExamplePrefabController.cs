using UnityEngine;

/// <summary>
/// Test screen that starts the support service on Start and opens the FAQ on click.
/// </summary>
public class HelpShiftExamplePrefabController : MonoBehaviour
{
	[SerializeField]
	private MBHelpShiftService m_HelpShiftService;
	
	// Use this for initialization
	void Start()
	{
		m_HelpShiftService.Init("appKey", "appDomain", "appID", true);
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

		// OnGUI can run several times a frame, but the button reports a click only once.
		if (GUI.Button(new Rect(x , y, 300, 20), "ShowFAQ")) {
			m_HelpShiftService.ShowFAQ();
		}
	}
}
