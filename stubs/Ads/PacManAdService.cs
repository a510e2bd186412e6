// Stand-in for the game's ad service: shows no ad, only says what it was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.ServerService;

namespace QuameVio.PacPop
{
	public class PacManAdService : MonoBehaviour, IService
	{
		public void ShowLevelStartAd()
		{
			Debug.Log("Ad stand-in: level start ad asked, no ad shown");
		}
	}
}
