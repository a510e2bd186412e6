namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A bubble with an on and off state.
	/// </summary>
	public interface IOnOffToggle
	{
		bool isOn { get; set; }
	}
}
