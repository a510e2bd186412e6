using System;
using QuameVio.GameLib.Scripts;
using QuameVio.ServerService;
using Utils;
using UnityEngine;

namespace QuameVio.PacPop
{
    /// <summary>
    /// Gets attached to each HeartReplenishTimeHandler
    /// </summary>
    public class HeartReplenishTimer : MonoBehaviour
    {
        // ================================================================================================================
        // PUBLIC PROPERTIES 

        public SaveService saveService;

        /// <summary>
        /// Time in seconds between refills
        /// </summary>
        public static float restoreDurationInSecs
        {
            get
            {
                // The server value is cached after the first lookup. A non-positive value is never
                // cached, so it is looked up again on every read.
                if (s_restoreDurationInSecs > 0)
                {
                    return s_restoreDurationInSecs;
                }

                if (MBSingleton<BaseServiceLoader>.Exists &&
                    MBSingleton<BaseServiceLoader>.Get.ServiceExists<IServerService>())
                {
                    s_restoreDurationInSecs = MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData().HeartRefillTimer;
                    return s_restoreDurationInSecs;
                }

                Debug.LogWarning("Not running from intro scene.  Using defaults. (You should only see this when running in Unity)");
                // The fallback is thirty minutes and is never cached, so the lookup and the
                // warning repeat on each read.
                return 30f * 60;
            }
        }

        /// <summary>
        /// In sec
        /// </summary>
        public int timeLeftInSecs
        {
            get
            {
                if (playerData.life >= PlayerData.maxLife)
                    return 0;	// Don't count down if we don't need to

                // Seconds since the Unix epoch in UTC. lastLifeReplenished is compared against
                // this same scale.
                double now = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                double timeLeftInSecs = restoreDurationInSecs - (now - playerData.lastLifeReplenished);
                // Rounds up, so a partial second still shows as one second and zero is reached
                // only when the interval has fully passed.
                return Mathf.CeilToInt((float)timeLeftInSecs);
            }
        }

        public PlayerData playerData
        {
            get { return saveService.playerData; }
        }

        // ================================================================================================================
        // PUBLIC METHODS 

        private static float s_restoreDurationInSecs = -1;

        // ================================================================================================================
        void Update()
        {
            Apply();
        }

        // ================================================================================================================
        public void Apply()
        {
            if (playerData.life < PlayerData.maxLife && timeLeftInSecs <= 0)
            {
                // Add x number of lives so more lives can come up on the board
                double now = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                // Counts every full interval since the last refill, so time spent away grants
                // several hearts at once. With a 1800 second interval and 4000 seconds elapsed,
                // (int)(4000 / 1800) gives 2 hearts.
                int addLife = (int)((now - playerData.lastLifeReplenished) / restoreDurationInSecs);

                if (addLife > 0)
                {
                    playerData.life = Mathf.Min(playerData.life + addLife, PlayerData.maxLife);
                    // The timer moves on by the intervals counted, so the partial interval left
                    // over (400 seconds in that example) counts toward the next heart; with all
                    // hearts back it restarts at the current time.
                    playerData.lastLifeReplenished = playerData.life < PlayerData.maxLife ? playerData.lastLifeReplenished + addLife * restoreDurationInSecs : now;
                }
            }
        }
    }
}
