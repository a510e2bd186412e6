namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Base of the shooter's FSM actions: the shooter is the component on the object that owns the
	/// FSM.
	/// </summary>
	public class BubbleShooterAction : HutongGames.PlayMaker.FsmStateAction
	{
		public BubbleShooter bubbleShooter
		{
			get { return Fsm.Owner.GetComponent<BubbleShooter>(); }
		}
	}
}
