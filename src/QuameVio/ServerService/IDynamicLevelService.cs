namespace QuameVio.ServerService
{
	/// <summary>
	/// Level files downloaded from the server and the server's per-level values. Level indexes
	/// are zero-based.
	/// </summary>
	public interface IDynamicLevelService
	{
		bool HasDynamicLevelDownload(int levelIndex);
		/// <summary>
		/// Full path of the downloaded level file.
		/// </summary>
		string GetDynamicLevelDownloadPath(int levelIndex);
		bool HasDynamicLevelData(int levelIndex);
		DynamicLevelData GetDynamicLevelData(int levelIndex);

		/// <summary>
		/// True when a challenge level file was downloaded for this index, whatever its event.
		/// </summary>
		bool HasDynamicChallengeLevelDownload(int levelIndex, string eventNumber);
		/// <summary>
		/// Full path of the downloaded challenge level file; empty when the download is not for
		/// this event.
		/// </summary>
		string GetDynamicChallengeLevelDownloadPath(int levelIndex, string eventNumber);
		bool HasDynamicChallengeLevelData(int levelIndex);
		DynamicLevelData GetDynamicChallengeLevelData(int levelIndex);
	}
}
