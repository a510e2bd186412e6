// The DeltaDNA SDK test screen: the service object and the example controller whose GUI drives it.
using System;
using System.Reflection;

using UnityEngine;

namespace Host
{
	public class DeltaDNAExampleScene : HostScene
	{
		public override string Name { get { return "DeltaDNAExample"; } }

		protected override void Build()
		{
			GameObject holder = new GameObject("DeltaDNAExample");
			holder.SetActive(false);
			MBDeltaDNAService service = holder.AddComponent<MBDeltaDNAService>();
			DeltaDNAExamplePrefabController controller = holder.AddComponent<DeltaDNAExamplePrefabController>();
			typeof(DeltaDNAExamplePrefabController).GetField("m_deltaDNAService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, service);
			holder.SetActive(true);
		}
	}
}
