// Stand-in for the Android app store's purchase plug-in: nothing is sold here. Init answers that the
// store is reachable; it lists no product and every purchase answers unpaid.
using System;

using UnityEngine;

namespace RALRENOR.Framework
{
	public class AndroidPurchaseService : MonoBehaviour, PurchaseService
	{
		private bool m_initialized;

		public void InitService(string[] ProductIds, string androidAppKey, bool enableDebugLogging, Action<bool> callback)
		{
			Debug.Log("App store stand-in: init for " + (ProductIds == null ? 0 : ProductIds.Length) + " products");
			m_initialized = true;
			if (callback != null) callback(true);
		}

		public bool PurchaseEnabled() { return m_initialized; }

		public bool HasProductDataFor(string itemId) { return false; }

		public string GetProductPrice(string itemId) { return string.Empty; }

		public ProductData GetProductData(string itemId) { return null; }

		public void PurchaseProduct(string ProductId, Action<bool, TransactionResultData, string> callback)
		{
			Debug.Log("App store stand-in: purchase of " + ProductId + " refused, unpaid");
			if (callback != null) callback(false, TransactionResultData.FAILED, "Unpaid");
		}
	}
}
