/*
 * Sets up the assigned world map in Awake. Start subscribes to the server service's config-updated
 * event and then tells the analytics service that map loading ended. When new game config arrives,
 * a Normal map reloads the WorldMapNew scene through the loading screen, and a Challenge map stays
 * put. OnDestroy removes the subscription, with the same existence checks Start used.
 */
using UnityEngine;
using QuameVio.ServerService;
using QuameVio.ServerService.Consts;
using Utils;
using QuameVio.BubbleShooter;
using QuameVio;

namespace QuameVio.PacPop
{
	public class WorldMapInitializer : MonoBehaviour
	{
		#region Enums.
		public enum MapType
		{
			Normal,
			Challenge,
		}

		[SerializeField]
		protected MapType m_currentMapType = MapType.Normal;
		#endregion

		#region Public fields.
		public BaseWorldMap worldmap = null;
		#endregion

		#region Static private fields.
		private static bool m_ignoreFirstTime = true;
		#endregion

		#region Public methods.
		protected virtual void Awake() {
			// worldmap must be assigned in the inspector, since Awake calls it directly.
			worldmap.Init();
		}
		#endregion

		#region Unity's events.
		private void Start()
		{
			if (MBSingleton<BaseServiceLoader>.Exists && MBSingleton<BaseServiceLoader>.Get.ServiceExists<IServerService>())
			{
				MBSingleton<BaseServiceLoader>.Get.GetService<IServerService>().GameConfigDataUpdatedEvent += HandleGameConfigDataUpdatedEvent;
			}

			m_ignoreFirstTime = false;
			// Unlike the subscription above, this lookup has no Exists check, so the service
			// loader must be present when Start runs.
			MBSingleton<BaseServiceLoader>.Get.GetService<PacManAnalyticsService>().MapLoadingEnd();
		}

		private void OnDestroy()
		{
			if (MBSingleton<BaseServiceLoader>.Exists && MBSingleton<BaseServiceLoader>.Get.ServiceExists<IServerService>())
			{
				MBSingleton<BaseServiceLoader>.Get.GetService<IServerService>().GameConfigDataUpdatedEvent -= HandleGameConfigDataUpdatedEvent;
			}
		}
		#endregion

		#region Events handling.
		private void HandleGameConfigDataUpdatedEvent()
		{
			m_ignoreFirstTime = true;

			if (m_currentMapType == MapType.Normal)
			{
				LoadingScreen.LoadLevel("WorldMapNew");
			}
		}
		#endregion
	}
}
