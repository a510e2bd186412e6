namespace QuameVio.ServerService
{
	/// <summary>
	/// Marks a class as a service the service loader hands out.
	/// </summary>
	public interface IService
	{
	}
}
