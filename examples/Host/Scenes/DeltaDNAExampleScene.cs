// The DeltaDNA SDK test screen: the service object and the example controller whose GUI drives it.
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
			Set(controller, "m_deltaDNAService", service);
			holder.SetActive(true);
		}
	}
}
