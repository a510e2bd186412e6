/*
 * Wraps one PurchaseService, held in a static field that every instance shares, and forwards each
 * public call to it unchanged. The first Awake to find the field null adds a store component to
 * this GameObject and keeps that GameObject across scene loads. It adds StubPurchaseService when
 * m_useStub is set and AndroidPurchaseService otherwise. Later instances find the field already
 * set and add nothing. Because the forwards read the field, an Awake must have run before any of
 * them is called.
 */
using UnityEngine;

using RALRENOR.Framework;

public class MBIAPService : MonoBehaviour {
	
	/// <summary>
	/// Read only by the Awake that creates the shared service, so changing it afterwards has no
	/// effect.
	/// </summary>
	public bool m_useStub = false;
	
	static private RALRENOR.Framework.PurchaseService m_ralrenorIAPService = null;
	
	void Awake() {
		
		if (m_ralrenorIAPService == null) {
			if (m_ralrenorIAPService == null) {
				if (m_useStub) {
					StubPurchaseService stubService = this.gameObject.AddComponent<StubPurchaseService>();
					DontDestroyOnLoad(stubService.gameObject);
					m_ralrenorIAPService = stubService;
				} else {
					AndroidPurchaseService droidService = this.gameObject.AddComponent<AndroidPurchaseService>();
					DontDestroyOnLoad(droidService.gameObject);
					m_ralrenorIAPService = droidService;
				}
			}
			
		}
		
		
	}
	
	public void InitService(string[] ProductIds, string androidAppKey, bool enableDebugLogging, System.Action<bool> callback) {
		m_ralrenorIAPService.InitService(ProductIds, androidAppKey, enableDebugLogging, callback);
	}

	public void PurchaseProduct(string ProductId, System.Action<bool, RALRENOR.Framework.TransactionResultData, string> callback) {
		m_ralrenorIAPService.PurchaseProduct(ProductId, callback);
	}
	
	public bool PurchaseEnabled() {
		return m_ralrenorIAPService.PurchaseEnabled();
	}

	public bool HasProductDataFor(string itemId) {
		return m_ralrenorIAPService.HasProductDataFor(itemId);
	}
	
	public string GetProductPrice(string itemId) {
		return m_ralrenorIAPService.GetProductPrice(itemId);
	}

	public ProductData GetProductData(string itemId) {
		return m_ralrenorIAPService.GetProductData(itemId);
	}

}
