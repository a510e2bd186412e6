/*
 * Runs each example scene with its GUI clicks, given as one pipe-separated string. It checks that
 * the service's init line is logged and comes before the answer to the clicks.
 */
using Xunit;

namespace Game.Tests
{
	public class SdkExampleTests
	{
		[Theory]
		[InlineData("AdjustExample", "gui:Send Event Test", "Attribution stand-in: init app token YOUR_APP_TOKEN", "Attribution stand-in: event ammoFired ammoType=bullet, chapter=1, level=1")]
		[InlineData("DeltaDNAExample", "gui:Send Event Test|gui:Send Event Test|gui:Upload events", "Analytics SDK stand-in: init environment key YOUR_ENVIRONMENT_KEY", "Analytics SDK stand-in: upload of 2 queued events")]
		[InlineData("HelpShiftExample", "gui:ShowFAQ", "Support SDK stand-in: init api key appKey, domain appDomain, app id appID", "Support SDK stand-in: show FAQ")]
		public void ClicksReachTheServiceStandIn(string scene, string steps, string init, string answer)
		{
			// Scene and steps are joined and split on '|' into the argument list the run takes.
			string text = HostRun.Run((scene + "|" + steps).Split('|'));
			Assert.Contains(init, text);
			Assert.Contains(answer, text);
			Assert.True(text.IndexOf(init) < text.IndexOf(answer));
		}
	}
}
