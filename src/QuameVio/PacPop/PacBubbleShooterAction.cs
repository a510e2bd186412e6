using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// FSM action base with the shooter typed as the food shooter.
	/// </summary>
	public class PacBubbleShooterAction : BubbleShooterAction
	{
		public FoodBubbleShooter pacBubbleShooter
		{
			get { return bubbleShooter as FoodBubbleShooter; }
		}
	}
}
