namespace QuameVio.ServerService
{
	/// <summary>
	/// A service the service loader initialises as soon as it registers it.
	/// </summary>
	public interface IAutoInitService
	{
		void InitService();
	}
}
