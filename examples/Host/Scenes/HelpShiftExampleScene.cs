// The HelpShift SDK test screen: the service object and the example controller whose GUI drives it.
using UnityEngine;

namespace Host
{
	public class HelpShiftExampleScene : HostScene
	{
		public override string Name { get { return "HelpShiftExample"; } }

		protected override void Build()
		{
			GameObject holder = new GameObject("HelpShiftExample");
			holder.SetActive(false);
			MBHelpShiftService service = holder.AddComponent<MBHelpShiftService>();
			HelpShiftExamplePrefabController controller = holder.AddComponent<HelpShiftExamplePrefabController>();
			Set(controller, "m_HelpShiftService", service);
			holder.SetActive(true);
		}
	}
}
