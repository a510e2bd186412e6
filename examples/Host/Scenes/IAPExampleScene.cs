// The in-app purchase test screen: one object holding MBIAPService and the IAPExample GUI wired to it.
// Option useStub=true|false picks the editor stub store or the app store (default false).
using UnityEngine;

namespace Host
{
	public class IAPExampleScene : HostScene
	{
		public override string Name { get { return "IAPExample"; } }

		protected override void Build()
		{
			GameObject holder = new GameObject("IAPExample");
			holder.SetActive(false);
			MBIAPService service = holder.AddComponent<MBIAPService>();
			service.m_useStub = bool.Parse(Option("useStub", "false"));
			IAPExample example = holder.AddComponent<IAPExample>();
			example.m_iapService = service;
			holder.SetActive(true);
		}
	}
}
