// The challenge map: the world map scene with the challenge map's camera (it never moves), one
// generic segment, and an initializer of the Challenge map type (a config update does not reload).
namespace Host
{
	public class WorldMapChallengeScene : WorldMapNewScene
	{
		public override string Name { get { return "WorldMapChallenge"; } }

		protected override bool challenge { get { return true; } }
	}
}
