using System.Collections;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
	/// <summary>
	/// The world map: one segment per world, taken from the segment pool and stacked upwards, one
	/// world a frame, while MapLoader reports the worlds as loading.
	/// </summary>
	public class BaseWorldMap : MonoBehaviour
	{
		/// <summary>
		/// Segment database key of the segment used by worlds with none of their own.
		/// </summary>
		public const int GENERIC_WORLD = -1;

		[SerializeField]
		private WorldMapSegmentDatabase m_segmentDatabase;

		/// <summary>
		/// World settings used when the server's level database is not running.
		/// </summary>
		[SerializeField]
		private LocalLevelDatabase m_localLevelDatabase;

		[SerializeField]
		private bool m_isChallengeMap;

		[SerializeField]
		private float m_segmentHeight = 10f;

		/// <summary>
		/// Its highest position follows the segments as they are placed.
		/// </summary>
		[SerializeField]
		private MapCamera m_mapCamera;

		public void Init()
		{
			MapLoader.isLoadingWorlds = true;
			StartCoroutine(LoadWorlds());
		}

		private IEnumerator LoadWorlds()
		{
			// The count is read for each segment: the server's config may arrive while the map loads.
			for (int worldIndex = 0; worldIndex < (m_isChallengeMap ? 1 : WorldCount()); worldIndex++)
			{
				GameObject prefab = m_isChallengeMap ? null : m_segmentDatabase.GetSegmentPrefab(worldIndex);
				if (prefab == null)
				{
					prefab = m_segmentDatabase.GetSegmentPrefab(GENERIC_WORLD);
				}

				GameObject segment = PoolManager.GetInstance(prefab);
				segment.transform.SetParent(transform);
				segment.transform.localPosition = new Vector3(0f, worldIndex * m_segmentHeight, 0f);
				segment.name = prefab.name + " " + BackgroundName(worldIndex);
				m_mapCamera.maxY = segment.transform.position.y;

				yield return null;
			}

			MapLoader.isLoadingWorlds = false;
		}

		private static ServerSideLevelDatabase serverLevelDatabase
		{
			get
			{
				if (MBSingleton<BaseServiceLoader>.Exists && MBSingleton<BaseServiceLoader>.Get.ServiceExists<ServerSideLevelDatabase>())
				{
					return MBSingleton<BaseServiceLoader>.Get.GetService<ServerSideLevelDatabase>();
				}
				return null;
			}
		}

		private int WorldCount()
		{
			ServerSideLevelDatabase database = serverLevelDatabase;
			return (database != null) ? database.WorldCount() : m_localLevelDatabase.WorldCount();
		}

		private string BackgroundName(int worldIndex)
		{
			if (m_isChallengeMap)
			{
				return new ServerSideLevelDatabase().GetWorldDataForChallengeLevel(0).backgroundName;
			}

			ServerSideLevelDatabase database = serverLevelDatabase;
			return (database != null) ? database.GetWorldData(worldIndex).backgroundName : m_localLevelDatabase.GetWorldData(worldIndex).backgroundName;
		}
	}
}
