using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace RALRENOR.Framework
{
    public interface PurchaseService
    {
        ProductData GetProductData(string itemId);
        string GetProductPrice(string itemId);
        bool HasProductDataFor(string itemId);
        void InitService(string[] ProductIds, string androidAppKey, bool enableDebugLogging, Action<bool> callback);
        bool PurchaseEnabled();
        void PurchaseProduct(string ProductId, Action<bool, TransactionResultData, string> callback);
    }
}
