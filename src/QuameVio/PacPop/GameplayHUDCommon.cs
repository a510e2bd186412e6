/*
 * Drives the food-level HUD from the shooter's events. Init subscribes to the food count, combo,
 * booster stock, super meter and super button state events, fills the labels once and wires up the
 * buttons; OnDestroy unsubscribes. Init has to run before any button or label update, because
 * every handler reads m_shooter. The super button fires only when the level has a super, the game
 * allows clicks, the shooter has unlocked the button and the meter is full. Pause clicks are
 * passed on through PauseButtonClickEvent for the game to handle.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// HUD of a food level: food left, combo, super meter and button, the level's booster buttons
    /// with their stock, the pause button and a banner. Its buttons call the shooter's public
    /// methods.
    /// </summary>
    public class GameplayHUDCommon : BaseGameplayHUD
    {
        [SerializeField] private GameObject m_topHUD;
        [SerializeField] private GameObject m_bottomHUD;
        [SerializeField] private Text m_foodCountLabel;
        [SerializeField] private Text m_comboLabel;
        [SerializeField] private Transform m_foodIcon;
        [SerializeField] private ParticleSystem m_foodIconGlow;
        [SerializeField] private Transform m_superMeter;
        [SerializeField] private Slider m_superMeterSlider;
        [SerializeField] private GameObject m_superActiveArt;
        [SerializeField] private Button m_superButton;
        [SerializeField] private Button m_pauseButton;
        /// <summary>
        /// Three slots, matched by position to the level's InGameBooster1 to 3 and to booster IDs 1
        /// to 3.
        /// </summary>
        [SerializeField] private Button[] m_boosterButtons = new Button[3];
        [SerializeField] private Text[] m_boosterLabels = new Text[3];
        [SerializeField] private Text m_bannerLabel;
        [SerializeField] private float m_bannerTime = 2f;

        private FoodBubbleShooter m_shooter;
        /// <summary>
        /// Null when the level has no super; each meter update's type is compared with it.
        /// </summary>
        private SuperType? m_superType;
        /// <summary>
        /// Set from outside through AllowSuperButtonClick. It starts false, so the super button
        /// does nothing until the game allows it.
        /// </summary>
        private bool m_allowSuperButtonClick;
        /// <summary>
        /// Holds the shooter's last UpdateSuperButtonState value; it stays false until the first
        /// one arrives.
        /// </summary>
        private bool m_superButtonUnlocked;

        public event Action PauseButtonClickEvent;

        /// <summary>
        /// The level's super when it has one (a positive fill rate), otherwise null.
        /// </summary>
        public SuperType? hasSuperType
        {
            get { return m_superType; }
        }

        public bool AllowSuperButtonClick
        {
            set { m_allowSuperButtonClick = value; }
        }

        public Vector3 GetPacFriendHUDFlyToWorldLoc
        {
            get { return m_foodIcon.position; }
        }

        public override void Init(Camera uiCamera, BubbleShooter.BubbleShooter bubbleShooter)
        {
            base.Init(uiCamera, bubbleShooter);
            m_shooter = (FoodBubbleShooter)bubbleShooter;

            m_shooter.FoodBubbleCountUpdatedEvent += OnFoodCountUpdated;
            m_shooter.ComboChangeEvent += OnComboChanged;
            m_shooter.BoosterQuantityUpdatedEvent += OnBoosterQuantityUpdated;
            m_shooter.UpdateSuperCounterEvent += OnSuperCounterUpdated;
            m_shooter.UpdateSuperButtonState += OnSuperButtonStateUpdated;
            // Fills the labels now instead of waiting for the first event; combo 0 shows as x1
            // because of the clamp.
            OnFoodCountUpdated(m_shooter.FoodCount);
            OnComboChanged(0);

            PacPopLevelData levelData = m_shooter.PacPopLevelData;
            // A level gets a super only when it names a type and its SuperChompMatchCount is above
            // zero. ToEnum throws if the name is not a SuperType member.
            if (!string.IsNullOrEmpty(levelData.SuperType) && levelData.SuperChompMatchCount > 0)
            {
                m_superType = levelData.SuperType.ToEnum<SuperType>();
            }
            // The meter is hidden entirely on levels without a super.
            m_superMeter.gameObject.SetActive(m_superType != null);
            m_superButton.onClick.AddListener(OnSuperButtonClicked);
            m_pauseButton.onClick.AddListener(OnPauseButtonClicked);

            // The booster buttons call the shooter as the prefab's click lists do; a slot the level
            // leaves empty is hidden.
            string[] boosters = { levelData.InGameBooster1, levelData.InGameBooster2, levelData.InGameBooster3 };
            m_boosterButtons[0].onClick.AddListener(m_shooter.BoosterButton1Clicked);
            m_boosterButtons[1].onClick.AddListener(m_shooter.BoosterButton2Clicked);
            m_boosterButtons[2].onClick.AddListener(m_shooter.BoosterButton3Clicked);
            for (int i = 0; i < m_boosterButtons.Length; i++)
            {
                // A null or empty name hides the slot; the button keeps its listener, but an
                // inactive button receives no clicks.
                m_boosterButtons[i].gameObject.SetActive(!string.IsNullOrEmpty(boosters[i]));
            }
            ForceBoosterButtonsToUpdate();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // m_shooter is null if Init never ran, and then there is nothing to unsubscribe.
            if (m_shooter != null)
            {
                m_shooter.FoodBubbleCountUpdatedEvent -= OnFoodCountUpdated;
                m_shooter.ComboChangeEvent -= OnComboChanged;
                m_shooter.BoosterQuantityUpdatedEvent -= OnBoosterQuantityUpdated;
                m_shooter.UpdateSuperCounterEvent -= OnSuperCounterUpdated;
                m_shooter.UpdateSuperButtonState -= OnSuperButtonStateUpdated;
            }
        }

        /// <summary>
        /// Shows each booster's stock, marked while the booster is active.
        /// </summary>
        public void ForceBoosterButtonsToUpdate()
        {
            // IDs are one-based: ID 1 updates label 0, and so on up to the label array's length.
            for (int boosterID = 1; boosterID <= m_boosterLabels.Length; boosterID++)
            {
                OnBoosterQuantityUpdated(boosterID, m_shooter.GetBoosterQuantity(boosterID));
            }
        }

        public Vector3 GetSuperHUDLocation()
        {
            return m_superMeter.position;
        }

        public void SetSuperHUD(bool active)
        {
            m_superActiveArt.SetActive(active);
        }

        public void HideTopHUD(bool hide)
        {
            m_topHUD.SetActive(!hide);
        }

        public void HideBottomHUD(bool hide)
        {
            m_bottomHUD.SetActive(!hide);
        }

        public void HidePauseButton(bool hide)
        {
            m_pauseButton.gameObject.SetActive(!hide);
        }

        public void PlayHudIconGlowEffectForFlyTo()
        {
            m_foodIconGlow.Play();
        }

        public void ShowBanner(string text)
        {
            m_bannerLabel.text = text;
            m_bannerLabel.gameObject.SetActive(true);
            // Every call starts its own timer and none is stopped. A banner shown at 0 s and again
            // at 1.5 s with a 2 s banner time therefore hides at 2 s.
            StartCoroutine(HideBannerLater());
        }

        private IEnumerator HideBannerLater()
        {
            yield return new WaitForSeconds(m_bannerTime);
            m_bannerLabel.gameObject.SetActive(false);
        }

        private void OnFoodCountUpdated(int foodCount)
        {
            m_foodCountLabel.text = foodCount.ToString();
        }

        private void OnComboChanged(int combo)
        {
            // The multiplier is clamped to 1 through 5: combo 0 reads x1 and combo 7 reads x5.
            m_comboLabel.text = "x" + Mathf.Clamp(combo, 1, 5);
        }

        private void OnBoosterQuantityUpdated(int boosterID, int quantity)
        {
            // boosterID is one-based; an active booster with a stock of 2 reads "2 on".
            m_boosterLabels[boosterID - 1].text = quantity + (m_shooter.InGameBoosterActive(boosterID) ? " on" : "");
        }

        private void OnSuperCounterUpdated(SuperType type, float value)
        {
            // Updates for other super types are ignored, and when m_superType is null no update
            // matches.
            if (type == m_superType)
            {
                m_superMeterSlider.value = value;
            }
        }

        private void OnSuperButtonStateUpdated(bool unlocked)
        {
            m_superButtonUnlocked = unlocked;
        }

        /// <summary>
        /// A full meter fires the level's super, once per turn before the throw.
        /// </summary>
        private void OnSuperButtonClicked()
        {
            // All four checks must pass, and the shooter's meter value must reach 1.
            // m_superType.Value is read only after the null check.
            if (m_superType != null && m_allowSuperButtonClick && m_superButtonUnlocked && m_shooter.GetSuperCurrent(m_superType.Value) >= 1f)
            {
                m_shooter.ActivateSuper(m_superType.Value);
            }
        }

        private void OnPauseButtonClicked()
        {
            if (PauseButtonClickEvent != null)
            {
                PauseButtonClickEvent();
            }
        }
    }
}
