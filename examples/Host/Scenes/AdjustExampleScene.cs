// The Adjust SDK test screen: the service object and the example controller whose GUI drives it.
using UnityEngine;

namespace Host
{
	public class AdjustExampleScene : HostScene
	{
		public override string Name { get { return "AdjustExample"; } }

		protected override void Build()
		{
			GameObject holder = new GameObject("AdjustExample");
			holder.SetActive(false);
			MBAdjustService service = holder.AddComponent<MBAdjustService>();
			AdjustExamplePrefabController controller = holder.AddComponent<AdjustExamplePrefabController>();
			Set(controller, "m_AdjustService", service);
			holder.SetActive(true);
		}
	}
}
