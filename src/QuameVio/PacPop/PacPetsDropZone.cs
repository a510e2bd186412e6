using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.PacPop
{
    /// <summary>
    /// The ground under the board where freed pets land: its drop locations (DropLocation1..7)
    /// are handed out in turn, and the pets parented to them can all be cleared.
    /// </summary>
    public class PacPetsDropZone : MonoBehaviour
    {
        [SerializeField] private Transform[] m_dropLocations;

        private int m_nextDropLocation;

        /// <summary>
        /// The next drop location, starting over after the last one.
        /// </summary>
        public Transform NextDropLocation()
        {
            Transform location = m_dropLocations[m_nextDropLocation];
            m_nextDropLocation = (m_nextDropLocation + 1) % m_dropLocations.Length;
            return location;
        }

        public void ClearAllPets()
        {
            foreach (Transform location in m_dropLocations)
            {
                foreach (PacFriendGround pet in location.gameObject.GetComponentsInChildren<PacFriendGround>())
                {
                    Destroy(pet.gameObject);
                }
            }
            m_nextDropLocation = 0;
        }
    }
}
