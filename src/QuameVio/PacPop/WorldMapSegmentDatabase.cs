/*
 * Maps world indexes to world-map segment prefabs in a serialized dictionary. A missing key
 * returns null, and the inspector header reserves key -1 for a generic segment.
 */
using System.Collections.Generic;
using FullInspector;
using UnityEngine;

namespace QuameVio.PacPop
{
    public class WorldMapSegmentDatabase : BaseScriptableObject
    {
        [InspectorHeader("Reserve -1 for World_Generic")]
        [SerializeField]
        private Dictionary<int, GameObject> m_worldMapSegmentPrefabs;

        public GameObject GetSegmentPrefab(int worldIndex)
        {
            if (m_worldMapSegmentPrefabs.ContainsKey(worldIndex))
            {
                return m_worldMapSegmentPrefabs[worldIndex];
            }

            return null;
        }

        public int SegmentCount()
        {
            // The count includes the -1 entry whenever it is present.
            return m_worldMapSegmentPrefabs.Count;
        }
    }
}
