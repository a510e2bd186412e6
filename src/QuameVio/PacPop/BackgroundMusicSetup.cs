/*
 * Picks a music name for the level and asks the audio manager to play it. The server level
 * database is used whenever the service loader exists and holds it, for both normal and challenge
 * levels. Otherwise a challenge level gets the serialized challenge track and a normal level gets
 * its world's track from the local database. A missing world entry or an empty name means no music
 * call is made.
 */
using UnityEngine;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    /// <summary>
    /// Plays the music of the level's world: from the server's world settings when the server
    /// level database is running, otherwise from the bundled level database.
    /// </summary>
    public class BackgroundMusicSetup : MonoBehaviour
    {
        [SerializeField] private LocalLevelDatabase m_localLevelDatabase;
        [SerializeField] private string m_challengeMusicName;
        [SerializeField] private string m_bonusModeMusicName;

        public void SetupLevel(int levelIndex, bool isChallengeModeLevel)
        {
            string musicName = null;
            // Exists is checked first, so Get is never called when no loader is present.
            if (MBSingleton<BaseServiceLoader>.Exists && MBSingleton<BaseServiceLoader>.Get.ServiceExists<ServerSideLevelDatabase>())
            {
                ServerSideLevelDatabase levelDatabase = MBSingleton<BaseServiceLoader>.Get.GetService<ServerSideLevelDatabase>();
                // Challenge and normal levels are looked up by the same index but in separate
                // world tables.
                ServerSideLevelDatabase.WorldSettings settings = isChallengeModeLevel ? levelDatabase.GetWorldDataForChallengeLevel(levelIndex) : levelDatabase.GetWorldDataForLevel(levelIndex);
                if (settings != null)
                {
                    musicName = settings.musicName;
                }
            }
            else if (isChallengeModeLevel)
            {
                musicName = m_challengeMusicName;
            }
            else
            {
                LocalLevelDatabase.WorldSettings settings = m_localLevelDatabase.GetWorldDataForLevel(levelIndex);
                if (settings != null)
                {
                    musicName = settings.musicName;
                }
            }

            if (!string.IsNullOrEmpty(musicName))
            {
                AudioManager.instance.PlayBkgMusic(musicName);
            }
        }

        public void PlayBonusModeMusic()
        {
            AudioManager.instance.PlayBkgMusic(m_bonusModeMusicName);
        }
    }
}
