using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A level of this game: the shared level data plus its super, the in-game boosters on the
	/// HUD, the bubbles added per segment and the ghost bosses' ring rotations. A rotation name
	/// is a GhostBossRotations value (empty = unset); HowMuch is the cells a ring moves, HowOften
	/// the turns between moves. Small bosses use slots 1-4, medium 2-4, big 3-4.
	/// </summary>
	public class PacPopLevelData : PlaceholderLevelData
	{
		/// <summary>
		/// SuperType name of the level's super.
		/// </summary>
		public string SuperType { get; set; } = QuameVio.PacPop.SuperType.SuperChomp.ToString();
		/// <summary>
		/// How much of the super meter one scoring pop fills.
		/// </summary>
		public float SuperChompMatchCount { get; set; }

		public string InGameBooster1 { get; set; } = BoosterType.EditorBoosterTypesInGame.Rainbow.ToString();
		public string InGameBooster2 { get; set; } = BoosterType.EditorBoosterTypesInGame.SuperAim.ToString();
		public string InGameBooster3 { get; set; } = BoosterType.EditorBoosterTypesInGame.SuperBlast.ToString();

		public int SegmentBubbleAdditions { get; set; }
		/// <summary>
		/// Boards played after the level's own when each is cleared (ChampionshipBubbleShooter).
		/// </summary>
		public System.Collections.Generic.List<System.Collections.Generic.List<BubbleTypeBubbleDataPair>> Segments { get; set; }

		/// <summary>
		/// A win of this level leads into the bonus round.
		/// </summary>
		public bool BonusModeEnabled { get; set; }

		public string SmallBossRotation1 { get; set; } = string.Empty;
		public string SmallBossRotation2 { get; set; } = string.Empty;
		public string SmallBossRotation3 { get; set; } = string.Empty;
		public string SmallBossRotation4 { get; set; } = string.Empty;
		public int SmallBossRotationHowMuch1 { get; set; } = 1;
		public int SmallBossRotationHowMuch2 { get; set; } = 1;
		public int SmallBossRotationHowMuch3 { get; set; } = 1;
		public int SmallBossRotationHowMuch4 { get; set; } = 1;
		public int SmallBossRotationHowOften1 { get; set; } = 1;
		public int SmallBossRotationHowOften2 { get; set; } = 1;
		public int SmallBossRotationHowOften3 { get; set; } = 1;
		public int SmallBossRotationHowOften4 { get; set; } = 1;

		public string MediumBossRotation2 { get; set; } = string.Empty;
		public string MediumBossRotation3 { get; set; } = string.Empty;
		public string MediumBossRotation4 { get; set; } = string.Empty;
		public int MedBossRotationHowMuch2 { get; set; } = 1;
		public int MedBossRotationHowMuch3 { get; set; } = 1;
		public int MedBossRotationHowMuch4 { get; set; } = 1;
		public int MedBossRotationHowOften2 { get; set; } = 1;
		public int MedBossRotationHowOften3 { get; set; } = 1;
		public int MedBossRotationHowOften4 { get; set; } = 1;

		public string BigBossRotation3 { get; set; } = string.Empty;
		public string BigBossRotation4 { get; set; } = string.Empty;
		public int BigBossRotationHowMuch3 { get; set; } = 1;
		public int BigBossRotationHowMuch4 { get; set; } = 1;
		public int BigBossRotationHowOften3 { get; set; } = 1;
		public int BigBossRotationHowOften4 { get; set; } = 1;
	}
}
