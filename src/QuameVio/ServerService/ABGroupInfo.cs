/*
 * Describes one A/B test group: its name, the game config and level control and download files it
 * loads, a random weight, an optional config string, and interstitial and video ad switches with
 * override strings. A new instance starts from the Default group and the default file names
 * declared as static fields, so only the fields a group changes need setting. The copy constructor
 * routes every value through the twelve-argument constructor and its property setters.
 * ContainsOptinalConfig tests for payer and non-payer tags inside OptionalConfig.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace QuameVio.ServerService
{
    [Serializable]
    /// <summary>
    /// Representative data class for one grouping of a/b-testing with its associated fields
    /// </summary>
    public class ABGroupInfo
    {
        /// <summary>
        /// Default group name and file names. Each DEFAULT_ value seeds the matching instance field
        /// below.
        /// </summary>
        public static readonly string AB_DATA_FILE_NAME = "ABGroupData.json";
        public static readonly string DEFAULT_AB_GROUP_NAME = "Default";
        public static readonly string DEFAULT_GAME_CONFIG_FILE = "GameConfigDefault.json";
        public static readonly string DEFAULT_LEVELS_CONTROL_FILE = "PacLevelsControl.csv";
        public static readonly string DEFAULT_LEVELS_DOWNLOAD_FILE = "PacLevelsDownload.csv";
        public static readonly string DEFAULT_CHALLENGE_LEVELS_CONTROL_FILE = "PacChallengeLevelsControl.csv";
        public static readonly string DEFAULT_CHALLENGE_LEVELS_DOWNLOAD_FILE = "PacChallengeLevelsDownload.csv";

        /// <summary>
        /// Maps each supported option to the tag that must appear inside OptionalConfig. Options
        /// not listed here always test false.
        /// </summary>
        private static Dictionary<ABOptionConfigEnum, string> m_supportedOptionalConifg
            = new Dictionary<ABOptionConfigEnum, string>()
            {
                {ABOptionConfigEnum.Payer,"#payers"},
                {ABOptionConfigEnum.NonPayer,"#nonpayers"}
            };

        private string m_groupName = DEFAULT_AB_GROUP_NAME;
        private string m_gameConfigFile = DEFAULT_GAME_CONFIG_FILE;
        private string m_dynamicLevelDataFile = DEFAULT_LEVELS_CONTROL_FILE;
        private string m_dynamicLevelDownloadFile = DEFAULT_LEVELS_DOWNLOAD_FILE;
        private string m_dynamicChallengeLevelDataFile = DEFAULT_CHALLENGE_LEVELS_CONTROL_FILE;
        private string m_dynamicChallengeLevelDownloadFile = DEFAULT_CHALLENGE_LEVELS_DOWNLOAD_FILE;
        /// <summary>
        /// RandomWeight starts at 1 and is stored as given, with no check for zero or negative
        /// values.
        /// </summary>
        private int m_randomWeight = 1;

        /// <summary>
        /// Empty by default, so ContainsOptinalConfig finds no tag for a group built with the
        /// parameterless constructor.
        /// </summary>
        private string m_optionalConfig = string.Empty;

        /// <summary>
        /// Both ad types are on by default and their override strings start empty.
        /// </summary>
        private bool m_interstitialAdsActive = true;
        private string m_interstitialAdOverrideString = string.Empty;

        private bool m_videoAdsActive = true;
        private string m_videoAdOverrideString = string.Empty;

        public ABGroupInfo()
        {
            
        }

        /// <summary>
        /// Reads each property of myClone in the same order as the full constructor's parameters,
        /// and a null myClone throws before any field is set. Strings are immutable, so the copy
        /// shares nothing that can change under it.
        /// </summary>
        public ABGroupInfo(ABGroupInfo myClone)
            :this(
            myClone.GroupName,
            myClone.GameConfigFile,
            myClone.DynamicLevelDataFile,
            myClone.DynamicLevelDownloadFile,
			myClone.DynamicChallengeLevelDataFile,
			myClone.DynamicChallengeLevelDownloadFile,
            myClone.RandomWeight,
            myClone.OptionalConfig,
            myClone.InterstitialAdsActive,
            myClone.InterstitialAdOverrideString,
            myClone.VideoAdsActive,
            myClone.VideoAdOverrideString
            )
        {
        }

		/// <summary>
		/// Assigns every value through its property. Null arguments are stored as given and replace
		/// the field defaults.
		/// </summary>
		public ABGroupInfo(
			string groupName, 
			string gameConfigFile,
			string dynamicLevelDataFile,
			string dynamicLevelDownloadFile,
			string dynamicChallengeLevelDataFile,
			string dynamicChallengeLevelDownloadFile,
			int randomWeight, 
			string optionalConfig,
			bool interstitialAdsActive,
			string interstitialAdOverrideString,
			bool videoAdsActive,
			string videoAdOverrideString)
        {
            GroupName = groupName;
            GameConfigFile = gameConfigFile;
            DynamicLevelDataFile = dynamicLevelDataFile;
            DynamicLevelDownloadFile = dynamicLevelDownloadFile;
			DynamicChallengeLevelDataFile = dynamicChallengeLevelDataFile;
			DynamicChallengeLevelDownloadFile = dynamicChallengeLevelDownloadFile;
            RandomWeight = randomWeight;
            OptionalConfig = optionalConfig;
            InterstitialAdsActive = interstitialAdsActive;
            InterstitialAdOverrideString = interstitialAdOverrideString;
            VideoAdsActive = videoAdsActive;
            VideoAdOverrideString = videoAdOverrideString;
        }

        /// <summary>
        /// Looks up the tag for param and checks whether it occurs as a substring of
        /// data.OptionalConfig. Example: OptionalConfig "#payers,#other" with Payer finds "#payers"
        /// and returns true. "#nonpayers" with Payer returns false because "#payers" never appears
        /// there with its leading '#'.
        /// </summary>
        public static bool ContainsOptinalConfig(ABGroupInfo data, ABOptionConfigEnum param)
        {
            bool isContainsOptionalConfig = false;
            // The ContainsKey test keeps the indexer from throwing for an unmapped option. A null
            // data or null OptionalConfig still throws when Contains is reached.
            if(m_supportedOptionalConifg.Count > 0 &&  m_supportedOptionalConifg.ContainsKey(param) &&
                data.OptionalConfig.Contains(m_supportedOptionalConifg[param]))
            {
                isContainsOptionalConfig = true;
            }
            return isContainsOptionalConfig;
        }
        
        public string GroupName
        {
            get { return m_groupName; }
            set { m_groupName = value; }
        }
        public string GameConfigFile
        {
            get { return m_gameConfigFile; }
            set { m_gameConfigFile = value; }
        }
        public string DynamicLevelDataFile
        {
            get { return m_dynamicLevelDataFile; }
            set { m_dynamicLevelDataFile = value; }
        }
        public string DynamicLevelDownloadFile
        {
            get { return m_dynamicLevelDownloadFile; }
            set { m_dynamicLevelDownloadFile = value; }
        }
        public string DynamicChallengeLevelDataFile
        {
            get { return m_dynamicChallengeLevelDataFile; }
            set { m_dynamicChallengeLevelDataFile = value; }
        }
        public string DynamicChallengeLevelDownloadFile
        {
            get { return m_dynamicChallengeLevelDownloadFile; }
            set { m_dynamicChallengeLevelDownloadFile = value; }
        }
        public int RandomWeight
        {
            get { return m_randomWeight; }
            set { m_randomWeight = value; }
        }
        public string OptionalConfig
        {
            get { return m_optionalConfig; }
            set { m_optionalConfig = value; }
        }
        public bool InterstitialAdsActive
        {
            get { return m_interstitialAdsActive; }
            set { m_interstitialAdsActive = value; }
        }
        public string InterstitialAdOverrideString
        {
            get { return m_interstitialAdOverrideString; }
            set { m_interstitialAdOverrideString = value; }
        }
        public bool VideoAdsActive
        {
            get { return m_videoAdsActive; }
            set { m_videoAdsActive = value; }
        }
        public string VideoAdOverrideString
        {
            get { return m_videoAdOverrideString; }
            set { m_videoAdOverrideString = value; }
        }

        /// <summary>
        /// Writes all twelve values in the same order as the full constructor's parameters.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[ABGroupInfo: GroupName={0}, GameConfigFile={1}, DynamicLevelDataFile={2}, DynamicLevelDownloadFile={3}, DynamicChallengeLevelDataFile={4}, DynamicChallengeLevelDownloadFile={5}, RandomWeight={6}, OptionalConfig={7}, InterstitialAdsActive={8}, InterstitialAdOverrideString={9}, VideoAdsActive={10}, VideoAdOverrideString={11}]",
                GroupName,
                GameConfigFile,
                DynamicLevelDataFile,
                DynamicLevelDownloadFile,
				DynamicChallengeLevelDataFile,
				DynamicChallengeLevelDownloadFile,
                RandomWeight,
                OptionalConfig,
                InterstitialAdsActive,
                InterstitialAdOverrideString,
                VideoAdsActive,
                VideoAdOverrideString
                );
        }
    }
}
