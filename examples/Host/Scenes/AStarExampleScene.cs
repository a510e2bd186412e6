// The path-finding examples: option map=TwoD|Hex (default TwoD) builds that example map and logs the
// path it finds from S to E, as a script calling Init() then DoIt() would.
using AStar;

namespace Host
{
	public class AStarExampleScene : HostScene
	{
		public override string Name { get { return "AStarExample"; } }

		protected override void Build()
		{
			if (Option("map", "TwoD") == "Hex")
			{
				ExampleHexMap map = new ExampleHexMap();
				map.Init();
				map.DoIt();
			}
			else
			{
				ExampleTwoDMap map = new ExampleTwoDMap();
				map.Init();
				map.DoIt();
			}
		}
	}
}
