using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using Utils;

namespace QuameVio.ServerService
{
    public interface IDynamicLevelService
    {
        DynamicLevelData GetDynamicChallengeLevelData(int levelIndex);
        string GetDynamicChallengeLevelDownloadPath(int levelIndex, string eventNumber);
        DynamicLevelData GetDynamicLevelData(int levelIndex);
        string GetDynamicLevelDownloadPath(int levelIndex);
        bool HasDynamicChallengeLevelData(int levelIndex);
        bool HasDynamicChallengeLevelDownload(int levelIndex, string eventNumber);
        bool HasDynamicLevelData(int levelIndex);
        bool HasDynamicLevelDownload(int levelIndex);
    }
}
