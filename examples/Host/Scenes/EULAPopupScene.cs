// The EULA popup as the title screen opens it: the popup prefab (texts, checkbox, accept and
// reject buttons, EULA page, scrollbar), filled with the territory's EULA response and shown.
// Options: territory=EU|US|JP (default US) picks the response, eulaOnly=true shows the EULA-only
// mode. Buttons: AgreeCheck, AgreeUncheck, Accept, Reject, Close, ShowEula, Privacy, CloseEula.
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QuameVio.PacPop;

namespace Host
{
	/// <summary>
	/// Recreates the title screen's EULA popup on its own. Build wires every text, button and
	/// scrollbar field while the root is inactive, activates it, and then waits for the
	/// scene-loaded event. ShowPopup runs once from that event: it reads the mode and territory
	/// options, fills the popup, subscribes to its close event and opens it. Print lists the active
	/// buttons, then the base output, then each scrollbar's value.
	/// </summary>
	public class EULAPopupScene : HostScene
	{
		public override string Name { get { return "EULAPopup"; } }

		/// <summary>
		/// Each row holds the territory, short EULA, agree label, play label and agreement text.
		/// Response maps indexes 1 to 4 onto CTexts, so a new row must keep that order.
		/// </summary>
		static readonly string[][] s_territoryTexts =
		{
			new[] { "US", "Please read and accept the terms before you play.", "I agree", "PLAY",
				"TERMS OF USE<BR>By playing you accept the <a href=\"eula\" >Terms of Use</a><br>and the <a href=\"privacy\"  >Privacy Policy</a>." },
			new[] { "EU", "Bitte lies und akzeptiere die Bedingungen.", "Ich stimme zu", "SPIELEN",
				"NUTZUNGSBEDINGUNGEN<BR>Mit dem Spielen akzeptierst du die <a href=\"eula\" >Nutzungsbedingungen</a><br>und die <a href=\"privacy\" >Datenschutzerklaerung</a>." },
			new[] { "JP", "Riyou kiyaku wo yonde kudasai.", "Doui suru", "PUREI",
				"RIYOU KIYAKU<BR><a href=\"eula\">Kiyaku</a> to <a href=\"privacy\">Puraibashii porishii</a>." },
		};

		public static TitleScreenController.CResponseEula Response(string territory)
		{
			// First throws InvalidOperationException for a territory with no row. Only US, EU and
			// JP are accepted.
			string[] texts = s_territoryTexts.First(t => t[0] == territory);
			return new TitleScreenController.CResponseEula()
			{
				texts = new TitleScreenController.CTexts() { short_eula = texts[1], agree = texts[2], play = texts[3], agreement = texts[4] }
			};
		}

