namespace QuameVio.ServerService
{
	/// <summary>
	/// What a social message carries.
	/// </summary>
	public enum MessageType
	{
		requestLife,
		sentLife,
	}
}
