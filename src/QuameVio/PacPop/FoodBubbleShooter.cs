/*
 * Runs a bubble-shooter level on top of the base shooter. Food bubbles on the board must be
 * cleared to win, and running out of queued bubbles loses. Load and the board callbacks (added,
 * popped, dropped, removed, landed, thrown) keep food counters, ground-pet icons and a per-type
 * super meter in step with the board. StartTurnSequence and EndTurnSequence reset the per-turn
 * flags, apply the pre-game boosters and update a combo that multiplies scores. Activating a super
 * inserts a bubble into the queue and plays a transform animation; when it ends, SuperActivated
 * hides replaceable board bubbles behind power pellets tracked in PowerPelletDict, and
 * SuperDeactivated or a pellet's pop puts them back. The static ReplacingBubbles flag is held true
 * during those swaps so that the food counters ignore the board churn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    public class FoodBubbleShooter : PlaymakerBubbleShooter
    {
        /// <summary>
        /// Set from outside; PacAnimDoneCallBack uses it only when it is an ActualGame, to show the
        /// pre-game booster banner.
        /// </summary>
        [HideInInspector]
        public Game m_game;

        /// <summary>
        /// Filled in OnBubbleAddedOnBoard and walked by the win, lose and second-chance sequences
        /// to make the pets react. Entries are not removed in this class, so every loop over it
        /// skips null entries.
        /// </summary>
        [SerializeField] private List<PacFoodBubble> m_pacFoodBubbles = new List<PacFoodBubble>();

        [SerializeField] private AudioClip m_loseSFX;
        [SerializeField] private AudioClip m_introSFX;
        [SerializeField] private AudioClip m_superEnd;
        /// <summary>
        /// Exposed through PetsDropZone and handed to each popped food bubble's CreateGroundPet as
        /// the landing area for its pet.
        /// </summary>
        [SerializeField] private PacPetsDropZone m_petsDropZone;

        /// <summary>
        /// Played by SuperActivated once the board bubbles have been swapped for pellets.
        /// </summary>
        [SerializeField]
        protected AudioClip m_superStart;

        /// <summary>
        /// Drives the character animations and the bubble-count and timeout checks; StartGame must
        /// call its Init before any other member is used.
        /// </summary>
        [SerializeField]
        protected PacAnimBubbleShooterExtension m_pacAnimBubbleShooterExtension;
        private PacPopLevelData m_pacPopLevelData;
        private TutorialService m_tutorialService;
        /// <summary>
        /// Keeps the CheckSuperDirection loop running. SuperActiveAnimationFinished sets it, and
        /// OnBubbleThrown clears it when a super bubble is thrown, which ends the loop.
        /// </summary>
        private bool superDirectionCheck;
        /// <summary>
        /// Together with m_bubblesPoppedThisTurn, this is reset in StartTurnSequence, raised in
        /// OnBubblePopped and read by EndTurnSequence to decide the combo.
        /// </summary>
        private bool m_haveBubblesPoppedThisTurn;
        /// <summary>
        /// Its bubbleType picks the pellet prefab used by SuperActivated when it is above zero;
        /// otherwise BubbleDatabase.POWER_PELLET is used.
        /// </summary>
        public BaseBubble m_powerPelletBubble;
        public AudioDatabase m_audioDatabase;
        /// <summary>
        /// Static, so it is shared by every shooter instance. SuperActivated and SuperDeactivated
        /// hold it true while they move bubbles between board layers, and AddFoodIfFood and
        /// RemoveFoodIfFood return early while it is set, so the swaps leave the food counts
        /// unchanged.
        /// </summary>
        public static bool ReplacingBubbles;
        private bool m_isBonusModeEnabled;
        /// <summary>
        /// While true, BoosterButton1Clicked ignores clicks; OnBubbleThrown clears it when a
        /// RainbowBubble is thrown.
        /// </summary>
        private bool m_rainbowBubbleFromSecondChance;
        /// <summary>
        /// Makes the first pre-game rainbow replace queue slot 0 and every later one replace slot
        /// 1.
        /// </summary>
        private bool m_rainbowQueueFirstBubbleReplaced;
        private bool m_superActive;
        private SuperType m_superActiveType;
        private GameType m_curGameMode;
        /// <summary>
        /// One floating score text per pachinko id. Further bounces on the same pachinko add to
        /// that text until its AnimationEndEvent removes the entry.
        /// </summary>
        private Dictionary<int, IScoreTextEffect> m_scoreTextEffectDict = new Dictionary<int, IScoreTextEffect>();
        /// <summary>
        /// A HashSet, so adding the same pre-game booster twice has no extra effect.
        /// </summary>
        private HashSet<BoosterType.EditorBoosterTypesPreGame> m_activePregameBoosters = new HashSet<BoosterType.EditorBoosterTypesPreGame>();
        /// <summary>
        /// Pet icons created inactive, one per food bubble added to the board, and handed out in
        /// creation order by UpdateIfFoodBubblePopped.
        /// </summary>
        private List<GameObject> m_groundPets = new List<GameObject>();

        /// <summary>
        /// Bubble type ids looked up in bubbleDatabase. ActivateSuper maps SuperChomp, SplitChomp,
        /// BounceChomp and LineChomp to the first four of these ids.
        /// </summary>
        private const int SUPER_CHOMP_ID = 46;
        private const int SPLIT_CHOMP_ID = 58;
        private const int BOUNCE_CHOMP_ID = 64;
        private const int LINE_CHOMP_ID = 9;
        private const int CHAMP_MODE_POWER_PELLET_ID = 60;
        /// <summary>
        /// Type id of the bubble the Rainbow booster and the pre-game RainbowPellet put into the
        /// queue; IsRainbowBoosterFromRainbowPellet compares against it.
        /// </summary>
        private const int RAINBOW_BUBBLE = 68;
        private const int SUPER_BLAST_BUBBLE = 69;
        /// <summary>
        /// Number of landings the infinite aim line lasts after the SuperAim booster;
        /// OnBubbleLandedOnBoard counts them down.
        /// </summary>
        private const int AIM_LINE_THROWS = 3;
        /// <summary>
        /// Counts the pets made in OnBubbleAddedOnBoard, and groundPetIndex is the next one to hand
        /// out. Together they bound the index into m_groundPets.
        /// </summary>
        private int numberOfGroundPetsCreated;
        private int groundPetIndex;
        /// <summary>
        /// Written only through the combo property, which keeps it in 0 to 5.
        /// </summary>
        private int m_combo;
        /// <summary>
        /// Two pairs of food counters. AddFoodIfFood puts food found at Load into FoodCount and
        /// FoodCountMax, and food added to the board later into the segment pair. RemoveFoodIfFood
        /// lowers both FoodCountSegment and FoodCount. IsGameWon reads only FoodCountSegment.
        /// </summary>
        private int m_foodCountSegment;
        private int m_foodCountMaxSegment;
        private int m_foodCount;
        private int m_foodCountMax;
        private int m_bubblesPoppedThisTurn;
        /// <summary>
        /// Counts turn starts; HandleTurnStartEvent fires the tutorial's second-turn event when it
        /// reaches 2.
        /// </summary>
        private int m_numberOfTurns;
        private int m_remainingAimLineThrows;
        /// <summary>
        /// Set on the first PacColoredBubble added to the board, so the pop-effect pool is filled
        /// only once.
        /// </summary>
        protected bool popEffectsArePreloaded;
        /// <summary>
        /// Read by EndTurnSequence: when exactly one bubble popped in a turn, the combo is kept
        /// only if this is true.
        /// </summary>
        protected bool m_haveGhostsPoppedThisTurn;
        /// <summary>
        /// Offset added to a bubble's layer while a super hides it. A bubble on layer 2 is parked
        /// on 668, and RestoreVisual subtracts the offset again to get 2 back.
        /// </summary>
        protected const int HIDE_BUBBLES_LAYER = 666;
        /// <summary>
        /// Holds the active bubble's color before a Rainbow or SuperBlast replacement, so an undo
        /// can restore it. CanUseBooster keeps the two boosters from being active at once, which
        /// keeps this single slot from being overwritten.
        /// </summary>
        private BubbleColorMask m_replacedBubbleColor = BubbleColorMask.blue;
        /// <summary>
        /// Turn cycle for the pre-game boosters. -1 means no turn has started yet; after that
        /// HandlePregameRainbowBooster cycles it through 0 to 5.
        /// </summary>
        private int m_rainbowBoosterTracker = -1;
        /// <summary>
        /// The replaced bubble type while the Rainbow or SuperBlast booster is active, or -1 when
        /// it is not. InGameBoosterActive reads these values to decide whether a click activates or
        /// undoes the booster.
        /// </summary>
        private int m_replacedForRainbowBubble = -1;
        private int m_replacedForSuperBlastBubble = -1;
        /// <summary>
        /// Booster stock used only when SaveService is null. GetBoosterQuantity seeds each id with
        /// 99 on first read.
        /// </summary>
        protected Dictionary<int, int> m_editorOnlyBoosterQuantity = new Dictionary<int, int>();
        /// <summary>
        /// Analytics tallies per booster id. Undoing a booster records -1 in m_usedBoosters, so the
        /// totals are net values.
        /// </summary>
        protected Dictionary<int, int> m_purchasedBoosters = new Dictionary<int, int>();
        protected Dictionary<int, int> m_usedBoosters = new Dictionary<int, int>();
        /// <summary>
        /// Super fill rate per type, from level data; a rate of 0 or no entry means that super is
        /// not on the level.
        /// </summary>
        protected Dictionary<SuperType, float> m_superFillRate = new Dictionary<SuperType, float>();
        /// <summary>
        /// Current super meter per type, kept in 0 to 1 by CheckSuperCurrentLimit.
        /// </summary>
        protected Dictionary<SuperType, float> m_currentSuperValues = new Dictionary<SuperType, float>();
        /// <summary>
        /// Per-type flag limiting direct pops to one meter fill per turn; UpdateSuperBubbleCounter
        /// sets it and StartTurnSequence clears it.
        /// </summary>
        protected Dictionary<SuperType, bool> m_didScoreThisTurn = new Dictionary<SuperType, bool>();
        /// <summary>
        /// Maps each pellet placed by SuperActivated to the board bubble hidden beneath it, so
        /// RestoreVisual can put that bubble back.
        /// </summary>
        protected Dictionary<SuperPowerPellet, IBubble> PowerPelletDict = new Dictionary<SuperPowerPellet, IBubble>();
        /// <summary>
        /// Bubbles that implement IHandlePacSuperSpecialCase, gathered when a super starts so
        /// SuperDeactivated can tell them to restore their visuals.
        /// </summary>
        protected List<IBubble> m_specialCaseBubbles = new List<IBubble>();
        protected int numOfPopEffectsToPreload = 40;
        /// <summary>
        /// PlayerPrefs key behind ColorBlindModeActive.
        /// </summary>
        private static string COLOR_BLIND_PLAYER_PREF = "ColorBlindPlayerModeSaved";

        #region Properties
        public event Action<int> FoodBubbleCountUpdatedEvent;
        public event Action<int> FoodBubbleMaxCountUpdatedEvent;
        public event Action<SuperType, float> UpdateSuperCounterEvent;
        public event Action<bool> UpdateSuperButtonState;
        public event Action<int, int> BoosterQuantityUpdatedEvent;
        public event Action<int, int> BoosterCountdownUpdatedEvent;
        public event Action PacManShowIntroPopupEvent;
        public event Action<int> ComboChangeEvent;

        public event Action TutorialStartLevelEvent;
        public event Action<SuperType> TutorialSuperActivateClickEvent;
        public event Action<SuperType> TutorialSuperActivatedEvent;
        public event Action TutorialBubbleThrownEvent;
        public event Action<int> TutorialBoosterActiveEvent;
        public event Action TutorialResetUserIdleEvent;
        public event Action TutorialSecondTurnStartedEvent;

        /// <summary>
        /// Stored in PlayerPrefs as 0 or 1. A missing key reads as 0 (off), and any non-zero value
        /// reads as on.
        /// </summary>
        public static bool ColorBlindModeActive
        {
            get
            {
                int prefInt = PlayerPrefs.GetInt(COLOR_BLIND_PLAYER_PREF, 0);
                if (prefInt == 0)
                {
                    return false;
                }

                return true;
            }
            set
            {
                if (value == true)
                {
                    PlayerPrefs.SetInt(COLOR_BLIND_PLAYER_PREF, 1);
                }
                else
                {
                    PlayerPrefs.SetInt(COLOR_BLIND_PLAYER_PREF, 0);
                }
            }
        }

        public GameplayHUDCommon HudInstance { get; set; }
        public Camera GameCamera { get; set; }
        public Camera UICamera { get; set; }

        /// <summary>
        /// The private setter is not used in this class; the serialized field is the value source.
        /// </summary>
        public PacPetsDropZone PetsDropZone
        {
            get { return m_petsDropZone;}
            private set { m_petsDropZone = value; }
        }

        public PacPopLevelData PacPopLevelData
        {
            get
            {
                return m_pacPopLevelData;
            }
            protected set
            {
                m_pacPopLevelData = value;
            }
        }
        /// <summary>
        /// When null, booster stock falls back to m_editorOnlyBoosterQuantity instead of the
        /// player's inventory.
        /// </summary>
        public SaveService SaveService { get; set; }

        /// <summary>
        /// A cast of the base launcher. It is null if the launcher is another type, and many
        /// members here dereference it without a check.
        /// </summary>
        public PacBubbleLauncher pacBubbleLauncher
        {
            get
            {
                return bubbleLauncher as PacBubbleLauncher;
            }
        }

        /// <summary>
        /// The setter always runs in this order: subclass hook, HUD, SuperDeactivated when false,
        /// then the launcher color. Setting false calls SuperDeactivated even if the super was
        /// already off, which is why StartTurnSequence and EndTurnSequence check IsSuperActive
        /// first. SuperDeactivated receives SuperActiveType, so that type must still hold the
        /// ending super.
        /// </summary>
        public bool IsSuperActive
        {
            get
            {
                return m_superActive;
            }
            protected set
            {
                m_superActive = value;

                SuperActiveStateUpdated(m_superActive);

                if(HudInstance != null)
                    HudInstance.SetSuperHUD(m_superActive);

                if(m_superActive == false)
                    SuperDeactivated(SuperActiveType);

                pacBubbleLauncher.ForceTurnBlue(m_superActive);
            }
        }

        public SuperType SuperActiveType
        {
            get
            {
                return m_superActiveType;
            }
            protected set
            {
                m_superActiveType = value;
            }
        }

        /// <summary>
        /// Raising the segment count above its maximum also raises the maximum. For example, with a
        /// maximum of 3, setting 4 makes the maximum 4. Neither segment setter raises an event.
        /// </summary>
        public int FoodCountSegment
        {
            get
            {
                return m_foodCountSegment;
            }
            protected set
            {
                m_foodCountSegment = value;
                if (m_foodCountSegment > FoodCountMaxSegment)
                {
                    FoodCountMaxSegment = m_foodCountSegment;
                }
            }
        }

        public int FoodCountMaxSegment
        {
            get
            {
                return m_foodCountMaxSegment;
            }
            protected set
            {
                m_foodCountMaxSegment = value;
            }
        }

        /// <summary>
        /// Raises FoodBubbleCountUpdatedEvent on every set, including when the value does not
        /// change.
        /// </summary>
        public int FoodCount
        {
            get
            {
                return m_foodCount;
            }
            protected set
            {
                m_foodCount = value;

                if (FoodBubbleCountUpdatedEvent != null)
                {
                    FoodBubbleCountUpdatedEvent(m_foodCount);
                }
            }
        }

        public int FoodCountMax
        {
            get
            {
                return m_foodCountMax;
            }
            protected set
            {
                m_foodCountMax = value;

                if (FoodBubbleMaxCountUpdatedEvent != null)
                {
                    FoodBubbleMaxCountUpdatedEvent(m_foodCountMax);
                }
            }
        }

        public TutorialService TutorialService
        {
            get
            {
                return m_tutorialService;
            }
            set
            {
                m_tutorialService = value;
            }
        }

        /// <summary>
        /// Always reports false in a level-editor game, whatever was stored.
        /// </summary>
        public bool IsBonusModeEnabled
        {
            get
            {
                if (IsLevelEditorGame)
                {
                    return false;
                }
                return m_isBonusModeEnabled;
            }
            set
            {
                m_isBonusModeEnabled = value;
            }
        }

        public GameType CurGameMode
        {
            get
            {
                return m_curGameMode;
            }
            set
            {
                m_curGameMode = value;
            }
        }

        /// <summary>
        /// The value is clamped to 0 to 5, and ComboChangeEvent fires only when the clamped value
        /// changes. At 5, combo++ clamps back to 5 and raises nothing.
        /// </summary>
        protected int combo
        {
            get
            {
                return m_combo;
            }
            set
            {
                int prevComboCount = m_combo;
                m_combo = Mathf.Clamp(value, 0, 5);

                if (prevComboCount != m_combo && ComboChangeEvent != null)
                {
                    ComboChangeEvent(m_combo);
                }
            }
        }

        /// <summary>
        /// Exposes m_rainbowBoosterTracker as read-only, including its -1 "not started" value.
        /// </summary>
        public int RainbowPreGameBoosterTracker
        {
            get
            {
                return m_rainbowBoosterTracker;
            }
        }

        /// <summary>
        /// Forwards to the launcher, so pacBubbleLauncher must be non-null.
        /// </summary>
        public bool BubblesCanBeThrown
        {
            get { return pacBubbleLauncher.BubblesCanBeThrown; }
            set { pacBubbleLauncher.BubblesCanBeThrown = value; }
        }

        /// <summary>
        /// -1 means the Rainbow booster is not active. The value is set when the booster is
        /// applied, and OnBubbleLandedOnBoard resets it to -1.
        /// </summary>
        private int ReplacedForRainbowBubble
        {
            get { return m_replacedForRainbowBubble; }
            set { m_replacedForRainbowBubble = value; }
        }

        /// <summary>
        /// -1 means the SuperBlast booster is not active. The value is set when the booster is
        /// applied, and OnBubbleThrown resets it to -1.
        /// </summary>
        private int ReplacedForSuperBlastBubble
        {
            get { return m_replacedForSuperBlastBubble; }
            set { m_replacedForSuperBlastBubble = value; }
        }

        private BubbleColorMask ReplacedBubbleColor
        {
            get { return m_replacedBubbleColor; }
            set { m_replacedBubbleColor = value; }
        }

        private int RemainingAimLineThrows
        {
            // The setter reports the count through BoosterCountdownUpdatedEvent.
            get { return m_remainingAimLineThrows; }
            set
            {
                m_remainingAimLineThrows = value;

                if (BoosterCountdownUpdatedEvent != null)
                {
                    BoosterCountdownUpdatedEvent((int)BoosterType.EditorBoosterTypesInGame.SuperAim, m_remainingAimLineThrows);
                }
            }
        }

        //Used for analytics.
        private int m_bubblesThrownForAnalytics;
        /// <summary>
        /// Returns the stored value minus one. OnBubbleLandedOnBoard stores
        /// bubbleQueue.bubblesGenerated, so 5 generated bubbles read as 4, and before any landing
        /// it reads -1.
        /// </summary>
        public int BubblesThrownForAnalytics
        {
            get { return (m_bubblesThrownForAnalytics - 1); }
            protected set { m_bubblesThrownForAnalytics = value; }
        }

        private int m_bubblesRemainingForAnalytics;
        /// <summary>
        /// Snapshot of bubbleQueue.bubbleCount taken at each landing.
        /// </summary>
        public int BubblesRemainingForAnalytics
        {
            get { return m_bubblesRemainingForAnalytics; }
            protected set { m_bubblesRemainingForAnalytics = value; }
        }

        private int m_supersUsed;
        /// <summary>
        /// Raised in OnBubbleThrown for each throw made while a super is active.
        /// </summary>
        public int SupersUsed
        {
            get { return m_supersUsed; }
            protected set { m_supersUsed = value; }
        }

        #endregion

        /// <summary>
        /// Hook run on every IsSuperActive assignment, before the HUD update and before
        /// SuperDeactivated.
        /// </summary>
        protected virtual void SuperActiveStateUpdated(bool newState)
        {
        }

        /// <summary>
        /// Raised with false when a bubble is thrown and with true at the start of each turn.
        /// </summary>
        protected void DispatchUpdateSuperButtonState(bool unlocked)
        {
            if (UpdateSuperButtonState != null)
            {
                UpdateSuperButtonState(unlocked);
            }
        }

        protected void DispatchPacManShowIntroPopupEvent()
        {
            if (PacManShowIntroPopupEvent != null)
            {
                PacManShowIntroPopupEvent();
            }
        }

        /// <summary>
        /// The base start runs first. Then input is turned off, the launcher's camera and bounce
        /// scoring are wired, the turn counter is reset and the turn handler is subscribed. The
        /// animation extension is then initialised and hidden, and the intro sound starts one
        /// second later with the music paused. Each call adds the handlers again; OnDisable removes
        /// only the turn handler.
        /// </summary>
        public override void StartGame()
        {

            base.StartGame();

            // Input stays off through the intro; throwing is unlocked later, when the intro
            // animation calls PacAnimDoneCallBack.
            inputEnabled = false;

            pacBubbleLauncher.GameCamera = GameCamera;
            pacBubbleLauncher.bounceActionFromShooter += OnBubbleBounce;

            // turn counter for turn 1 is buggy...
            m_numberOfTurns = 0;

            TurnStartEvent += HandleTurnStartEvent;
            m_pacAnimBubbleShooterExtension.Init(pacBubbleLauncher);
            m_pacAnimBubbleShooterExtension.Hide(true);

            StartCoroutine(PlaySFXAndPauseMusic(m_introSFX, 1f));// intro sfx        
        }

        /// <summary>
        /// The popup event is raised 1.1 seconds after the launcher intro starts, through
        /// WaitThenShowPopup.
        /// </summary>
        public virtual void ShowIntroPopup()
        {
            // play pac-man & bubbles intro animation
            pacBubbleLauncher.PlayIntro();            
            StartCoroutine(WaitThenShowPopup());
        }

        private IEnumerator WaitThenShowPopup()
        {
            yield return new WaitForSeconds(1.1f);
            DispatchPacManShowIntroPopupEvent();
        }

        /// <summary>
        /// Shows the character and plays its intro animation. PacAnimDoneCallBack runs when the
        /// animation ends and unlocks throwing.
        /// </summary>
        public void IntroPopupClosed()
        {
            m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Intro, PacAnimDoneCallBack);
            m_pacAnimBubbleShooterExtension.Hide(false);
            inputEnabled = false;
        }

        /// <summary>
        /// Runs at the end of the intro animation: it lets the launcher accept throws for the
        /// finished state, starts the level tutorial and, in an ActualGame, shows the pre-game
        /// booster banner.
        /// </summary>
        private void PacAnimDoneCallBack(PacManAnimStates state)
        {
            pacBubbleLauncher.AllowBubblesToBeThrown(state);
            if (TutorialStartLevelEvent != null)
            {
                TutorialStartLevelEvent();
            }
            if (m_game as ActualGame != null)
            {
                (m_game as ActualGame).SetPreGameBoosterBanner();
            }
        }

        /// <summary>
        /// superLoopSFXID is -1 when no loop sound is tracked, so the stop is skipped in that case.
        /// The turn handler added in StartGame is removed here.
        /// </summary>
        public void OnDisable()
        {
            if (superLoopSFXID >= 0)
            {
                AudioManager.instance.StopSoundEffect(superLoopSFXID);
                superLoopSFXID = -1;
            }

            TurnStartEvent -= HandleTurnStartEvent;
        }

        /// <summary>
        /// While a pac attack is enabled and started, only its own end decides the win. Otherwise
        /// the level is won once the segment food count falls to zero or below.
        /// </summary>
        public override bool IsGameWon()
        {
            if (pacBubbleLauncher.PacAttackController.IsPacAttackEnabled && pacBubbleLauncher.PacAttackController.IsPacAttackStarted)
            {
                return pacBubbleLauncher.PacAttackController.IsPacAttackOver;
            }

            return (FoodCountSegment <= 0);
        }

        /// <summary>
        /// Lost as soon as the queue reports no bubbles left.
        /// </summary>
        public override bool IsGameLost()
        {
            return bubbleQueue.bubbleCount <= 0;
        }

        /// <summary>
        /// Fills the pool with 40 score-text objects up front.
        /// </summary>
        public override void Init()
        {
            base.Init();

            PoolManager.PreloadObjects(ScoreTextPrefab, numOfScoreTextObjectToPreload);
        }

        private int superLoopSFXID = -1;
        private int numOfScoreTextObjectToPreload = 40;
        /// <summary>
        /// base.Load runs first so that board.cells is filled. SetupSuperValues runs before the
        /// loop because SetupLaternDrainAndFill reads the fill rates to pick a super type. Each
        /// cell is counted as food into the display counters, given its super type if it modifies
        /// the meter, and given the fireball callback if it is a MagicBubble. Null cells pass
        /// through, because every helper uses as-casts.
        /// </summary>
        public override void Load(ILevelData levelData)
        {
            base.Load(levelData);

            SetupSuperValues(levelData);
            this.PacPopLevelData = levelData as PacPopLevelData;

            foreach (IBubble bubble in board.cells)
            {
                AddFoodIfFood(bubble, true);
                SetupLaternDrainAndFill(bubble);
                AssignMagicBubbleCallback(bubble);
            }
        }

        /// <summary>
        /// Runs on every TurnStartEvent. Only the second start fires the tutorial event; later
        /// turns only increase the count.
        /// </summary>
        private void HandleTurnStartEvent()
        {
            // this is the number of times a ball was thrown 
            ++m_numberOfTurns;

            if (m_numberOfTurns == 2)
            {
                if (TutorialSecondTurnStartedEvent != null)
                {
                    TutorialSecondTurnStartedEvent();
                }
            }
        }

        protected void HandleTutorialIdleEvent()
        {
            if (TutorialResetUserIdleEvent != null)
            {
                TutorialResetUserIdleEvent();
            }
        }

        /// <summary>
        /// Pools every bubble stacked at the position, on any layer, and clears the position before
        /// placing a pooled super-chomp bubble there flagged as already triggered. If the prefab
        /// instance or its IBubble component is missing, the board is left untouched.
        /// </summary>
        private void ReplaceBubbleOnBoardWithSuperChomp(GridPosition gp)
        {
            GameObject newSuperBubbleWGameObject = PoolManager.GetInstance(bubbleDatabase.GetBubblePrefab(SUPER_CHOMP_ID));
            if (newSuperBubbleWGameObject != null)
            {
                IBubble newSuperBubble = newSuperBubbleWGameObject.GetComponent<IBubble>();
                if (newSuperBubble != null)
                {
                    newSuperBubble.board = board;
                    newSuperBubble.bubbleType = SUPER_CHOMP_ID;

                    var cellsUnderneath = board.GetCells(gp);
                    foreach (var cell in cellsUnderneath)
                    {
                        PoolManager.PoolObject(cell.gameObject);
                    }

                    board.RemoveCells(gp);
                    board.SetCell(gp, newSuperBubble);

                    SuperChompBubble superChomp = newSuperBubble as SuperChompBubble;
                    if (superChomp != null)
                    {
                        superChomp.IsMagicBubbleTriggered = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs WinSequence directly, without going through IsGameWon.
        /// </summary>
        public void ForceTriggerWinSequence()
        {
            StartCoroutine(WinSequence());
        }

        /// <summary>
        /// On the board, both ColoredBubble and BlinkyBubble art is refreshed; in the queue, only
        /// ColoredBubble art is. Null cells are skipped.
        /// </summary>
        public virtual void UpdateColorBlindMode()
        {
            if (board.cells.Length > 0)
            {
                foreach (IBubble bubble in board.cells)
                {
                    if (bubble != null)
                    {
                        ColoredBubble coloredBubble = bubble as ColoredBubble;
                        if (coloredBubble != null)
                        {
                            coloredBubble.SetBubbleArtForColorBlindMode();
                        }

                        BlinkyBubble blinkyBubble = bubble as BlinkyBubble;
                        if (blinkyBubble != null)
                        {
                            blinkyBubble.SetBubbleArtForColorBlindMode();
                        }
                    }
                }
            }

            if (bubbleLauncher.bubbleQueue.bubbles.Count > 0)
            {
                foreach (IBubble bubble in bubbleLauncher.bubbleQueue.bubbles)
                {
                    if (bubble != null)
                    {
                        ColoredBubble coloredBubble = bubble as ColoredBubble;
                        if (coloredBubble != null)
                        {
                            coloredBubble.SetBubbleArtForColorBlindMode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pets cheer, the timeout is stopped and the win animation starts before the base sequence
        /// runs. The coroutine then waits until every dropping bubble has landed before the idle
        /// animation plays.
        /// </summary>
        protected override IEnumerator WinSequence()
        {
            if (m_pacFoodBubbles.Count > 0)
            {
                foreach (PacFoodBubble bubble in m_pacFoodBubbles)
                {
                    if (bubble != null)
                    {
                        bubble.MakePetsHappy();
                    }
                }
            }
            m_pacAnimBubbleShooterExtension.EnabledPacTimeout(false);

            m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Win,null);
            pacBubbleLauncher.TriggerPachinkoComplete();

            inputEnabled = false;

            yield return base.WinSequence();

            while (areBubblesDropping)
            {
                yield return null;
            }

            m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Idle,null);
        }

        /// <summary>
        /// The lose sound plays on its own coroutine. The sequence waits at least one second, and
        /// longer if the lose animation has not yet called back, before the base lose sequence
        /// runs.
        /// </summary>
        protected override IEnumerator LoseSequence()
        {           
            StartCoroutine(PlaySFXAndPauseMusic(m_loseSFX, .01f));
            
            m_pacAnimBubbleShooterExtension.EnabledPacTimeout(false);
            bool waitingForAnimationToFinish = true;
            m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Lose,(state) => waitingForAnimationToFinish = false);

            if (m_pacFoodBubbles.Count > 0)
            {
                foreach (PacFoodBubble bubble in m_pacFoodBubbles)
                {
                    if (bubble != null)
                    {
                        bubble.MakePetsCry();
                    }
                }
            }
            yield return new WaitForSeconds(1f);
            while (waitingForAnimationToFinish)
            {
                yield return null;
            }

            yield return base.LoseSequence();
        }
        #region bubble methods

        /// <summary>
        /// The base handler runs first. Super and strike-type bubbles are then taken off
        /// OnBubbleActivated, so their activation does not go through it. Each food bubble gets the
        /// fly-to handler, a place in m_pacFoodBubbles and a hidden pet icon in m_groundPets. The
        /// first PacColoredBubble seen triggers a single preload of 40 pop effects, and food found
        /// here is counted into the segment counters.
        /// </summary>
        protected override void OnBubbleAddedOnBoard(IBubble bubble)
        {
            base.OnBubbleAddedOnBoard(bubble);
                    
            if (bubble is SuperPowerPellet ||
                 bubble is SuperChompBubble ||
                 bubble is SplitChompSuper ||
                 bubble is PacPopFireballBubble ||
                 bubble is PacPopVerticalStrikeBubble)
            {
                bubble.ActivateEvent -= OnBubbleActivated;
            }

            PacFoodBubble pacFoodBubble = bubble as PacFoodBubble;

            if (pacFoodBubble != null)
            {
                pacFoodBubble.RequestFlyToPosition += HandleRequestFlyToPosition;
                m_pacFoodBubbles.Add(pacFoodBubble);

                numberOfGroundPetsCreated++;
                GameObject petIcon = pacFoodBubble.CreateFreePet();
                m_groundPets.Add(petIcon);
                petIcon.SetActive(false);
            }

            if (!popEffectsArePreloaded && (bubble as PacColoredBubble) != null)
            {
                popEffectsArePreloaded = true;
                PoolManager.PreloadObjects((bubble as PacColoredBubble).GetPopEffect(), numOfPopEffectsToPreload);
            }

            AddFoodIfFood(bubble, false);
            HandleTutorialIdleEvent();
        }

        /// <summary>
        /// Pets and plus trails are handled before the base pop so the bubble is still in its
        /// popped position. Every pop counts toward the per-turn combo rule and the super meter.
        /// </summary>
        protected override void OnBubblePopped(IBubble bubble)
        {
            if (bubble as PacFoodBubble != null)
            {
                UpdateIfFoodBubblePopped(bubble);
            }

            if (bubble as PlusBubble != null)
            {
                UpdateIfPlusBubblePopped(bubble);
            }

            m_bubblesPoppedThisTurn++;
            m_haveBubblesPoppedThisTurn = true;

            UpdateSuperBubbleCounter(bubble);

            m_pacAnimBubbleShooterExtension.PacManWowBubbleCount++;

            base.OnBubblePopped(bubble);

            if (TutorialResetUserIdleEvent != null)
            {
                TutorialResetUserIdleEvent();
            }

            MultiHitWildcardBubble mHwildcard = bubble as MultiHitWildcardBubble;
            if (mHwildcard != null)
            {
                // handle this next frame, because this bubble is still considered active for another draw call giving the illusion that there is floating bubbles
                StartCoroutine(CheckAnchorsNextFrame());
            }
        }

        /// <summary>
        /// Waits until the end of the frame, so the popped wildcard is no longer treated as an
        /// anchor when unanchored bubbles are dropped.
        /// </summary>
        private IEnumerator CheckAnchorsNextFrame()
        {
            yield return new WaitForEndOfFrame();
            DropUnanchoredBubbles();
        }

        /// <summary>
        /// Dropped bubbles also feed the super meter; UpdateSuperBubbleCounter gives them a reduced
        /// share through isDropped.
        /// </summary>
        protected override void OnBubbleDropped(IBubble bubble)
        {
            UpdateSuperBubbleCounter(bubble);
            m_pacAnimBubbleShooterExtension.PacManWowBubbleCount++;
            base.OnBubbleDropped(bubble);

            if (TutorialResetUserIdleEvent != null)
            {
                TutorialResetUserIdleEvent();
            }
        }

        /// <summary>
        /// The bubble is launched before the base handler runs.
        /// </summary>
        protected override void OnFireworkBubbleLaunched(IBubble launchedBubble)
        {
            launchedBubble.Launch();
            base.OnFireworkBubbleLaunched(launchedBubble);        
        }

        /// <summary>
        /// If a BlinkyBubble occupies the landing cell, the landed bubble takes that cell's column
        /// and row. The analytics snapshots are then taken and the Rainbow undo is closed off.
        /// </summary>
        protected override void OnBubbleLandedOnBoard(IBubble landedBubble)
        {
            GridPosition gp = board.GetIndexFromWorldPoint(landedBubble.gameObject.transform.position);
            List<IBubble> bubbles = board.GetCells(gp);
            if (bubbles.Count > 0)
            {
                foreach (IBubble bubble in bubbles)
                {
                    // for matching glow
                    BlinkyBubble blinkyBubble = bubble as BlinkyBubble;
                    if (blinkyBubble != null)
                    {
                        landedBubble.col = gp.col;
                        landedBubble.row = gp.row;
                    }
                }
            }

            BubblesThrownForAnalytics = bubbleQueue.bubblesGenerated;
            BubblesRemainingForAnalytics = bubbleQueue.bubbleCount;

            ReplacedForRainbowBubble = -1;

            // Counts the SuperAim landings down. With AIM_LINE_THROWS at 3, the third landing
            // brings the count to 0 and puts the aim line back to basic mode.
            if (RemainingAimLineThrows > 0)
            {
                RemainingAimLineThrows--;
                if(RemainingAimLineThrows <= 0)
                    bubbleLauncher.aimLineMode = BubbleLauncher.AimLineMode.basic;
            }

            base.OnBubbleLandedOnBoard(landedBubble);

            if (TutorialResetUserIdleEvent != null)
            {
                TutorialResetUserIdleEvent();
            }

            // The booster buttons are refreshed after every landing, since the Rainbow state has
            // just been reset above.
            HudInstance.ForceBoosterButtonsToUpdate();
        }

        /// <summary>
        /// Counts a super use and stops the direction-facing loop, locks the super button until the
        /// next turn start, closes off the SuperBlast undo, and clears the second-chance rainbow
        /// lock once that rainbow is thrown.
        /// </summary>
        protected override void OnBubbleThrown(IBubble thrownBubble)
        {
            // if misc id is 0 then its a regular rainbow, if 1 then its a rainbow pellet
            thrownBubble.MiscId = 0; 

            if(IsSuperActive)
            {
                SupersUsed++;
                superDirectionCheck = false;
            }

            DispatchUpdateSuperButtonState(false);            
            ReplacedForSuperBlastBubble = -1;
            HudInstance.AllowSuperButtonClick = false;
            

            if (TutorialBubbleThrownEvent != null)
            {
                TutorialBubbleThrownEvent();
            }

            if (thrownBubble as RainbowBubble != null && m_rainbowBubbleFromSecondChance == true)
            {
                m_rainbowBubbleFromSecondChance = false;
            }

            base.OnBubbleThrown(thrownBubble);

            if (TutorialResetUserIdleEvent != null)
            {
                TutorialResetUserIdleEvent();
            }
        }

        /// <summary>
        /// Runs each turn start while the RainbowPellet pre-game booster is active. From -1, turn 1
        /// puts a rainbow with MiscId 1 at queue slot 0 and leaves the tracker at 2. Turns 2 to 5
        /// advance it to 3, 4, 5 and 0, and turn 6 puts a rainbow at slot 1 and leaves it at 1.
        /// After that, one arrives every sixth turn.
        /// </summary>
        private void HandlePregameRainbowBooster()
        {
            if (m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.RainbowPellet))
            {
                if (m_rainbowBoosterTracker <= 0)
                {
                    GameObject bubbleRainbow = PoolManager.GetInstance(bubbleDatabase.GetBubblePrefab(RAINBOW_BUBBLE));
                    IBubble bubble = bubbleRainbow.GetComponent<IBubble>();
                    bubble.board = board;
                    bubble.bubbleType = RAINBOW_BUBBLE;
                    bubble.MiscId = 1;

                    if (m_rainbowQueueFirstBubbleReplaced == false)
                    {
                        m_rainbowQueueFirstBubbleReplaced = true;
                        bubbleQueue.ReplaceBubbleInQueue(bubble, 0);
                        m_rainbowBoosterTracker = 1;
                    }
                    else
                    {
                        bubbleQueue.ReplaceBubbleInQueue(bubble, 1);
                        m_rainbowBoosterTracker = 0;
                    }
                }

                m_rainbowBoosterTracker = (m_rainbowBoosterTracker + 1) % 6;
            }
        }

        /// <summary>
        /// Runs each turn start but only acts while the tracker is still -1, so obstacle swaps
        /// happen on the first turn only. It must run before HandlePregameRainbowBooster: with no
        /// rainbow booster it moves the tracker to 0 so the swaps are not repeated, and with one it
        /// leaves -1 for the rainbow step to consume.
        /// </summary>
        private void HandlePregameSuperAndObstacleBooster()
        {
            if (m_rainbowBoosterTracker < 0)
            {
                if (!m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.RainbowPellet))
                {
                    m_rainbowBoosterTracker = 0;
                }

                PopulateObstacleSwaps();
            }
        }

        /// <summary>
        /// Adds ten bubbles to the queue count only when the PlusTenBubbles pre-game booster was
        /// added.
        /// </summary>
        public void AwardPlusTenBubbles()
        {
            if (m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.PlusTenBubbles))
            {
                bubbleQueue.bubbleCount += 10;
            }
        }

        /// <summary>
        /// Of the supers with a fill rate above 0, the last one checked wins, in the order
        /// SuperChomp, SplitChomp, BounceChomp, LineChomp. Its meter gets 1, which ModiSuperCurrent
        /// doubles because SuperPellet is active and then clamps to 1, and the HUD is told the
        /// meter is full.
        /// </summary>
        public void AwardSuperPellet()
        {
            if (m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.SuperPellet))
            {
                SuperType? filledSuperType = null;
                if (GetSuperFillRate(SuperType.SuperChomp) > 0)
                {
                    filledSuperType = SuperType.SuperChomp;
                }
                if (GetSuperFillRate(SuperType.SplitChomp) > 0)
                {
                    filledSuperType = SuperType.SplitChomp;
                }
                if (GetSuperFillRate(SuperType.BounceChomp) > 0)
                {
                    filledSuperType = SuperType.BounceChomp;
                }
                if (GetSuperFillRate(SuperType.LineChomp) > 0)
                {
                    filledSuperType = SuperType.LineChomp;
                }

                if (filledSuperType != null)
                {
                    ModiSuperCurrent(filledSuperType.Value, 1f);
                    DispatchUpdateSuperCounterEvent(filledSuperType.Value, 1f);
                }
            }
        }

        /// <summary>
        /// Walks the board in bands of five rows; 12 rows give bands 0–4, 5–9 and 10–11. In each
        /// band, one random position holding a replaceable bubble becomes a super chomp; if there
        /// is none, a random position holding a PacColoredBubble is used instead. A position can be
        /// listed more than once, which weights the random pick toward it.
        /// </summary>
        protected void PopulateObstacleSwaps()
        {
            if (m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.ObstacleSwap))
            {
                for (int row = 0; row < board.rowCount; row += 5)
                {
                    List<GridPosition> replaceablePositions = new List<GridPosition>();
                    List<GridPosition> foodPositions = new List<GridPosition>();

                    for (int i = 0; i < 5 && row + i < board.rowCount; ++i)
                    {
                        int rowIndex = row + i;
                        for (int col = 0; col < board.colCount; ++col)
                        {
                            var cellsForPos = board.GetCells(col, rowIndex);
                            if (cellsForPos.Count > 0)
                            {
                                foreach (var cell in cellsForPos)
                                {
                                    if (cell is PacColoredBubble)
                                    {
                                        foodPositions.Add(new GridPosition(col, rowIndex));
                                    }
                                    else if (!IsIrreplaceable(cell))
                                    {
                                        replaceablePositions.Add(new GridPosition(col, rowIndex));
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (replaceablePositions.Count > 0)
                    {
                        int indexToReplace = UnityEngine.Random.Range(0, replaceablePositions.Count);
                        GridPosition gpToReplace = replaceablePositions[indexToReplace];
                        ReplaceBubbleOnBoardWithSuperChomp(gpToReplace);
                    }
                    else if (foodPositions.Count > 0)
                    {
                        int indexToReplace = UnityEngine.Random.Range(0, foodPositions.Count);
                        GridPosition gpToReplace = foodPositions[indexToReplace];
                        ReplaceBubbleOnBoardWithSuperChomp(gpToReplace);
                    }
                }
            }
        }

        /// <summary>
        /// Food, ghost, match-cloud and floating bubbles are never picked by PopulateObstacleSwaps.
        /// </summary>
        private bool IsIrreplaceable(IBubble bubbleCandidate)
        {
            return bubbleCandidate is PacFoodBubble
             || bubbleCandidate is ColorlessFoodBubble
             || bubbleCandidate is BigGhostBubble
             || bubbleCandidate is BigGhostBubbleCenter
             || bubbleCandidate is ChampionshipModeGhost
             || bubbleCandidate is MatchCloudBubble
             || bubbleCandidate.isFloating;
        }

        /// <summary>
        /// Refreshes the counts of boosters 1 to 3, resets the per-turn pop tracking, unlocks the
        /// super button, applies the pre-game boosters, clears the per-type scored flags, ends a
        /// super still left running and lets the HUD accept super clicks.
        /// </summary>
        protected override IEnumerator StartTurnSequence()
        {
            foreach (int boosterID in new int[3] { 1, 2, 3 })
            {
                if(BoosterQuantityUpdatedEvent != null)
                {
                    BoosterQuantityUpdatedEvent(boosterID, GetBoosterQuantity(boosterID));
                }
            }

            m_haveBubblesPoppedThisTurn = false;
            m_bubblesPoppedThisTurn = 0;

            DispatchUpdateSuperButtonState(true);

            HandlePregameSuperAndObstacleBooster();
            HandlePregameRainbowBooster();

            // The keys are copied first because assigning to a dictionary while enumerating its
            // Keys throws.
            List<SuperType> superTypeList = new List<SuperType>();
            foreach (var superType in m_didScoreThisTurn.Keys)
            {
                superTypeList.Add(superType);
            }

            foreach (var superType in superTypeList)
            {
                if (m_didScoreThisTurn.ContainsKey(superType))
                {
                    m_didScoreThisTurn[superType] = false;
                }
                else
                {
                    m_didScoreThisTurn.Add(superType, false);
                }
            }

            if (IsSuperActive)
                IsSuperActive = false;

            HudInstance.AllowSuperButtonClick = true;

            yield break;
        }

        private void ResetComboCounter()
        {
            combo = 0;
        }

        private void IncreaseComboCounter()
        {
            combo++;
        }

        /// <summary>
        /// With a combo of 3, a score of 100 becomes 300; combos 0 and 1 leave it at 100. The
        /// default branch covers combo 5, the clamp ceiling.
        /// </summary>
        protected override int CalculateScore(int bubblePopScore)
        {
            // scores of 500 and above are not multiplied, otherwise pellets and cherries will be calculated by multiplying by combo
            if (bubblePopScore < 500)
            {
                int calculatedScore = bubblePopScore;
                switch (combo)
                {
                    case 0:
                    case 1:
                        return bubblePopScore;
                    case 2:
                        calculatedScore *= 2;
                        break;
                    case 3:
                        calculatedScore *= 3;
                        break;
                    case 4:
                        calculatedScore *= 4;
                        break;
                    default:
                        calculatedScore *= 5;
                        break;
                }

                return calculatedScore;
            }

            return bubblePopScore;
        }

        /// <summary>
        /// The subclass wait runs first. The combo is then updated: no pops resets it, two or more
        /// pops raise it by one, and exactly one pop resets it unless a ghost was popped. An active
        /// super is ended before unanchored bubbles drop, and the animation checks run last.
        /// </summary>
        protected override IEnumerator EndTurnSequence()
        {
            yield return StartCoroutine(EndTurnForceWait());

            if (m_haveBubblesPoppedThisTurn == false)
            {
                ResetComboCounter();
            }
            else
            {
                if (m_bubblesPoppedThisTurn >= 2)
                {
                    IncreaseComboCounter();
                }
                else if (m_haveGhostsPoppedThisTurn == false)
                {
                    ResetComboCounter();
                }
            }

            if (IsSuperActive)
            {
                m_pacAnimBubbleShooterExtension.SuperEndOfTurn();
                IsSuperActive = false;
            }
            
            DropUnanchoredBubbles(); //this is done after the popping happens so theres still a little bounce with the audio and before the win/lose coroutines start that set inputEnabled=false
            m_pacAnimBubbleShooterExtension.EndOfTurnMatchAnimCheck();
            m_pacAnimBubbleShooterExtension.RunPacManAnimationBubblesLeftCheck(bubbleQueue.bubbleCount, false);
            yield break;
        }

        /// <summary>
        /// Hook for subclasses that must finish something before the combo is judged; returns at
        /// once here.
        /// </summary>
        protected virtual IEnumerator EndTurnForceWait()
        {
            yield break;
        }

        /// <summary>
        /// Only the super named by the level's SuperType string gets a rate, equal to its
        /// SuperChompMatchCount, so on a freshly loaded level only that type reports a rate above
        /// 0.
        /// </summary>
        protected void SetupSuperValues(ILevelData levelData)
        {
            SetSuperFillRate((levelData as PacPopLevelData).SuperType.ToEnum<SuperType>(), (levelData as PacPopLevelData).SuperChompMatchCount);
        }

        public void SetSuperFillRate(SuperType type, float fillRate)
        {
            if (m_superFillRate.ContainsKey(type))
            {
                m_superFillRate[type] = fillRate;
            }
            else
            {
                m_superFillRate.Add(type, fillRate);
            }
        }

        /// <summary>
        /// Returns 0 for a type with no entry. Callers treat 0 as "this super is not on the level".
        /// </summary>
        public float GetSuperFillRate(SuperType type)
        {
            if (m_superFillRate.ContainsKey(type))
            {
                return m_superFillRate[type];
            }

            return 0f;
        }

        /// <summary>
        /// Priority is BounceChomp, then LineChomp, then SplitChomp. SuperChomp is returned when
        /// none of those has a rate, even if SuperChomp's own rate is 0.
        /// </summary>
        private SuperType ActiveSuperOnThisLevel
        {
            get
            {
                SuperType thisSuperType = SuperType.SuperChomp;
                if (GetSuperFillRate(SuperType.BounceChomp) > 0)
                {
                    thisSuperType = SuperType.BounceChomp;
                }
                else if (GetSuperFillRate(SuperType.LineChomp) > 0)
                {
                    thisSuperType = SuperType.LineChomp;
                }
                else if (GetSuperFillRate(SuperType.SplitChomp) > 0)
                {
                    thisSuperType = SuperType.SplitChomp;
                }

                return thisSuperType;
            }
        }

        /// <summary>
        /// Gives meter fill and drain bubbles the level's active super type, so they affect the
        /// meter shown for this level.
        /// </summary>
        private void SetupLaternDrainAndFill(IBubble bubble)
        {
            SuperPowerModifierBubble modifierBubble = bubble as SuperPowerModifierBubble;
            if (modifierBubble != null)
            {
                modifierBubble.MySuperType = ActiveSuperOnThisLevel;
            }
        }

        /// <summary>
        /// Doubles the change while the SuperPellet pre-game booster is active, then clamps. A 0.25
        /// rate adds 0.5, so 0.75 becomes 1.25 and is clamped to 1. A drain of -1 from 0.3 clamps
        /// to 0. The clamped value is returned.
        /// </summary>
        public float ModiSuperCurrent(SuperType type, float value)
        {
            if(m_activePregameBoosters.Contains(BoosterType.EditorBoosterTypesPreGame.SuperPellet))
            {
                value = value * 2;
            }

            if (m_currentSuperValues.ContainsKey(type))
            {
                m_currentSuperValues[type] += value;
            }
            else
            {
                m_currentSuperValues.Add(type, value);
            }

            CheckSuperCurrentLimit(type);

            return m_currentSuperValues[type];
        }

        /// <summary>
        /// Unlike ModiSuperCurrent, no SuperPellet doubling is applied; the value is only clamped.
        /// </summary>
        public void SetSuperCurrent(SuperType type, float amount)
        {
            if (m_currentSuperValues.ContainsKey(type))
            {
                m_currentSuperValues[type] = amount;
            }
            else
            {
                m_currentSuperValues.Add(type, amount);
            }

            CheckSuperCurrentLimit(type);
        }

        public float GetSuperCurrent(SuperType type)
        {
            if (m_currentSuperValues.ContainsKey(type))
            {
                return m_currentSuperValues[type];
            }

            return 0f;
        }

        /// <summary>
        /// Callers must have added the key first; both ModiSuperCurrent and SetSuperCurrent do so
        /// before calling.
        /// </summary>
        private void CheckSuperCurrentLimit(SuperType type)
        {
            if (m_currentSuperValues[type] < 0f)
            {
                m_currentSuperValues[type] = 0f;
            }

            if (m_currentSuperValues[type] > 1f)
            {
                m_currentSuperValues[type] = 1f;
            }
        }

        /// <summary>
        /// The fruit fly-to handler is attached even while ReplacingBubbles is set, but counting is
        /// skipped then. With useDisplay, the count and max are raised and both raise their events;
        /// otherwise the segment max is raised before the segment count. A bubble that is both food
        /// kinds is counted once.
        /// </summary>
        protected virtual void AddFoodIfFood(IBubble bubble, bool useDisplay)
        {
            FoodBubble f_bubble = bubble as FoodBubble;
            ColorlessFoodBubble cf_bubble = bubble as ColorlessFoodBubble;

            if (cf_bubble != null)
            {
                cf_bubble.RequestFlyToPosition += HandleRequestFlyToPositionFruit;
            }

            if (cf_bubble != null || f_bubble != null)
            {
                if (ReplacingBubbles)
                    return;

                if (useDisplay)
                {
                    FoodCount++;
                    FoodCountMax++;
                }
                else
                {
                    FoodCountMaxSegment++;
                    FoodCountSegment++;
                }
            }
        }

        /// <summary>
        /// Fly-to handlers are detached even while ReplacingBubbles is set. Each removed food
        /// lowers both FoodCountSegment and FoodCount by one, whichever counter it was first added
        /// to.
        /// </summary>
        protected virtual void RemoveFoodIfFood(IBubble bubble)
        {
            PacFoodBubble pacFoodBubble = bubble as PacFoodBubble;
            if (pacFoodBubble != null)
            {
                pacFoodBubble.RequestFlyToPosition -= HandleRequestFlyToPosition;
            }

            FoodBubble f_bubble = bubble as FoodBubble;
            ColorlessFoodBubble cf_bubble = bubble as ColorlessFoodBubble;

            if (cf_bubble != null)
            {
                cf_bubble.RequestFlyToPosition -= HandleRequestFlyToPositionFruit;
            }

            if (cf_bubble != null || f_bubble != null)
            {
                if (ReplacingBubbles)
                    return;

                FoodCountSegment--;
                FoodCount--;
            }
        }

        protected override void OnBubbleRemovedOnBoard(IBubble bubble)
        {
            // Food counting follows the base handler's removal, so every board removal, including
            // a pop or drop that reaches it, lowers the food counts.
            base.OnBubbleRemovedOnBoard(bubble);

            RemoveFoodIfFood(bubble);
        }

        /// <summary>
        /// Pets are handed out in creation order, not matched to the bubble. The third food bubble
        /// popped gets m_groundPets[2] whichever food bubble created it, and pops beyond the
        /// created count get no pet.
        /// </summary>
        protected virtual void UpdateIfFoodBubblePopped(IBubble bubble)
        {
            if (bubble as PacFoodBubble != null && groundPetIndex < numberOfGroundPetsCreated)
            {               
                (bubble as PacFoodBubble).CreateGroundPet(PetsDropZone,m_groundPets[groundPetIndex]);
                groundPetIndex++;
            }
        }

        /// <summary>
        /// The plus bubble's trail effect, if it has one, flies from the bubble to the queue over
        /// one second and is pooled when it arrives.
        /// </summary>
        protected void UpdateIfPlusBubblePopped(IBubble bubble)
        {
            GameObject trailEffect = (bubble as PlusBubble).GetTrailEffect();
            if (trailEffect != null)
            {
                GameObject spawnedEffect = PoolManager.GetInstance(trailEffect);
                spawnedEffect.transform.position = bubble.gameObject.transform.position;
                StartCoroutine(LerpEffectPositionOverTime(spawnedEffect, spawnedEffect.transform.position,
                    bubbleQueue.transform.position, 1f));
            }
        }

        /// <summary>
        /// Bubbles worth no points never move the meter. Super-chomp and split-chomp bubbles do not
        /// count. While a super is active, every type is marked as scored this turn and nothing is
        /// added.
        /// </summary>
        protected virtual void UpdateSuperBubbleCounter(IBubble bubble)
        {
            if (bubble.popScore == 0)
            {
                return;
            }

            bool countWithFilledSuper = true;

            SplitChompSuper splitChomp = bubble as SplitChompSuper;
            SuperChompBubble superChomp = bubble as SuperChompBubble;

            if (superChomp != null  || splitChomp != null)
            {
                countWithFilledSuper = false;
            }
            if (IsSuperActive)
            {
                countWithFilledSuper = true;
                foreach (SuperType type in Enum.GetValues(typeof(SuperType)))
                {
                    if (m_didScoreThisTurn.ContainsKey(type)  == false)
                    {
                        m_didScoreThisTurn.Add(type, true);
                    }
                    else
                    {
                        m_didScoreThisTurn[type] = true;
                    }
                    countWithFilledSuper = false;
                }
            }

            if (countWithFilledSuper == true)
            {
                bool hasUpdated = false;
                float fillRateForThisType = 0f;
                // Bubbles without a color feed the level's own super type. A colored bubble picks
                // its type from its color, and colors outside the four mapped ones leave the
                // method at once.
                SuperType thisType = PacPopLevelData.SuperType.ToEnum<SuperType>();

                ColoredBubbleBase coloredBubbleBase = bubble as ColoredBubbleBase;
                if (coloredBubbleBase != null)
                {                   
                    switch (coloredBubbleBase.bubbleColorMask)
                    {
                        case BubbleColorMask.blue:
                            thisType = SuperType.SuperChomp;
                            break;
                        case BubbleColorMask.orange:
                            thisType = SuperType.SplitChomp;
                            break;
                        case BubbleColorMask.purple:
                            thisType = SuperType.BounceChomp;
                            break;
                        case BubbleColorMask.red:
                            thisType = SuperType.LineChomp;
                            break;
                        default:
                            return;
                    }

                    // A type with a fill rate above 0 fills only until its first direct pop in the
                    // turn marks it. Drops before that mark each add 20% of the rate without
                    // setting the mark; a rate of 0.25 gives 0.05 per drop. After the mark, later
                    // pops and drops of that type add nothing this turn.
                    if (GetSuperFillRate(thisType) > 0)
                    {
                        if (m_didScoreThisTurn.ContainsKey(thisType) == false)
                        {
                            m_didScoreThisTurn.Add(thisType, false);
                        }

                        hasUpdated = false;
                        fillRateForThisType = GetSuperFillRate(thisType);
                        if (m_didScoreThisTurn[thisType] == false)
                        {
                            if (bubble.isDropped)
                            {
                                fillRateForThisType = fillRateForThisType * .2f;
                                hasUpdated = true;
                            }
                            else
                            {
                                m_didScoreThisTurn[thisType] = true;
                                hasUpdated = true;
                            }
                        }
                    }
                }

                // A popped fill bubble sends its trail to the super HUD and sets the change to a
                // full +1, overriding the colored result; drain bubbles below do the same with -1.
                // Bubbles flagged IgnoreEffect are skipped.
                SuperFillBubble superPowerFillBubble = bubble as SuperFillBubble;
                if (superPowerFillBubble != null && bubble.isPopped && !superPowerFillBubble.IgnoreEffect)
                {
                    GameObject fillTrailEffect = PoolManager.GetInstance(superPowerFillBubble.GetTrailEffect());
                    fillTrailEffect.transform.position = superPowerFillBubble.transform.position;
                    StartCoroutine(LerpEffectPositionOverTime(fillTrailEffect, fillTrailEffect.transform.position,
                        HudInstance.GetSuperHUDLocation(),0.5f));
                    hasUpdated = true;
                    fillRateForThisType = 1f;
                }

                SuperDrainBubble superPowerDrainBubble = bubble as SuperDrainBubble;
                if (superPowerDrainBubble != null && bubble.isPopped && !superPowerDrainBubble.IgnoreEffect)
                {
                    GameObject drainTrailEffect = PoolManager.GetInstance(superPowerDrainBubble.GetTrailEffect());
                    drainTrailEffect.transform.position = superPowerDrainBubble.transform.position;
                    StartCoroutine(LerpEffectPositionOverTime(drainTrailEffect, drainTrailEffect.transform.position,
                        HudInstance.GetSuperHUDLocation(),0.5f));
                    hasUpdated = true;
                    fillRateForThisType = -1.0f;
                }

                if (hasUpdated)
                {
                    UpdateSuperValue(thisType, fillRateForThisType);
                }

            }
        }

        /// <summary>
        /// The finger-point animation plays only when this change takes the meter from below 1 to 1
        /// or more; the HUD counter is updated on every call.
        /// </summary>
        void UpdateSuperValue(SuperType typeToFill, float amountToAdd)
        {
            float preFillValue = GetSuperCurrent(typeToFill);
            float newFillValue = ModiSuperCurrent(typeToFill, amountToAdd);

            if (newFillValue >= 1.0f && preFillValue < 1.0f)
            {
                // set pac face to Fully charged
                if (HudInstance.hasSuperType != null)
                {
                    m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Super_FingerPoint, null);
                }             
            }

            DispatchUpdateSuperCounterEvent(typeToFill, newFillValue);
        }

        /// <summary>
        /// Inserts the matching super bubble into the queue and empties that type's meter. If no
        /// super is active yet, throwing is blocked, the super is marked active and the transform
        /// animation starts; SuperActiveAnimationFinished runs when it ends. An unknown type only
        /// logs an error, but still reaches the activation block.
        /// </summary>
        public void ActivateSuper(SuperType thisType)
        {
            // faux bubble in queue action
            switch (thisType)
            {
                case SuperType.SuperChomp:
                    AddSuperBubbleInQueue(SUPER_CHOMP_ID);

                    if (bubbleQueue.activeBubble != null && (bubbleQueue.activeBubble as SuperChompBubble) != null)
                    {
                        (bubbleQueue.activeBubble as SuperChompBubble).SwapArtForSuperActivation();
                    }

                    SetSuperCurrent(thisType, 0.0f);
                    break;
                case SuperType.SplitChomp:
                    AddSuperBubbleInQueue(SPLIT_CHOMP_ID);
                    SetSuperCurrent(thisType, 0.0f);
                    break;
                case SuperType.BounceChomp:
                    AddSuperBubbleInQueue(BOUNCE_CHOMP_ID);
                    // BounceChomp also turns on collision for every BlinkyBubble on the board.
                    MagicBubbleFireballHack();
                    SetSuperCurrent(thisType, 0.0f);
                    break;
                case SuperType.LineChomp:
                    AddSuperBubbleInQueue(LINE_CHOMP_ID);
                    SetSuperCurrent(thisType, 0.0f);
                    break;
                default:
                    Debug.LogError("Trying to activate an unknown super type.");
                    break;
            }

            // A second activation while a super is running still inserts a bubble and empties the
            // meter, but does not restart the animation.
            if (IsSuperActive == false)
            {
                BubblesCanBeThrown = false;

                SuperActiveType = thisType;
                IsSuperActive = true;

                // before the Play call, lets tell the pac bubble what type it is so that it can be set directly from idle state
                m_pacAnimBubbleShooterExtension.SuperActiveType = SuperActiveType;
                m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Super_Transform, SuperActiveAnimationFinished);

                if (TutorialSuperActivateClickEvent != null)
                {
                    TutorialSuperActivateClickEvent(SuperActiveType);
                }
            }
        }

        /// <summary>
        /// bubbleCount is raised by one alongside the inserted bubble; IsGameLost reads this count.
        /// </summary>
        private void AddSuperBubbleInQueue(int bubbleType)
        {
            bubbleQueue.InsertBubbleInQueue(bubbleType);
            bubbleQueue.Reposition();
            bubbleQueue.bubbleCount++;
        }

        /// <summary>
        /// Throwing is unlocked for the new state, the tutorial is told, the board swap in
        /// SuperActivated runs, and then the direction-facing loop starts. Until this point the
        /// board still shows its normal bubbles.
        /// </summary>
        private void SuperActiveAnimationFinished(PacManAnimStates newState)
        {
            pacBubbleLauncher.AllowBubblesToBeThrown(newState);

            if (TutorialSuperActivatedEvent != null)
            {
                TutorialSuperActivatedEvent(SuperActiveType);
            }

            SuperActivated(SuperActiveType);

            superDirectionCheck = true;
            StartCoroutine(CheckSuperDirection());
        }

        protected void DispatchUpdateSuperCounterEvent(SuperType typeToFill, float newValue)
        {
            if (UpdateSuperCounterEvent != null)
            {
                UpdateSuperCounterEvent(typeToFill, newValue);
            }
        }

        /// <summary>
        /// With ReplacingBubbles set, every replaceable board bubble is taken off its layer,
        /// hidden, locked and parked at HIDE_BUBBLES_LAYER plus its layer. A pellet then takes its
        /// place at LAYER_OFFSET plus its layer, is recorded in PowerPelletDict and restores the
        /// original through RestoreVisual when it pops. Special-case bubbles are told the board is
        /// changing and remembered even when they are also replaced.
        /// </summary>
        protected virtual void SuperActivated(SuperType type)
        {
            ReplacingBubbles = true;

            pacBubbleLauncher.popSuperThrownBubbleAtTop = true;

            m_specialCaseBubbles.Clear();
            IBubble[] cells = board.cells;
            foreach (IBubble bubble in cells)
            {
                IHandlePacSuperSpecialCase specialCaseBubble = bubble as IHandlePacSuperSpecialCase;
                if (specialCaseBubble != null)
                {
                    specialCaseBubble.SuperBoardChangeStart();
                    m_specialCaseBubbles.Add(bubble);
                }

                if (IsNotReplaceableBySuper(bubble))
                {
                    continue;
                }

                int layer = bubble.layer;
                board.RemoveCell(bubble.col, bubble.row, layer);
                bubble.bubbleArt.SetActive(false);
                bubble.AddLock();
                board.SetCell(bubble.col, bubble.row, bubble, HIDE_BUBBLES_LAYER + layer);

                // The pellet copies the original bubble's floating state, so a floating bubble
                // stays floating under its pellet.
                int newBubbleType = m_powerPelletBubble.bubbleType > 0 ? m_powerPelletBubble.bubbleType : BubbleDatabase.POWER_PELLET;
                GameObject wildcardWGameObject = PoolManager.GetInstance(bubbleDatabase.GetBubblePrefab(newBubbleType));

                SuperPowerPellet newWildCard = wildcardWGameObject.GetComponent<SuperPowerPellet>();
                newWildCard.board = board;
                newWildCard.bubbleType = newBubbleType;
                newWildCard.col = bubble.col;
                newWildCard.row = bubble.row;
                newWildCard.SetFloating(bubble.isFloating);
                board.SetCell(bubble.col, bubble.row, newWildCard, SuperPowerPellet.LAYER_OFFSET + layer);//ADD THE PELLETS ON A HIGHER LAYER SO THEY ARE RENDERED ON TOP OF ALL THE OTHER BUBBLES

                PowerPelletDict.Add(newWildCard, bubble);
                newWildCard.PopEvent += RestoreVisual;
            }

            int superStartID = AudioManager.instance.PlaySoundEffect(m_superStart);

            StartCoroutine(PlaySuperLoopAfterSuperStartOver(superStartID));

            ReplacingBubbles = false;
        }

        /// <summary>
        /// Besides the listed food, ghost and glitch types, bubbles without art are kept, since
        /// SuperActivated hides bubbles by turning their art off.
        /// </summary>
        protected virtual bool IsNotReplaceableBySuper(IBubble bubble)
        {
            if (bubble is FoodBubble ||
                 bubble is ColorlessFoodBubble ||
                 bubble is BlinkyBubble ||
                 bubble is GlitchBubble ||
                 bubble is ChampionshipModeGhost ||
                 bubble.bubbleArt == null ||
                 bubble is BigGhostBubble ||
                 bubble is BigGhostBubbleCenter)
            {
                return true;
            }

            return false;
        }

        protected IEnumerator PlaySuperLoopAfterSuperStartOver(int superStartID)
        {
            yield break;
        }

        /// <summary>
        /// Waits for the end of each frame, adds that frame's time and moves the effect along a
        /// clamped lerp until the time reaches the duration. It then pools the effect and calls the
        /// callback. The do-while runs at least one frame, so a duration of 0 still places the
        /// effect at the end point before pooling it.
        /// </summary>
        private IEnumerator LerpEffectPositionOverTime(GameObject effect, Vector3 startVec3, Vector3 endVec3, float duration, Action lerpCallback = null)
        {
            float timer = 0;
            do
            {
                // break once because this waitForEndOfFrame would mean that the effect will never lerp until next frame and travel a distance
                yield return new WaitForEndOfFrame();

                timer += Time.deltaTime;

                effect.transform.position = Vector3.Lerp(startVec3, endVec3, Mathf.Clamp01(timer / duration));

            } while (timer < duration);

            PoolManager.PoolObject(effect);

            if (lerpCallback != null)
                lerpCallback();
        }

        /// <summary>
        /// With ReplacingBubbles set, every pellet still recorded is restored. The keys are copied
        /// because RestoreVisual removes entries while the loop runs. Special-case bubbles then
        /// restore their own visuals. Unanchored bubbles are dropped only after the flag is
        /// cleared, so any food that falls is counted.
        /// </summary>
        protected virtual void SuperDeactivated(SuperType type)
        {
            ReplacingBubbles = true;

            pacBubbleLauncher.popSuperThrownBubbleAtTop = false;

            foreach (SuperPowerPellet pelletBubble in PowerPelletDict.Keys.ToArray())
            {
                RestoreVisual(pelletBubble);
            }

            PowerPelletDict.Clear();

            if (m_specialCaseBubbles.Count > 0)
            {
                for (int index = 0; index < m_specialCaseBubbles.Count; ++index)
                {
                    if (m_specialCaseBubbles[index] != null)
                    {
                        IHandlePacSuperSpecialCase thisBubble = m_specialCaseBubbles[index] as IHandlePacSuperSpecialCase;
                        if (thisBubble != null)
                        {
                            thisBubble.SuperRestoreVisuals();
                        }
                    }
                }
            }

            m_specialCaseBubbles.Clear();


            AudioManager.instance.PlaySoundEffect(m_superEnd);
            ReplacingBubbles = false;

            DropUnanchoredBubbles();
        }

        /// <summary>
        /// Gives a pellet the same pop-to-restore handler that SuperActivated attaches.
        /// </summary>
        protected void AddPopEventToPellet(SuperPowerPellet pelletBubble)
        {
            pelletBubble.PopEvent += RestoreVisual;
        }

        /// <summary>
        /// Has three outcomes. If the pellet is still on the board, it is pooled and the original
        /// returns to its own layer with its art shown. If the pellet was popped, the original is
        /// pooled with it. If the pellet was dropped, the original's art is shown unless it is
        /// floating. A pellet not in the dictionary is ignored, so a second call for the same
        /// pellet does nothing.
        /// </summary>
        protected virtual void RestoreVisual(IBubble pelletBubbleKey)
        {
            SuperPowerPellet pelletBubble = pelletBubbleKey as SuperPowerPellet;
            if (PowerPelletDict.ContainsKey(pelletBubble))
            {
                BaseBubble replacedBubble = PowerPelletDict[pelletBubble] as BaseBubble;
                MirrorBubble mirrorBubble = PowerPelletDict[pelletBubble] as MirrorBubble;
                int replacedBublLayer = replacedBubble.layer - HIDE_BUBBLES_LAYER;               

                PowerPelletDict.Remove(pelletBubble);

                // The original is taken off its hidden slot only if that slot still holds it.
                if (replacedBubble.Equals(board.GetCell(replacedBubble.col, replacedBubble.row, replacedBubble.layer)))
                {
                    board.RemoveCell(replacedBubble.col, replacedBubble.row, replacedBubble.layer);
                }

                pelletBubble.PopEvent -= RestoreVisual;
                replacedBubble.RemoveLock();

                if (board.GetCell(pelletBubble.col, pelletBubble.row, pelletBubble.layer) != null)
                {
                    board.RemoveCell(pelletBubble.col, pelletBubble.row, pelletBubble.layer);
                    PoolManager.PoolObject(pelletBubble.gameObject);
                    board.SetCell(replacedBubble.col, replacedBubble.row, replacedBubble, replacedBublLayer);
                    replacedBubble.bubbleArt.SetActive(true);
                }
                else
                {
                    if (pelletBubble.isDropped == false)
                    {
                        PoolManager.PoolObject(replacedBubble.gameObject);
                    }
                    else
                    {
                        if (replacedBubble != null && replacedBubble.bubbleArt != null)
                        {
                            replacedBubble.bubbleArt.SetActive(!replacedBubble.isFloating);
                        }
                        else
                        {
                            Debug.LogWarning(string.Format("[FoodBubbleShooter] Unexpected Behavior: {0} is Null", (replacedBubble == null ? "Bubble" : "Art")));
                        }
                    }
                }

                if (mirrorBubble != null)
                {
                    mirrorBubble.RestoreColorAfterSuper();
                }
            }
        }

        /// <summary>
        /// After the base second chance, the bubbles-left animation check and the timeout resume,
        /// and each pet is reset.
        /// </summary>
        protected override IEnumerator SecondChanceSequence(int quantity)
        {
            yield return base.SecondChanceSequence(quantity);

            m_pacAnimBubbleShooterExtension.RunPacManAnimationBubblesLeftCheck(bubbleQueue.bubbleCount, true);
            m_pacAnimBubbleShooterExtension.EnabledPacTimeout(true);

            if (m_pacFoodBubbles.Count > 0)
            {
                foreach (PacFoodBubble bubble in m_pacFoodBubbles)
                {
                    if (bubble != null)
                    {
                        bubble.SecondChancePetReset();
                    }
                }
            }
        }

        /// <summary>
        /// Button 1 is ignored while a second-chance rainbow is pending; buttons 2 and 3 have no
        /// such lock.
        /// </summary>
        public void BoosterButton1Clicked()
        {
            if (m_rainbowBubbleFromSecondChance == false)
            {
                DoBoosterButtonClicked(PacPopLevelData.InGameBooster1);
            }
        }

        public void BoosterButton2Clicked()
        {
            // The level data names which booster each button triggers.
            DoBoosterButtonClicked(PacPopLevelData.InGameBooster2);
        }

        public void BoosterButton3Clicked()
        {
            DoBoosterButtonClicked(PacPopLevelData.InGameBooster3);
        }

        /// <summary>
        /// Hook called when a Rainbow booster is undone, after the original bubble has been put
        /// back.
        /// </summary>
        protected virtual void ForceHandleSwapEvent()
        {
        }

        /// <summary>
        /// Rainbow and SuperBlast act as toggles on the active bubble. The first click saves its
        /// type and color, swaps it, spends one booster and logs one use. A second click before the
        /// reset point puts the saved type and color back, refunds the booster and logs -1.
        /// SuperAim only turns on: it sets the infinite aim line for AIM_LINE_THROWS landings.
        /// </summary>
        protected void ActivateInGameBooster(int boosterType)
        {
            switch (boosterType)
            {
                case (int)BoosterType.EditorBoosterTypesInGame.Rainbow: // Rainbow - 68
                    if (bubbleQueue.activeBubble != null)
                    {
                        if (InGameBoosterActive(boosterType) == false)
                        {
                            ReplacedForRainbowBubble = bubbleQueue.activeBubble.bubbleType;
                            ReplacedBubbleColor = bubbleQueue.activeBubble.bubbleColorMask;
                            bubbleQueue.ReplaceActiveBubble(RAINBOW_BUBBLE);

                            ChangeBoosterQuantity(boosterType, -1);

                            AddToAnalyticBoostersUsed(boosterType, 1);
                        }
                        else
                        {
                            bubbleQueue.ReplaceActiveBubble(ReplacedForRainbowBubble);
                            bubbleQueue.activeBubble.bubbleColorMask = ReplacedBubbleColor;

                            ForceHandleSwapEvent();
                            ReplacedForRainbowBubble = -1;
                            m_pacAnimBubbleShooterExtension.RunPacManAnimationBubblesLeftCheck(bubbleQueue.bubbleCount, true);

                            ChangeBoosterQuantity(boosterType, 1);

                            AddToAnalyticBoostersUsed(boosterType, -1);
                        }
                    }
                    break;
                case (int)BoosterType.EditorBoosterTypesInGame.SuperAim: // Super Aim lines
                    if (InGameBoosterActive(boosterType) == false)
                    {
                        bubbleLauncher.aimLineMode = BubbleLauncher.AimLineMode.infinite;
                        ChangeBoosterQuantity(boosterType, -1);

                        RemainingAimLineThrows = AIM_LINE_THROWS;

                        AddToAnalyticBoostersUsed(boosterType, 1);
                    }
                    break;
                case (int)BoosterType.EditorBoosterTypesInGame.SuperBlast: // Super Blast - 69
                    if (bubbleQueue.activeBubble != null)
                    {
                        if (InGameBoosterActive(boosterType) == false)
                        {
                            ReplacedForSuperBlastBubble = bubbleQueue.activeBubble.bubbleType;
                            ReplacedBubbleColor = bubbleQueue.activeBubble.bubbleColorMask;
                            bubbleQueue.ReplaceActiveBubble(SUPER_BLAST_BUBBLE);

                            ChangeBoosterQuantity(boosterType, -1);

                            AddToAnalyticBoostersUsed(boosterType, 1);
                        }
                        else
                        {
                            bubbleQueue.ReplaceActiveBubble(ReplacedForSuperBlastBubble);
                            bubbleQueue.activeBubble.bubbleColorMask = ReplacedBubbleColor;

                            ReplacedForSuperBlastBubble = -1;
                            m_pacAnimBubbleShooterExtension.RunPacManAnimationBubblesLeftCheck(bubbleQueue.bubbleCount, true);

                            ChangeBoosterQuantity(boosterType, 1);

                            AddToAnalyticBoostersUsed(boosterType, -1);
                        }
                    }
                    break;
                default:
                    Debug.LogError("ActivateInGameBooster() - Unsupported booster - " + boosterType);
                    break;
            }
        }

        /// <summary>
        /// SuperAim counts as active while the aim line is infinite; the other two are active while
        /// a replaced type is stored. Unknown ids log an error and return false.
        /// </summary>
        public bool InGameBoosterActive(int boosterType)
        {
            switch (boosterType)
            {
                case (int)BoosterType.EditorBoosterTypesInGame.Rainbow:
                    return (ReplacedForRainbowBubble != -1);
                case (int)BoosterType.EditorBoosterTypesInGame.SuperAim:
                    return (bubbleLauncher.aimLineMode == BubbleLauncher.AimLineMode.infinite);
                case (int)BoosterType.EditorBoosterTypesInGame.SuperBlast:
                    return (ReplacedForSuperBlastBubble != -1);
                default:
                    Debug.LogError("InGameBoosterActive() - Unsupported booster - " + boosterType);
                    break;
            }

            return false;
        }

        /// <summary>
        /// The booster name from the level data is compared with the enum names, and the matching
        /// booster is applied only if CanUseBooster allows it.
        /// </summary>
        private void DoBoosterButtonClicked(string booster)
        {
            if (booster.Equals(BoosterType.EditorBoosterTypesInGame.Rainbow.ToString()))
            {
                // Editor booster rainbow turns your active bubble into a rainbow, not the queued one
                if (CanUseBooster((int)BoosterType.EditorBoosterTypesInGame.Rainbow))
                {
                    ActivateInGameBooster((int)BoosterType.EditorBoosterTypesInGame.Rainbow);
                    if (TutorialBoosterActiveEvent != null)
                    {
                        TutorialBoosterActiveEvent((int)BoosterType.EditorBoosterTypesInGame.Rainbow);
                    }
                }
            }
            else if (booster.Equals(BoosterType.EditorBoosterTypesInGame.SuperAim.ToString()))
            {
                // Editor Super Aim Line will match Pac-Man's pre-game experience, but for bouncing their active bubble
                if (CanUseBooster((int)BoosterType.EditorBoosterTypesInGame.SuperAim))
                {
                    ActivateInGameBooster((int)BoosterType.EditorBoosterTypesInGame.SuperAim);
                    if (TutorialBoosterActiveEvent != null)
                    {
                        TutorialBoosterActiveEvent((int)BoosterType.EditorBoosterTypesInGame.SuperAim);
                    }
                }
            }
            else if (booster.Equals(BoosterType.EditorBoosterTypesInGame.SuperBlast.ToString()))
            {
                // Editor booster super blast will line clear a column on game board of the active bubbles color
                if (CanUseBooster((int)BoosterType.EditorBoosterTypesInGame.SuperBlast))
                {
                    ActivateInGameBooster((int)BoosterType.EditorBoosterTypesInGame.SuperBlast);
                    if (TutorialBoosterActiveEvent != null)
                    {
                        TutorialBoosterActiveEvent((int)BoosterType.EditorBoosterTypesInGame.SuperBlast);
                    }
                }
            }
            else
            {
                Debug.LogError("DoBoosterButtonClicked() - Unsupported booster - " + booster);
            }
        }

        /// <summary>
        /// Rainbow and SuperBlast block each other. An already active booster always passes so it
        /// can be undone; otherwise at least one must be in stock. A SuperAim click while active
        /// passes here but ActivateInGameBooster ignores it.
        /// </summary>
        private bool CanUseBooster(int boosterType)
        {
            bool valid = true;
            switch (boosterType)
            {
                case (int)BoosterType.EditorBoosterTypesInGame.Rainbow:
                    if (ReplacedForSuperBlastBubble != -1)
                    {
                        valid = false;
                    }
                    break;
                case (int)BoosterType.EditorBoosterTypesInGame.SuperBlast: // do not allow the bubble to be replaced with a rainbow when super blast is already active so fireball color remain pure
                    if (ReplacedForRainbowBubble != -1)
                    {
                        valid = false;
                    }
                    break;
            }

            if (!valid)
            {
                return valid;
            }

            valid = false;

            if (InGameBoosterActive(boosterType) == false)
            {
                if (GetBoosterQuantity(boosterType) > 0)
                {
                    valid = true;
                }
            }
            else
            {
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// The returned total is clamped to 0 to 99. With a SaveService, only the raw change is
        /// passed to the inventory and the clamped total is what gets reported. For example, with
        /// stock 0 and amount -1, the event reports 0 while the inventory is asked to remove 1. An
        /// amount of 0 changes nothing, but the counts are still broadcast.
        /// </summary>
        public int ChangeBoosterQuantity(int whichOne, int amount)
        {
            int boosterTotal = GetBoosterQuantity(whichOne);
            if (amount < 0) // less than zero so lets remove
            {
                boosterTotal += amount;
                if (boosterTotal < 1)
                {
                    boosterTotal = 0;
                }

                if (SaveService != null)
                {
                    SaveService.playerData.RemoveInventoryQuantity(whichOne, amount * -1);
                }
                else
                {
                    m_editorOnlyBoosterQuantity[whichOne] = boosterTotal;
                }
            }
            else if (amount > 0) // more than zero so lets add
            {
                boosterTotal += amount;
                if (boosterTotal > 99)
                {
                    boosterTotal = 99;
                }

                if (SaveService != null)
                {
                    SaveService.playerData.AddInventoryQuantity(whichOne, amount);
                }
                else
                {
                    m_editorOnlyBoosterQuantity[whichOne] = boosterTotal;
                }
            }

            if (BoosterQuantityUpdatedEvent != null)
            {
                BoosterQuantityUpdatedEvent(whichOne, boosterTotal);
            }

            // then update the rest
            foreach (int boosterID in new int[3] { 1, 2, 3 })
            {
                if (whichOne != boosterID && BoosterQuantityUpdatedEvent != null)
                {
                    BoosterQuantityUpdatedEvent(boosterID, GetBoosterQuantity(boosterID));
                }
            }

            return boosterTotal;
        }

        /// <summary>
        /// Without a SaveService, each booster starts at 99 the first time it is read.
        /// </summary>
        public int GetBoosterQuantity(int whichOne)
        {
            if (SaveService != null)
            {
                return SaveService.playerData.GetInventoryQuantity(whichOne);
            }

            if (!m_editorOnlyBoosterQuantity.ContainsKey(whichOne))
            {
                m_editorOnlyBoosterQuantity.Add(whichOne, 99);
            }

            return m_editorOnlyBoosterQuantity[whichOne];
        }

        /// <summary>
        /// Unsubscribes itself first so the pellet pays out only once; its score gets the current
        /// combo multiplier.
        /// </summary>
        public void OnBonusPelletPopped(IBubble bubble)
        {
            bubble.PopEvent -= OnBonusPelletPopped;

            int pelletScore = CalculateScore(bubble.popScore);

            AwardPointsBonusMode(pelletScore, bubble.gameObject.transform.position);
        }

        /// <summary>
        /// Amounts of 0 or less are ignored, with no score change and no floating text.
        /// </summary>
        public void AwardPointsBonusMode(int extraPoints, Vector3 scoreSpawnPosition)
        {
            if (extraPoints > 0)
            {
                score += extraPoints;

                SpawnScoreAtPosition(extraPoints, scoreSpawnPosition);
            }
        }

        /// <summary>
        /// The bounce score is added to the score even when it is 0 or less, but a floating text
        /// appears only for positive scores. Bounces on one pachinko share a single text until its
        /// animation ends.
        /// </summary>
        protected virtual void OnBubbleBounce(int bounceScore, IPachinko pachinko)
        {
            score += bounceScore;

            if (bounceScore > 0)
            {
                if (m_scoreTextEffectDict.ContainsKey(pachinko.pachinkoID))
                {
                    m_scoreTextEffectDict[pachinko.pachinkoID].score += bounceScore;
                }
                else
                {
                    IScoreTextEffect scoreText = SpawnScoreAtPos(bounceScore, pachinko.scoreOffset.position, true);
                    scoreText.AnimationEndEvent += RemoveScoreListener;
                    
                    m_scoreTextEffectDict.Add(pachinko.pachinkoID, scoreText);
                }
            }
        }

        /// <summary>
        /// Finds the entry by value and removes it, so the next bounce on that pachinko spawns a
        /// fresh text.
        /// </summary>
        private void RemoveScoreListener(IScoreTextEffect scoreEffectToRemove)
        {
            if (m_scoreTextEffectDict.ContainsValue(scoreEffectToRemove))
            {
                KeyValuePair<int,IScoreTextEffect> keyValue = m_scoreTextEffectDict.Where(kvp => kvp.Value == scoreEffectToRemove).First();
                m_scoreTextEffectDict.Remove(keyValue.Key);
            }
        }

        /// <summary>
        /// Must be called before the first StartTurnSequence for the RainbowPellet and ObstacleSwap
        /// boosters to take effect, since those are applied from the first turn.
        /// </summary>
        public void AddPreGameBooster(BoosterType.EditorBoosterTypesPreGame booster)
        {
            m_activePregameBoosters.Add(booster);
        }

        /// <summary>
        /// Queued bubbles get a SortingOrder if their art has none. They are drawn on the
        /// Foreground layer at order 1 only when the art carries a SetSortingLayer component.
        /// </summary>
        protected override void OnBubbleAddedOnQueue(IBubble bubble)
        {
            base.OnBubbleAddedOnQueue(bubble);

            SetSortingLayer layer = bubble.bubbleArt.GetComponent<SetSortingLayer>();
            SortingOrder sortOrder = bubble.bubbleArt.GetComponent<SortingOrder>();
            if (sortOrder == null)
            {
                sortOrder = bubble.bubbleArt.AddComponent<SortingOrder>();
            }

            if (layer != null && sortOrder != null)
            {
                layer.sortingLayer = "Foreground";
                sortOrder.sortingOrder = 1;
            }
        }

        /// <summary>
        /// Points the flying bubble at the HUD's pet icon location and glows that icon when the
        /// bubble arrives.
        /// </summary>
        private void HandleRequestFlyToPosition(PacFoodBubble thisBubble)
        {
            thisBubble.FlyToPosition =  new Vector3(HudInstance.GetPacFriendHUDFlyToWorldLoc.x, HudInstance.GetPacFriendHUDFlyToWorldLoc.y, HudInstance.GetPacFriendHUDFlyToWorldLoc.z);
            thisBubble.FlyToCallback = HandleFlyToEffectFinished;
        }

        private void HandleRequestFlyToPositionFruit(ColorlessFoodBubble thisBubble)
        {
            thisBubble.FlyToPosition = new Vector3(HudInstance.GetPacFriendHUDFlyToWorldLoc.x, HudInstance.GetPacFriendHUDFlyToWorldLoc.y, HudInstance.GetPacFriendHUDFlyToWorldLoc.z);
            thisBubble.FlyToCallback = HandleFlyToEffectFinished;
        }

        private void HandleFlyToEffectFinished()
        {
            HudInstance.PlayHudIconGlowEffectForFlyTo();
        }

        /// <summary>
        /// Every cell is unlocked first. Wildcards are force-popped whatever their state; other
        /// bubbles pop only if they are not already scheduled, dropped or popped. Super chomps pop
        /// without triggering their effect.
        /// </summary>
        public void PopAllBubbles()
        {
            // dump em all   
            IBubble[] cells = board.cells;
            foreach (IBubble cell in cells)
            {
                if (cell != null)
                {
                    cell.RemoveLock(true);
                    MultiHitWildcardBubble wildcard = cell as MultiHitWildcardBubble;
                    if (wildcard != null)
                        wildcard.ForcePop();
                    else if (cell.isScheduledToPop == false && cell.isDropped == false && cell.isPopped == false)
                    {
                        SuperChompBubble superChomp = cell as SuperChompBubble;
                        if (superChomp != null)
                        {
                            superChomp.PopWithoutActivating();
                        }
                        else
                        {
                            cell.Pop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each frame while the super is active and its bubble not yet thrown, the character faces
        /// left above 100 degrees, right below 80 and up in between.
        /// </summary>
        private IEnumerator CheckSuperDirection()
        {
            while (IsSuperActive && superDirectionCheck == true)
            {
                if (pacBubbleLauncher.angle > 100f)
                {
                    m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Ball_IdleLeft,null);
                }
                else if (pacBubbleLauncher.angle < 80f)
                {
                    m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Ball_IdleRight,null);
                }
                else
                {
                    m_pacAnimBubbleShooterExtension.PlayPacManAnimation(PacManAnimStates.Ball_IdleUp,null);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Empty and virtual so subclasses can add per-frame work.
        /// </summary>
        protected virtual void Update() { }
        #endregion

        #region analytics
        /// <summary>
        /// Adds up the net uses; a Rainbow used and then undone adds +1 and -1, giving 0.
        /// </summary>
        public int TotalBoostersUsed
        {
            get
            {
                int total = 0;
                foreach (int amt in m_usedBoosters.Values)
                {
                    total += amt;
                }

                return total;
            }
        }

        /// <summary>
        /// The first call for an id creates its entry; later calls add to it. The used-booster
        /// tally below works the same way.
        /// </summary>
        public void AddToAnalyticBoostersPurchased(int boosterType, int howMany)
        {
            if (m_purchasedBoosters.ContainsKey(boosterType))
            {
                m_purchasedBoosters[boosterType] = m_purchasedBoosters[boosterType] + howMany;
            }
            else
            {
                m_purchasedBoosters.Add(boosterType, howMany);
            }
        }

        public int GetAnalyticBoostersPurchased(int boosterType)
        {
            if (m_purchasedBoosters.ContainsKey(boosterType))
            {
                return m_purchasedBoosters[boosterType];
            }
            return 0;
        }

        public void AddToAnalyticBoostersUsed(int boosterType, int howMany)
        {
            if (m_usedBoosters.ContainsKey(boosterType))
            {
                m_usedBoosters[boosterType] = m_usedBoosters[boosterType] + howMany;
            }
            else
            {
                m_usedBoosters.Add(boosterType, howMany);
            }
        }

        public int GetAnalyticBoostersUsed(int boosterType)
        {
            if (m_usedBoosters.ContainsKey(boosterType))
            {
                return m_usedBoosters[boosterType];
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Setting the segment count to 0 makes IsGameWon true unless a pac attack is running.
        /// </summary>
        public virtual void InstantWinHack()
        {
            FoodCountSegment = 0;
        }

        /// <summary>
        /// Turns on collision for every BlinkyBubble; called when a BounceChomp super starts and
        /// when a MagicBubble fires its fireball.
        /// </summary>
        private void MagicBubbleFireballHack()
        {
            foreach (IBubble bubble in board.cells)
            {
                BlinkyBubble blinkyBubble = bubble as BlinkyBubble;
                if (blinkyBubble != null)
                {
                    blinkyBubble.ForceCollisionOnForMagicBubble();
                }
            }
        }

        /// <summary>
        /// Only bubbles present at Load get this callback, since Load is its only caller.
        /// </summary>
        private void AssignMagicBubbleCallback(IBubble bubble)
        {
            MagicBubble magicBubble = bubble as MagicBubble;

            if (magicBubble != null)
            {
                magicBubble.FireballBubbleFiredCallback = MagicBubbleFireballHack;
            }
        }

        /// <summary>
        /// After the delay, the music is paused and the clip played. The music resumes once the
        /// clip has stopped, checked at the end of each frame and at least once.
        /// </summary>
        private IEnumerator PlaySFXAndPauseMusic(AudioClip audioClipToPlay, float initialDelay = .01f)
        {
            yield return new WaitForSeconds(initialDelay);
            AudioManager.instance.PauseBkgMusic(true);             
            int soundEffectId = AudioManager.instance.PlaySoundEffect(audioClipToPlay);            
            do
            {
                yield return new WaitForEndOfFrame();
            }
            while (AudioManager.instance.IsSoundEffectPlaying(soundEffectId));
            AudioManager.instance.PauseBkgMusic(false);
        }

        /// <summary>
        /// Check if the active bubble is a RainbowBubble whose MiscId is not 0; also true when there is no active bubble
        /// </summary>
        public bool IsRainbowBoosterFromRainbowPellet()
        {
            // A rainbow carries MiscId 1 when it comes from the pre-game RainbowPellet booster in
            // HandlePregameRainbowBooster; OnBubbleThrown resets MiscId to 0 on every throw.
            if (bubbleQueue != null && bubbleQueue.activeBubble != null)
            {
                if (bubbleQueue.activeBubble.bubbleType == RAINBOW_BUBBLE)
                {
                    if (bubbleQueue.activeBubble.MiscId != 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }

            return false;
        }
    }
}
