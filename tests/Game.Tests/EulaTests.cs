/*
 * Opens the EULA popup in the host with chosen settings, presses its buttons and checks the texts
 * it fills, which buttons are active, the pages it opens and what it reports on closing. Shown
 * searches all live buttons by object name, so the checks read the scene as the last run left it.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class EulaTests
	{
		static bool Shown(string name)
		{
			// A button counts only when active in the hierarchy, so a hidden parent hides it too.
			return UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.gameObject.name == name && b.gameObject.activeInHierarchy);
		}

		[Fact]
		public void TextsFilledAndAcceptReturnsTheResponse()
		{
			// The EU territory selects the German texts checked below. The response sent on accept
			// equals the accept label's text here.
			string output = HostRun.Run("EULAPopup", "territory=EU", "seconds:1", "button:AgreeCheck", "button:Accept");

			Assert.Contains("[text] ShortEula: Bitte lies und akzeptiere die Bedingungen.", output);
			Assert.Contains("[text] AcceptLabel: SPIELEN", output);
			Assert.Contains("CloseThisPopupEvent accepted=True response=SPIELEN", output);
		}

		[Fact]
		public void CheckboxEnablesAccept()
		{
			// Three separate runs: unchecked, checked, then checked and unchecked again. Each
			// click swaps which button of a pair is shown.
			HostRun.Run("EULAPopup", "seconds:1");
			Assert.True(Shown("AcceptInactive"));
			Assert.False(Shown("Accept"));

			HostRun.Run("EULAPopup", "seconds:1", "button:AgreeCheck");
			Assert.True(Shown("Accept"));
			Assert.True(Shown("AgreeUncheck"));
			Assert.False(Shown("AcceptInactive"));

			HostRun.Run("EULAPopup", "seconds:1", "button:AgreeCheck", "button:AgreeUncheck");
			Assert.False(Shown("Accept"));
			Assert.True(Shown("AgreeCheck"));
		}

		[Fact]
		public void RejectGivesNoResponse()
		{
			// Rejecting closes with accepted false and a null response.
			Assert.Contains("CloseThisPopupEvent accepted=False response=null", HostRun.Run("EULAPopup", "seconds:1", "button:Reject"));
		}

		[Fact]
		public void EulaOnlyAcceptsWhenTheEulaCloses()
		{
			// In eula-only mode closing the EULA accepts right away, with no checkbox step.
			string output = HostRun.Run("EULAPopup", "eulaOnly=true", "territory=EU", "seconds:1", "print", "button:CloseEula");

			// " >" collapsed, <BR> and <br> turned into new lines, the link tags dropped from the shown words.
			Assert.Contains("[text] Agreement: NUTZUNGSBEDINGUNGEN\nMit dem Spielen akzeptierst du die Nutzungsbedingungen\nund die Datenschutzerklaerung.", output);
			Assert.Contains("show EULA page", output);
			Assert.Contains("CloseThisPopupEvent accepted=True response=SPIELEN", output);
		}

		[Fact]
		public void EulaAndPrivacyButtonsOpenTheSupportPages()
		{
			string output = HostRun.Run("EULAPopup", "seconds:1", "button:ShowEula", "button:Privacy");

			Assert.Contains("show EULA page", output);
			Assert.Contains("show privacy policy page", output);
			Assert.DoesNotContain("CloseThisPopupEvent", output);
		}

		[Fact]
		public void ScrollbarEndsAtOneAfterTheIntro()
		{
			HostRun.Run("EULAPopup");
			Scrollbar scrollbar = UnityEngine.Object.FindObjectOfType<Scrollbar>();
			// The scrollbar starts at 0 and rests at 1 once 60 more frames have run.
			Assert.Equal(0f, scrollbar.value);

			Host.Program.Frames(60);
			Assert.Equal(1f, scrollbar.value);
		}
	}
}
