// The EULA popup as the title screen opens it: the popup prefab (texts, checkbox, accept and
// reject buttons, EULA page, scrollbar), filled with the territory's EULA response and shown.
// Options: territory=EU|US|JP (default US) picks the response, eulaOnly=true shows the EULA-only
// mode. Buttons: AgreeCheck, AgreeUncheck, Accept, Reject, Close, ShowEula, Privacy, CloseEula.
using System;
using System.Linq;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;

using QuameVio.BubbleShooter;

namespace Host
{
	public class EULAPopupScene : HostScene
	{
		public override string Name { get { return "EULAPopup"; } }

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
			string[] texts = s_territoryTexts.First(t => t[0] == territory);
			return new TitleScreenController.CResponseEula()
			{
				texts = new TitleScreenController.CTexts() { short_eula = texts[1], agree = texts[2], play = texts[3], agreement = texts[4] }
			};
		}

		protected override void Build()
		{
			// TODO services

			GameObject root = new GameObject("EULAPopup");
			root.SetActive(false);
			root.AddComponent<Animator>();
			EULAPopup popup = root.AddComponent<EULAPopup>();

			GameObject eulaText = Child(root, "EulaText");
			GameObject nonEulaText = Child(root, "NonEulaText");
			nonEulaText.SetActive(false);
			WorldMapNewScene.Set(popup, "m_eulaTextGO", eulaText);
			WorldMapNewScene.Set(popup, "m_nonEulaTextGO", nonEulaText);

			WorldMapNewScene.Set(popup, "m_pTextAgreement", Child(eulaText, "Agreement").AddComponent<TextWithEvents>());
			WorldMapNewScene.Set(popup, "m_closeEULAButton", Child(eulaText, "CloseEula").AddComponent<Button>());

			WorldMapNewScene.Set(popup, "m_pTextShortEula", Child(nonEulaText, "ShortEula").AddComponent<Text>());
			WorldMapNewScene.Set(popup, "m_pVScrollShortEula", Child(nonEulaText, "ShortEulaScrollbar").AddComponent<Scrollbar>());
			WorldMapNewScene.Set(popup, "m_agreeCheck", Child(nonEulaText, "AgreeCheck").AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_agreeUncheck", Child(nonEulaText, "AgreeUncheck").AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_pTextAgree", Child(nonEulaText, "AgreeLabel").AddComponent<Text>());
			GameObject accept = Child(nonEulaText, "Accept");
			WorldMapNewScene.Set(popup, "m_acceptButton", accept.AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_pTextContinue", Child(accept, "AcceptLabel").AddComponent<Text>());
			GameObject acceptInactive = Child(nonEulaText, "AcceptInactive");
			WorldMapNewScene.Set(popup, "m_acceptInactiveButton", acceptInactive.AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_pTextContinueInactive", Child(acceptInactive, "AcceptInactiveLabel").AddComponent<Text>());
			WorldMapNewScene.Set(popup, "m_rejectButton", Child(nonEulaText, "Reject").AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_supportButton", Child(nonEulaText, "Privacy").AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_showEULAButton", Child(nonEulaText, "ShowEula").AddComponent<Button>());
			WorldMapNewScene.Set(popup, "m_closeButton", Child(root, "Close").AddComponent<Button>());

			root.SetActive(true);

			// The title screen's part: fill the popup with the territory's response, listen and show it.
			popup.DisplayEULAOnly = Option("eulaOnly", "false") == "true";
			popup.SetResponseEula(Response(Option("territory", "US")));
			popup.CloseThisPopupEvent += (accepted, response) =>
				Console.WriteLine("CloseThisPopupEvent accepted=" + accepted + " response=" + (response == null ? "null" : response.texts.play));
			popup.isOn = true;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		public override void Print()
		{
			foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.gameObject.activeInHierarchy))
			{
				Console.WriteLine("[button] " + button.gameObject.name);
			}
			base.Print();
			TextWithEvents agreement = UnityEngine.Object.FindObjectsOfType<TextWithEvents>().FirstOrDefault();
			if (agreement != null)
			{
				Console.WriteLine("[links] " + string.Join(", ", agreement.links.Select(l => l.words + " -> " + l.target)));
			}
			foreach (Scrollbar scrollbar in UnityEngine.Object.FindObjectsOfType<Scrollbar>())
			{
				Console.WriteLine("[scrollbar] " + scrollbar.gameObject.name + ": " + scrollbar.value);
			}
		}
	}
}
