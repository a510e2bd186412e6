using System;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A floating score text: Play starts it, AnimationEndEvent tells when it is over.
	/// </summary>
	public interface IScoreTextEffect
	{
		event Action<IScoreTextEffect> AnimationEndEvent;
		int score { get; set; }
		void Play();
	}
}
