using System;
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A bubble with a colour: its art is the prefab listed for its colour (the colour-blind one
	/// while that mode is on), set again whenever the colour changes.
	/// </summary>
	public class ColoredBubbleBase : BaseBubble
	{
		[Serializable]
		public class ColorArt
		{
			public BubbleColorMask color;
			public GameObject art;
			public GameObject colorBlindArt;
		}

		[SerializeField]
		private ColorArt[] m_colorArts = new ColorArt[0];

		public override BubbleColorMask bubbleColorMask
		{
			get { return base.bubbleColorMask; }
			set
			{
				base.bubbleColorMask = value;
				RefreshArt();
			}
		}

		public override void OnSpawn()
		{
			base.OnSpawn();
			RefreshArt();
		}

		protected void RefreshArt()
		{
			foreach (ColorArt colorArt in m_colorArts)
			{
				if (colorArt.color == bubbleColorMask)
				{
					bool colorBlind = colorArt.colorBlindArt != null && FoodBubbleShooter.ColorBlindModeActive;
					SetArt(colorBlind ? colorArt.colorBlindArt : colorArt.art, artPlacement);
					return;
				}
			}
		}
	}
}
