// The HelpShift SDK test screen: the service object and the example controller whose GUI drives it.
using System;
using System.Reflection;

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
			typeof(HelpShiftExamplePrefabController).GetField("m_HelpShiftService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, service);
			holder.SetActive(true);
		}
	}
}
