using System.Collections.Generic;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// A ghost on a championship board. Supers only pop it when it is out of its house and
    /// vulnerable; both flags come from the level's bubble data.
    /// </summary>
    public class ChampionshipModeGhost : BaseBubble
    {
        public bool IsInHouse { get; set; }
        public bool IsVulnerable { get; set; }

        /// <summary>
        /// Pops at once, whatever locks the ghost holds.
        /// </summary>
        public void ForcePop()
        {
            if (isPopped || isDropped)
                return;

            RemoveLock(true);
            Pop();
        }

        protected override Dictionary<string, string> KeyAndPropertyNameMapping()
        {
            var dict = base.KeyAndPropertyNameMapping();
            dict.Add("isInHouse", PropertyHelper<ChampionshipModeGhost>.GetProperty(x => x.IsInHouse).Name);
            dict.Add("isVulnerable", PropertyHelper<ChampionshipModeGhost>.GetProperty(x => x.IsVulnerable).Name);
            return dict;
        }
    }
}
