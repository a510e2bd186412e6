using Xunit;

namespace Game.Tests
{
	public class StoreTests
	{
		static string RunScene(params string[] args)
		{
			// A fresh start of the program: the service MBIAPService picks is kept in a static.
			return HostRun.RunProgram(args);
		}

		[Fact]
		public void StubStoreAnswersInitAndPurchaseAfterItsDelay()
		{
			string output = RunScene("IAPExample", "useStub=true", "gui:Init Purchase", "seconds:1", "print:", "seconds:1", "gui:Buy Test", "seconds:1", "print:", "seconds:1");

			// Each print shows the labels 1 s after a click; the last one, 2 s after the purchase click.
			string[] prints = output.Split("> print:");
			string last = output.Substring(output.LastIndexOf("> seconds:1"));
			Assert.Contains("[label] InitService() running now", prints[1]);
			Assert.Contains("[label] InitService() done. - True", prints[2]);
			Assert.Contains("[label] Running right now", prints[2].Substring(0, prints[2].IndexOf("> seconds")));
			Assert.Contains("[label] Result = True", last);
			Assert.Contains("TransactionId=test_12345", output);
		}

		[Fact]
		public void AppStoreStandInAnswersUnpaid()
		{
			string output = RunScene("IAPExample", "useStub=false", "gui:Init Purchase", "frames:2", "gui:Buy Test", "frames:2");

			Assert.Contains("[label] InitService() done. - True", output);
			Assert.Contains("[label] Result = False", output);
			Assert.Contains("State=Failed", output);
		}
	}
}
