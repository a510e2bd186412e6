using UnityEngine;

namespace QuameVio.PacPop
{
    /// <summary>
    /// The ground under the board where freed pets land; its children are the drop locations
    /// (DropLocation1..7).
    /// </summary>
    public class PacPetsDropZone : MonoBehaviour
    {
        /// <summary>
        /// Removes every pet that landed in the zone.
        /// </summary>
        public void ClearAllPets()
        {
            foreach (PacFriendGround pet in GetComponentsInChildren<PacFriendGround>())
            {
                Destroy(pet.gameObject);
            }
        }
    }
}
