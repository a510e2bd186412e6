/*
 * Answers the PurchaseService calls without contacting any store. The lookup methods return fixed
 * values. InitService and PurchaseProduct each start a coroutine that waits at least 1.5 seconds
 * of game time and then invokes the callback on Unity's main thread. m_testingReturnValue decides
 * whether that callback reports success or failure, and a null callback is skipped.
 */
using System;
using System.Collections;

using UnityEngine;

namespace RALRENOR.Framework
{
	public class StubPurchaseService : MonoBehaviour, PurchaseService
	{
		/// <summary>
		/// When true, init reports true and a purchase returns a filled record with an empty error.
		/// When false, init reports false and a purchase returns TransactionResultData.FAILED with
		/// an error text.
		/// </summary>
		public bool m_testingReturnValue = true;

		public event Action<TransactionResultData> restoreLostPurchaseEvent;

		public void InitService(string[] ProductIds, string androidAppKey, bool enableDebugLogging, System.Action<bool> callback)
		{
			StartCoroutine(DoDebugCallback(callback));
		}

		public bool PurchaseEnabled() { return true; }

		public bool HasProductDataFor(String itemId) { return true; }

		public String GetProductPrice(String itemId) { return "$1.00"; }

		public ProductData GetProductData(String itemId) { return new ProductData(itemId, "$1.00", "1.00", "Coin Pack 1", "A Coin Pack", "US", "USD"); }

		public void PurchaseProduct(string ProductId, System.Action<bool, TransactionResultData, string> callback)
		{
			StartCoroutine(DoDebugCallback(callback, ProductId)); 
		}

		private IEnumerator DoDebugCallback(System.Action<bool> callback)
		{
			// Time.time is scaled game time, so the wait stretches when the time scale is lowered
			// and does not end while it is zero.
			float timer = Time.time;

			do
			{
				yield return new WaitForEndOfFrame();
			}
			while ((Time.time - timer) < 1.5f);

			if (m_testingReturnValue)
			{
				if (callback != null) callback(true);
			}
			else
			{
				if (callback != null) callback(false);
			}
		}
		
		private IEnumerator DoDebugCallback(System.Action<bool, TransactionResultData, string> callback, string ProductId)
		{
			float timer = Time.time;
			
			do
			{
				yield return new WaitForEndOfFrame();
			}
			while ((Time.time - timer) < 1.5f);
			
			if (m_testingReturnValue)
			{
				// The success record carries the requested product ID plus fixed test identifiers,
				// with State "Purchased" and IsValidated false.
				if (callback != null) callback(true, new TransactionResultData(ProductId,
				                                                               "test_12345",
				                                                               "test_123456789012345678901234567890",
				                                                               "Purchased",
				                                                               false,
				                                                               "test12345"),
				                               string.Empty);
			}
			else
			{
				if (callback != null) callback(false, TransactionResultData.FAILED, "Failed Transaction");
			}
		}

		/// <summary>
		/// Accepts the record and does nothing with it.
		/// </summary>
		public void FinishPendingTransaction(TransactionResultData data)
		{
		}

	}
}
