// Stand-in for the game's customer-service pages: prints which page it was asked to open.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.ServerService;

namespace QuameVio.PacPop
{
	public class PacManCustomerServiceService : MonoBehaviour, IService
	{
		public void ShowEula()
		{
			Debug.Log("Customer service stand-in: show EULA page");
		}

		public void ShowPrivacyPolicy()
		{
			Debug.Log("Customer service stand-in: show privacy policy page");
		}
	}
}
