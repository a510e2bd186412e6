/*
 * Static SetDirty hook that accepts an Fsm and returns without acting on it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class UpdateHelper
    {
        public static void SetDirty(Fsm fsm)
        {
        }
    }
}
