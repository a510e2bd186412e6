using System.Collections.Generic;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// List kept in level data for the editor to watch.
	/// </summary>
	public class ObservedList<T> : List<T>
	{
	}
}
