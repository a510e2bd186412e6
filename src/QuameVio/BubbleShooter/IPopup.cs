using System;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A popup that is shown with an intro and hidden with an outro.
	/// </summary>
	public interface IPopup
	{
		bool isOn { get; set; }
		event Action<IPopup> IntroEndEvent;
		event Action<IPopup> OutroEndEvent;
	}
}
