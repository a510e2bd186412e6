/*
 * Draws an immediate-mode test screen that takes an MBIAPService through initialization and then a
 * test purchase. OnGUI runs every frame and picks its buttons from three flags. m_inited changes
 * the first button as soon as init starts. m_initReturned is set only inside the init callback and
 * unlocks the buy button. m_buyActive hides the buy button while a purchase is waiting for its
 * callback. The callbacks only write status strings, which the next OnGUI pass shows as labels.
 */
using UnityEngine;

using RALRENOR.Framework;

public class IAPExample : MonoBehaviour {
	public MBIAPService m_iapService;

	const string ANDROID_IAP_KEY = "YOUR_ANDROID_IAP_PUBLIC_KEY";

	
	/// <summary>
	/// Set when the button is pressed rather than when init finishes, so a second press cannot
	/// start another init.
	/// </summary>
	private bool m_inited = false;
	/// <summary>
	/// Set only by the init callback, whether init succeeded or failed.
	/// </summary>
	private bool m_initReturned = false;
	
	/// <summary>
	/// True from a Buy press until its callback runs, so just one test purchase is in flight at a
	/// time.
	/// </summary>
	private bool m_buyActive = false;
	
	private string m_testProductID = "com.example.game.coinpack1";
	/// <summary>
	/// Passed to InitService and includes m_testProductID.
	/// </summary>
	private string[] productList = {
		"com.example.game.coinpack1",
		"com.example.game.coinpack2",
		"com.example.game.coinpack3"
	};

		
		private string m_initStatus = "Not inited yet";
		private string m_purchaseStatus = "Not tried.";
		private string m_purchaseResult = "no result";
		

	void Start() {
		
		
	}
	
	void OnGUI() {
		int boxSize = 80;
		int y = 0;
		int x = 0;


		y += 30;
		x += 30;
		
		
		if (!m_inited) {
			if (GUI.Button(new Rect(x, y, 150, boxSize), "Init Purchase")) {
				m_inited = true;
				m_initStatus = "InitService() running now";
				m_iapService.InitService(productList, ANDROID_IAP_KEY, true, delegate(bool didInit) {
					m_initStatus = "InitService() done. - " + didInit;
					Debug.Log(m_initStatus);
					m_initReturned = true;
				});
			}
		} else {
			if (GUI.Button(new Rect(x, y, 150, boxSize), "Inited")) {
			}
		}
		
		
		// With x starting at 30, the status caption sits at x = 270 and its text at x = 350.
		x += boxSize * 3;
		GUI.Label(new Rect(x, y, 70, boxSize), "STATUS:");
		x += boxSize;
		GUI.Label(new Rect(x, y, 300, boxSize), m_initStatus);
		
		
		x = 30;
		// The purchase row sits two box heights lower, at y = 30 + 160 = 190.
		y += boxSize * 2;
		
		if (!m_initReturned) {
			if (GUI.Button(new Rect(x, y, 150, boxSize), "Wait for Init")) {
			}
		} else {
			if (m_buyActive) {
				if (GUI.Button(new Rect(x,y, 150, boxSize), "Wait for Purchase")) {
				}
			} else {
			
				if (GUI.Button(new Rect(x, y, 150, boxSize), "Buy Test")){
						m_buyActive = true;
						m_purchaseStatus = "Running right now";
						m_iapService.PurchaseProduct(m_testProductID, delegate(bool didWork, TransactionResultData transData, string error) {
							Debug.Log("Purchase Product - " + didWork + ". TransData = " + transData.ToString());
							m_purchaseStatus = "Result = " + didWork;
							m_purchaseResult = transData.ToString();
							m_buyActive = false;
						});
				}	
			}			
		}
		
		x += 200;
		
		GUI.Label(new Rect(x, y, 100, boxSize), "PURCHASE:");
		x += boxSize;
		GUI.Label(new Rect(x, y, 300, boxSize), m_purchaseStatus);


		x = 50;
		// The data caption goes at y = 350 and the result text below it at y = 430, in a taller
		// box for the long ToString output.
		y += boxSize * 2;
		GUI.Label(new Rect(x, y, 200, boxSize), "PURCHASE DATA:");
		y += boxSize;
		GUI.Label(new Rect(x, y, 800, boxSize * 4), m_purchaseResult);

		
	}
}
