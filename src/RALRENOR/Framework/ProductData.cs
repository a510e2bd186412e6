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
    public class ProductData
    {
        public ProductData(string productId, string formattedPrice, string price, string title, string description, string countryCode, string currencyCode)
        {
        }
    }
}
