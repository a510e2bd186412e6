/*
 * Shows a territory-specific licence agreement popup and reports the player's choice through
 * CloseThisPopupEvent. Accepting sends true with the stored response, and rejecting sends false
 * with null. SetResponseEula must run before the popup is shown, because it fills the labels and
 * keeps the response that accepting later passes on. OnEnable wires the button listeners and
 * resets the agree checkbox, so the live accept button stays hidden until the box is ticked;
 * OnDisable removes the same listeners. The intro hooks play sounds, choose the full-text or
 * summary view from DisplayEULAOnly, and animate the summary scrollbar once the intro ends.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

using QuameVio.PacPop;
using QuameVio.ServerService;
using QuameVio.BubbleShooter;

public class EULAPopup : ConfirmCancelPopup
{
    #region Public Events
    /// <summary>
    /// Raised with true and the stored response on accept, and with false and null on reject; with
    /// no subscribers both handlers do nothing, so the popup stays open.
    /// </summary>
    public event Action<bool, TitleScreenController.CResponseEula> CloseThisPopupEvent;
    #endregion

    #region SerializeField
    [SerializeField]
    AudioClip openSFX;
    [SerializeField]
    AudioClip closeSFX;

    [SerializeField]
    GameObject m_eulaTextGO;
    [SerializeField]
    GameObject m_nonEulaTextGO;

    // Interactible Buttons
    [SerializeField]
    Button m_acceptButton;
    [SerializeField]
    Button m_acceptInactiveButton;
    [SerializeField]
    Button m_rejectButton;
    [SerializeField]
    Button m_supportButton;
    [SerializeField]
    Button m_showEULAButton;
    [SerializeField]
    Button m_closeEULAButton;
    [SerializeField]
    Button m_agreeCheck;
    [SerializeField]
    Button m_agreeUncheck;

    // Text Labels

    /// <summary>
    /// Texto de aceptación
    /// </summary>
    [SerializeField]
    TextWithEvents m_pTextAgreement;

    /// <summary>
    /// Texto de acuerdo del usuario
    /// </summary>
    [SerializeField]
    Text m_pTextShortEula;

    /// <summary>
    /// Scroll para el texto de acuerdo del usuario
    /// </summary>
    [SerializeField]
    Scrollbar m_pVScrollShortEula;

    /// <summary>
    /// Label para el acuerdo
    /// </summary>
    [SerializeField]
    Text m_pTextAgree;

    /// <summary>
    /// Label de continuar.
    /// </summary>
    [SerializeField]
    Text m_pTextContinue;

    /// <summary>
    /// Label de continuar (inactivo)
    /// </summary>
    [SerializeField]
    Text m_pTextContinueInactive;

    #endregion

    // variables
    bool m_displayEULAOnly;

    /// <summary>
    /// Eula Territory Dependent to show.
    /// </summary>
    TitleScreenController.CResponseEula m_pResponseEula;

    
    #region public Properties

    /// <summary>
    /// Mostrar solo el EULA dependiento del territorio ( al iniciar la app por primera vez)
    /// </summary>
    /// <value>The display EULA only.</value>
    public bool DisplayEULAOnly
    {
        get { return m_displayEULAOnly; }
        set { m_displayEULAOnly = value; }
    }

    /// <summary>
    /// Establecer el EULA dependiento del territorio a mostrar por el dialogo
    /// </summary>
    /// <param name="pResponseEula">Eula Territory Dependent</param>
    public void SetResponseEula(TitleScreenController.CResponseEula pResponseEula)
    {
        // Reads pResponseEula and its texts, so a null response or null texts object throws here;
        // the play label is shared by the active and inactive continue buttons.
        m_pTextShortEula.text = pResponseEula.texts.short_eula;
        m_pTextAgree.text = pResponseEula.texts.agree;
        m_pTextContinue.text = pResponseEula.texts.play;
        m_pTextContinueInactive.text = pResponseEula.texts.play;


        // Process texto EULA.
        string text = pResponseEula.texts.agreement;
        // Strips spaces before a closing '>' so the tags can be parsed; each Replace pass removes
        // only one space from a run of spaces, so the loop repeats until nothing changes.
        string text_without_spaces = text.Replace(" >", ">");

        // Example: "<b  >" becomes "<b >" after the first pass and "<b>" after the second, and the
        // next pass leaves it unchanged, which ends the loop.
        while (!text.Equals(text_without_spaces))
        {
            text = text_without_spaces;
            text_without_spaces = text.Replace(" >", ">");
        }

        // Reemplazar retorno de texto.
        text_without_spaces = text_without_spaces.Replace("<BR>", "\n");
        text_without_spaces = text_without_spaces.Replace("<br>", "\n");

        // Parsear texto de acuerdo
        m_pTextAgreement.ParseStringAndClean(text_without_spaces);
        // Kept for HandleAcceptButtonClick; if this method never ran, accepting sends null.
        m_pResponseEula = pResponseEula;
    }


    #endregion

    protected override void OnEnable()
    {
        base.OnEnable();

        // Listeners are added on every enable and removed in OnDisable, so a popup shown again and
        // again keeps one subscription per button.
        m_acceptButton.onClick.AddListener(HandleAcceptButtonClick);
        m_rejectButton.onClick.AddListener(HandleRejectButtonClick);
        m_supportButton.onClick.AddListener(HandlePrivacyPolicyClikced);
        m_showEULAButton.onClick.AddListener(HandleOpenEulaTextClick);
        m_closeEULAButton.onClick.AddListener(HandleCloseEulaTextClick);

        // El checkbox check primero debe estar activo
        m_agreeCheck.gameObject.SetActive(true);
        m_agreeUncheck.gameObject.SetActive(false);
        
        m_acceptButton.gameObject.SetActive(false);
        m_acceptInactiveButton.gameObject.SetActive(true);


        m_agreeCheck.onClick.AddListener(HandleCheckAgreeBox);
        m_agreeUncheck.onClick.AddListener(HandleUncheckAgreeBox);
    }

    public void ScrollToTop()
    {
    }


    /// <summary>
    /// Coroutine para hacer scroll
    /// </summary>
    protected IEnumerator CRScrollToTop()
    {
        // Waits half a second, then steps the scrollbar through 0, 0.25, 0.5 and 0.75 at
        // 0.05-second intervals before setting it to 1; the 0.05-second wait object is reused for
        // each step.
        yield return new WaitForSeconds(0.5f);
        WaitForSeconds wp01 = new WaitForSeconds(0.05f);
        for(float i = 0; i < 1f; i += 0.25f)
        {
            yield return wp01;
            m_pVScrollShortEula.value = i;
        }

        m_pVScrollShortEula.value = 1;
    }

    protected override void OnIntroEnd()
    {
        base.OnIntroEnd();
        // Started only after the base intro finishes, so the scroll runs on the visible summary
        // text.
        StartCoroutine(CRScrollToTop());

    }


    protected override void OnIntroStart()
    {
        AudioManager.instance.PlaySoundEffect(openSFX);
        base.OnIntroStart();
        // In EULA-only mode the full agreement opens at once through the customer-service service;
        // otherwise the summary view is shown.
        if (DisplayEULAOnly)
        {
            HandleOpenEulaTextClick();
        }
        else
        {
            HandleCloseEulaTextClick();
        }
    }

    protected override void OnOutroStart()
    {
        base.OnOutroStart();
        AudioManager.instance.PlaySoundEffect(closeSFX);
    }

    protected override void OnDisable()
    {
        m_acceptButton.onClick.RemoveListener(HandleAcceptButtonClick);
        m_rejectButton.onClick.RemoveListener(HandleRejectButtonClick);
        m_supportButton.onClick.RemoveListener(HandlePrivacyPolicyClikced);
        m_showEULAButton.onClick.RemoveListener(HandleOpenEulaTextClick);
        m_closeEULAButton.onClick.RemoveListener(HandleCloseEulaTextClick);

        m_agreeCheck.onClick.RemoveListener(HandleCheckAgreeBox);
        m_agreeUncheck.onClick.RemoveListener(HandleUncheckAgreeBox);

        base.OnDisable();
    }

    /// <summary>
    /// Sends the response stored by SetResponseEula. This is also reached from OnConfirmClicked
    /// and, in EULA-only mode, from closing the EULA text.
    /// </summary>
    void HandleAcceptButtonClick()
    {
        if (CloseThisPopupEvent != null)
        {
            CloseThisPopupEvent(true , m_pResponseEula);
        }
    }

    void HandleRejectButtonClick()
    {
        if (CloseThisPopupEvent != null)
        {
            CloseThisPopupEvent(false , null);
        }
    }

    void HandleCloseEulaTextClick()
    {
        /// if we just want to show the EULA Only from the main screen, we should close the popup
        if (DisplayEULAOnly)
        {
            HandleAcceptButtonClick();
        }
        else
        {
            // Hides the full-text panel and shows the summary panel.
            m_eulaTextGO.SetActive(false);
            m_nonEulaTextGO.SetActive(true);
        }
    }

    /// <summary>
    /// Clicking the visible check button swaps it for the uncheck button and replaces the inactive
    /// accept button with the live one; HandleUncheckAgreeBox reverses all four toggles.
    /// </summary>
    void HandleCheckAgreeBox()
    {
        m_agreeCheck.gameObject.SetActive(false);
        m_agreeUncheck.gameObject.SetActive(true);
        m_acceptButton.gameObject.SetActive(true);
        m_acceptInactiveButton.gameObject.SetActive(false);
    }

    void HandleUncheckAgreeBox()
    {
        m_agreeCheck.gameObject.SetActive(true);
        m_agreeUncheck.gameObject.SetActive(false);
        m_acceptButton.gameObject.SetActive(false);
        m_acceptInactiveButton.gameObject.SetActive(true);
    }

    void HandleOpenEulaTextClick()
    {
        // Asks the customer-service service from the service loader singleton to show the
        // agreement; this does not change this popup's panels.
        Utils.MBSingleton<BaseServiceLoader>.Get.GetService<PacManCustomerServiceService>().ShowEula();
    }

    /// <summary>
    /// The base close action is routed to rejection, so closing reports false with a null response.
    /// </summary>
    protected override void OnCloseClicked()
    {
        HandleRejectButtonClick();
    }

    protected override void OnConfirmClicked()
    {
        HandleAcceptButtonClick();
    }


    void HandlePrivacyPolicyClikced()
    {
        Utils.MBSingleton<BaseServiceLoader>.Get.GetService<PacManCustomerServiceService>().ShowPrivacyPolicy();
    }
} // cls EULAPopup
