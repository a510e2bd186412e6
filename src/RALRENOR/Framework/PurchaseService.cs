using System;

namespace RALRENOR.Framework
{
	/// <summary>
	/// In-app purchase service; MBIAPService forwards every call to one of these.
	/// </summary>
	public interface PurchaseService
	{
		void InitService(string[] ProductIds, string androidAppKey, bool enableDebugLogging, Action<bool> callback);
		bool PurchaseEnabled();
		bool HasProductDataFor(string itemId);
		string GetProductPrice(string itemId);
		ProductData GetProductData(string itemId);
		void PurchaseProduct(string ProductId, Action<bool, TransactionResultData, string> callback);
	}
}