		protected override void Build()
		{
			// What the title screen started: the services (with the support pages) and the audio manager.
			BlankScene.BuildServices(null).AddComponent<PacManCustomerServiceService>();
			new GameObject("AudioManager").AddComponent<AudioManager>();

			GameObject root = new GameObject("EULAPopup");
			// The root stays inactive while its fields are written, so the popup's start-up code,
			// which Unity runs on activation, sees all of them.
			root.SetActive(false);
			root.AddComponent<Animator>();
			EULAPopup popup = root.AddComponent<EULAPopup>();
			HostScene.Set(popup, "openSFX", AudioClip.Create("popup_open", 0.5f));
			HostScene.Set(popup, "closeSFX", AudioClip.Create("popup_close", 0.5f));

			GameObject eulaText = Child(root, "EulaText");
			GameObject nonEulaText = Child(root, "NonEulaText");
			// The non-EULA group starts hidden. Which group shows is left to the popup once it is
			// filled and opened.
			nonEulaText.SetActive(false);
			HostScene.Set(popup, "m_eulaTextGO", eulaText);
			HostScene.Set(popup, "m_nonEulaTextGO", nonEulaText);

			// The agreement text carries the links named "eula" and "privacy" taken from the
			// territory row.
			HostScene.Set(popup, "m_pTextAgreement", Child(eulaText, "Agreement").AddComponent<TextWithEvents>());
			HostScene.Set(popup, "m_closeEULAButton", Child(eulaText, "CloseEula").AddComponent<Button>());

			HostScene.Set(popup, "m_pTextShortEula", Child(nonEulaText, "ShortEula").AddComponent<Text>());
			HostScene.Set(popup, "m_pVScrollShortEula", Child(nonEulaText, "ShortEulaScrollbar").AddComponent<Scrollbar>());
			HostScene.Set(popup, "m_agreeCheck", Child(nonEulaText, "AgreeCheck").AddComponent<Button>());
			HostScene.Set(popup, "m_agreeUncheck", Child(nonEulaText, "AgreeUncheck").AddComponent<Button>());
			HostScene.Set(popup, "m_pTextAgree", Child(nonEulaText, "AgreeLabel").AddComponent<Text>());
			GameObject accept = Child(nonEulaText, "Accept");
			HostScene.Set(popup, "m_acceptButton", accept.AddComponent<Button>());
			HostScene.Set(popup, "m_pTextContinue", Child(accept, "AcceptLabel").AddComponent<Text>());
			GameObject acceptInactive = Child(nonEulaText, "AcceptInactive");
			HostScene.Set(popup, "m_acceptInactiveButton", acceptInactive.AddComponent<Button>());
			HostScene.Set(popup, "m_pTextContinueInactive", Child(acceptInactive, "AcceptInactiveLabel").AddComponent<Text>());
			HostScene.Set(popup, "m_rejectButton", Child(nonEulaText, "Reject").AddComponent<Button>());
			HostScene.Set(popup, "m_supportButton", Child(nonEulaText, "Privacy").AddComponent<Button>());
			HostScene.Set(popup, "m_showEULAButton", Child(nonEulaText, "ShowEula").AddComponent<Button>());
			HostScene.Set(popup, "m_closeButton", Child(root, "Close").AddComponent<Button>());

			root.SetActive(true);
			m_popup = popup;
			// Filling and opening wait for the scene-loaded event instead of running here inside
			// Build.
			SceneManager.sceneLoaded += ShowPopup;
		}

		EULAPopup m_popup;

		/// <summary>
		/// The title screen's part once the scene is up: fill the popup with the territory's
		/// response, listen to it and show it.
		/// </summary>
		void ShowPopup(Scene scene, LoadSceneMode mode)
		{
			// Unsubscribing first means a later scene load does not fill and open the popup a
			// second time.
			SceneManager.sceneLoaded -= ShowPopup;
			// Only the exact string "true" selects EULA-only mode; any other value shows the full
			// popup.
			m_popup.DisplayEULAOnly = Option("eulaOnly", "false") == "true";
			m_popup.SetResponseEula(Response(Option("territory", "US")));
			// After printing, the handler closes the popup itself. The response appears as its
			// play label, or as "null" when none is passed.
			m_popup.CloseThisPopupEvent += (accepted, response) =>
			{
				Console.WriteLine("CloseThisPopupEvent accepted=" + accepted + " response=" + (response == null ? "null" : response.texts.play));
				m_popup.isOn = false;
			};
			m_popup.isOn = true;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		public override void Print()
		{
			// Only buttons in active hierarchies are listed. The list therefore shows which group
			// and which checkbox state the mode and the last click left visible.
			foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.gameObject.activeInHierarchy))
			{
				Console.WriteLine("[button] " + button.gameObject.name);
			}
			base.Print();
			// Scrollbar values come after the base output, so the position of the short EULA's
			// text can be checked after a scroll.
			foreach (Scrollbar scrollbar in UnityEngine.Object.FindObjectsOfType<Scrollbar>())
			{
				Console.WriteLine("[scrollbar] " + scrollbar.gameObject.name + ": " + scrollbar.value);
			}
		}
	}
}
