// The Adjust SDK test screen: the service object and the example controller whose GUI drives it.
using System;
using System.Reflection;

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
			typeof(AdjustExamplePrefabController).GetField("m_AdjustService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, service);
			holder.SetActive(true);
		}
	}
}
