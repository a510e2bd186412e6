/*
 * Drives the Pac-Man character and its ball form as an animation state machine, with each state
 * owning one clip on one of two lazily created BoneAnimation instances. Callers request states
 * through SetAnimationState or QueueNextAnimationState. StartState plays the state's clip, and
 * UpdateState counts finished plays, then moves to a follow-up state or fires a one-shot callback.
 * A super turn runs through these states in order: Super_Transform, then the ball states, then
 * Ball_FlyAway, then Intro, then Idle. Two per-turn flags stop most requests once the ball has
 * been thrown or the turn has ended, and Intro or Lose clears them. In Idle, a timer that touch or
 * mouse input resets picks a random timeout clip after ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;
using QuameVio.BubbleShooter;
using SortingLayer = QuameVio.BubbleShooter.SortingLayer;

namespace QuameVio.PacPop {

	/// <summary>
	/// Each state maps to one clip name and a target rig in m_animationToPlayForState; states
	/// without an entry, such as Start and Idle, are handled directly in StartState and
	/// UpdateState.
	/// </summary>
	public class PacManAnimController : Utils.MBStateMachine<PacManAnimStates> {

		public event System.Action					HideSuperArtworkEvent;
		public System.Action<int>					exitEventTrigger;

		[SerializeField] private string				m_sortingLayerToPlacePac = "BubbleQueueBack";


		[SerializeField] private BoneAnimation      m_pacManPrefab;
        [SerializeField] private Transform			m_pacManPlacement;
		[SerializeField] private Camera				m_activeCamera;
		[SerializeField] private BoneAnimation      m_pacManBallPrefab;
		[SerializeField] private Transform			m_pacManBallPlacement;
		[SerializeField] private GameObject			m_superChompBallEffect;
		[SerializeField] private GameObject			m_superSplitBallEffect;
		[SerializeField] private GameObject			m_superBounceBallEffect;
		[SerializeField] private GameObject			m_superLineBallEffect;
		private SuperType							m_superActiveType;

		private BoneAnimation						m_pacManInstance;
		private BoneAnimation						m_pacManBallInstance;

		/// <summary>
		/// Seconds since the last touch or mouse input, or since the last timeout clip began; it
		/// grows by Time.deltaTime on every update.
		/// </summary>
		private float								m_timeOutTimer;
		private bool								m_timeOutActive		= true;
		private const float							TIMEOUT_TIMER		= 10.0f;

		private const string						BALL_INTRO_ANIM		= "aim_up";
		private const string						PAC_MAN_INTRO_ANIM	= "intro";

		/// <summary>
		/// Number of plays before the state completes; 99 or more acts as a sentinel for endless
		/// looping, because UpdateState then resets the counter on each pass.
		/// </summary>
		private int									m_animLoopNumerOfTimes	= 1;
		private int									m_animLoopCounter		= 0;

		private System.Action<PacManAnimStates>		m_callbackOnDone;

		private readonly List<string>				m_idleAnims		= new List<string> { "idle_default", "idle_mouthclose", "idle_lookaround", "idle_lookLt", "idle_lookRt" };
		/// <summary>
		/// Follow-up state entered once the current state completes; Idle means nothing special is
		/// pending.
		/// </summary>
		private PacManAnimStates					m_afterState	= PacManAnimStates.Idle;
		/// <summary>
		/// True when the follow-up came from QueueNextAnimationState, so it goes through
		/// SetAnimationState's setup rather than a bare ChangeState.
		/// </summary>
		private bool								m_afterStateIsQueued;

		private GameObject							m_superBallEffectInstance;
		/// <summary>
		/// Set once per turn by BubbleThrownEnded and SuperEndOfTurn; while either is set,
		/// SetAnimationState rejects most states, and EndState of Intro or Lose clears both.
		/// </summary>
		private bool								m_bubbleThrownEndedCalled;
		private bool								m_endOfTurnSuperCalled;

		/// <summary>
		/// Arguments are clip name, endless loop, play count (only values above 1 take effect) and
		/// whether the clip belongs to the ball rig rather than the character.
		/// </summary>
		private readonly Dictionary<PacManAnimStates, PacManAnimInfo>   m_animationToPlayForState = new Dictionary<PacManAnimStates, PacManAnimInfo>
		{
			{ PacManAnimStates.Win,					PacManAnimInfo.GetInstance("win",				false,		-1,		false)	},
			{ PacManAnimStates.Win_Idle,			PacManAnimInfo.GetInstance("hellothere",		true,		-1,		false)	},
			{ PacManAnimStates.Lose,				PacManAnimInfo.GetInstance("lose",				false,		-1,		false)	},
            { PacManAnimStates.Lose_Idle,           PacManAnimInfo.GetInstance("lose_idle",			true,		-1,		false)	},
            { PacManAnimStates.Booster_Activate,    PacManAnimInfo.GetInstance("booster_activate",	false,		-1,		false)  },
            { PacManAnimStates.Booster_Idle,        PacManAnimInfo.GetInstance("booster_idle",		true,		-1,		false)  },
            { PacManAnimStates.Booster_Yaaah,       PacManAnimInfo.GetInstance("booster_yaaaah",	false,		-1,		false)  },
            { PacManAnimStates.Booster_BackToIdle,  PacManAnimInfo.GetInstance("booster_back2idle", false,		-1,		false)  },
			{ PacManAnimStates.Intro,				PacManAnimInfo.GetInstance("intro",				false,		-1,		false)	},
            { PacManAnimStates.Idle_One_Left,       PacManAnimInfo.GetInstance("idle_01left",       true,		-1,		false)  },
            { PacManAnimStates.Idle_Ten_Left,       PacManAnimInfo.GetInstance("idle_10left",       true,		-1,		false)  },
            { PacManAnimStates.Match_Small,			PacManAnimInfo.GetInstance("match_small",		false,		-1,		false)	},
			{ PacManAnimStates.Match_Med,			PacManAnimInfo.GetInstance("match_med",			false,		-1,		false)	},
			{ PacManAnimStates.Match_Large,			PacManAnimInfo.GetInstance("match_large",		false,		-1,		false)	},
			{ PacManAnimStates.Duck_And_Cover,		PacManAnimInfo.GetInstance("duck&cover",		false,		-1,		false)	},
			{ PacManAnimStates.Timeout_Cellphone,	PacManAnimInfo.GetInstance("idle_cellphone",	false,		-1,		false)	},
			{ PacManAnimStates.Timeout_Juggle,		PacManAnimInfo.GetInstance("idle_juggle",		false,		-1,		false)	},
			{ PacManAnimStates.Timeout_Popcorn,     PacManAnimInfo.GetInstance("idle_popcorn",		false,		-1,		false)	},
			{ PacManAnimStates.Timeout_CabbagePatch,PacManAnimInfo.GetInstance("super_cabbagepatch",false,		6,		false)	},
			{ PacManAnimStates.Super_Transform,		PacManAnimInfo.GetInstance("super_transform",	false,		-1,		false)	},
			{ PacManAnimStates.Super_FingerPoint,	PacManAnimInfo.GetInstance("super_fingerpoint",	false,		-1,		false)	},
			{ PacManAnimStates.Exit,				PacManAnimInfo.GetInstance("exit",				false,		-1,		false)	},

            { PacManAnimStates.Ball_IdleUp,         PacManAnimInfo.GetInstance("aim_up",		    true,		-1,		true)   },
            { PacManAnimStates.Ball_IdleLeft,       PacManAnimInfo.GetInstance("aim_lt",			true,		-1,		true)   },
            { PacManAnimStates.Ball_IdleRight,      PacManAnimInfo.GetInstance("aim_rt",			true,		-1,		true)   },
            { PacManAnimStates.Ball_ChompUp,        PacManAnimInfo.GetInstance("chomp_up",			true,		-1,		true)   },
            { PacManAnimStates.Ball_ChompLeft,      PacManAnimInfo.GetInstance("chomp_lt",			true,		-1,		true)   },
            { PacManAnimStates.Ball_ChompRight,     PacManAnimInfo.GetInstance("chomp_rt",			true,		-1,		true)   },
			{ PacManAnimStates.Ball_FlyAway,		PacManAnimInfo.GetInstance("pop_flyaway",		false,		-1,		true)	},
			{ PacManAnimStates.Ball_Transform,		PacManAnimInfo.GetInstance("pop_transform",		false,		-1,		true)	}
        };

		#region external facing interface
		/// <summary>
		/// Gate first: after a throw or end of turn, only Ball_FlyAway and Super_Transform pass,
		/// unless a callback is supplied or the state is Lose, Win, Exit or a Ball_Idle state.
		/// Requesting the state already running is ignored, and in that case the callback is never
		/// stored.
		/// </summary>
		public void	SetAnimationState(PacManAnimStates newAnimState, System.Action<PacManAnimStates> callbackOnDone = null)
		{
			bool canContinue = true;
			if (m_bubbleThrownEndedCalled || m_endOfTurnSuperCalled)
			{
				if (newAnimState != PacManAnimStates.Ball_FlyAway)
				{
					canContinue = false;
				}
				if (newAnimState == PacManAnimStates.Super_Transform)
				{
					canContinue = true;
				}
			}
			if (callbackOnDone != null)
			{
				canContinue = true;
			}
		
			switch (newAnimState)
			{
			case PacManAnimStates.Lose:
				// Losing shows the character and hides the ball, wherever the turn was.
				HideBall(true);
				Hide(false);
				canContinue = true;
				break;
			case PacManAnimStates.Win:
				HideBall(true);				
				canContinue = true;
				break;
			case PacManAnimStates.Exit:
				canContinue = true;
				// The Exit clip's user tags are routed to HandleAnimationTrigger, which turns them
				// into exitEventTrigger calls.
				PacManBoneAnim.RegisterUserTriggerDelegate(HandleAnimationTrigger);
				break;
			case PacManAnimStates.Ball_IdleLeft:
				canContinue = true;
				break;
			case PacManAnimStates.Ball_IdleRight:
				canContinue = true;
				break;
			case PacManAnimStates.Ball_IdleUp:
				canContinue = true;
				break;
			}
		
			if (canContinue && (State != newAnimState))
			{
				// Each accepted request starts from defaults: a single play, Idle as follow-up,
				// nothing queued, and the new callback replacing any old one.
				m_afterState			= PacManAnimStates.Idle;
				m_afterStateIsQueued	= false;
				m_callbackOnDone		= callbackOnDone;
				m_animLoopCounter		= 0;
				m_animLoopNumerOfTimes	= 1;
				switch (newAnimState)
				{
				case PacManAnimStates.Win:
					// Example: Win keeps the count at 3, because StartState leaves it alone for a
					// non-looping entry with play count -1. Plays one and two re-enter the state,
					// and the third completes into Win_Idle, whose loop flag then sets 99.
					m_animLoopNumerOfTimes	= 3;
					m_afterState			= PacManAnimStates.Win_Idle;
					break;
                case PacManAnimStates.Booster_Activate:
                    m_afterState            = PacManAnimStates.Booster_Idle;
                    break;
                case PacManAnimStates.Booster_Yaaah:
                    m_afterState            = PacManAnimStates.Booster_BackToIdle;
                    break;
                case PacManAnimStates.Lose:
					m_afterState			= PacManAnimStates.Lose_Idle;
					break;
				case PacManAnimStates.Duck_And_Cover:
					// Ducking during a booster idle or one of the moves-left idles returns to that
					// same idle afterward; from any other state it returns to Idle.
					switch (State)
					{
						case PacManAnimStates.Booster_Idle:
						case PacManAnimStates.Idle_One_Left:
						case PacManAnimStates.Idle_Ten_Left:
							m_afterState = State;
							break;
					}
					break;
				case PacManAnimStates.Ball_FlyAway:
					m_afterState = PacManAnimStates.Intro;
					break;
				case PacManAnimStates.Super_Transform:
					m_afterState = PacManAnimStates.Ball_IdleUp;
					// The ball rig starts its aim-up clip here, while the transform clip is still
					// playing on the character.
					PacManBallBoneAnim.Play(BALL_INTRO_ANIM);
					break;
				}
				ChangeState(newAnimState);
			}
		}

		/// <summary>
		/// Only takes effect when no follow-up other than Idle is already set and no completion
		/// callback is waiting, so an earlier Win, Lose or booster chain is not overwritten. A
		/// looping state never completes, so anything queued behind it waits until some other
		/// request changes the state.
		/// </summary>
		public void		QueueNextAnimationState(PacManAnimStates newState)
		{
			if ((State			!= newState)	&&
				(m_afterState	== PacManAnimStates.Idle) && (m_callbackOnDone == null))
			{
				m_afterState			= newState;
				m_afterStateIsQueued	= true;
			}
		}

		public PacManAnimStates		GetAnimationState()
		{
			return State;
		}

        public Camera GameCamera
        {
            get; set;
        }

		/// <summary>
		/// Hiding moves the rig far off-screen instead of deactivating it, so its animation keeps
		/// its state; showing puts it back at the placement origin after a few frames.
		/// </summary>
		public void		Hide(bool hidden)
		{
			if (!hidden)
			{
				StartCoroutine(ShowInAFewFrames(false));
			}
			else
			{
				PacManBoneAnim.gameObject.transform.localPosition = new Vector3(-10000.0f, -10000.0f, -10000.0f);
			}
		}

		public void		HideBall(bool hidden)
		{
			if (!hidden)
			{
				StartCoroutine(ShowInAFewFrames(true));
			}
			else
			{
				PacManBallBoneAnim.gameObject.transform.localPosition = new Vector3(-10000.0f, -10000.0f, -10000.0f);
			}
		}

		public bool		TimeOutActive
		{
			get
			{
				return m_timeOutActive;
			}
			set
			{
				m_timeOutActive = value;
			}
		}

		public void		ResetTimeOut()
		{
			TimeOutTimer = 0.0f;
		}

		/// <summary>
		/// The ball is moved back under m_pacManBallPlacement when Ball_FlyAway ends.
		/// </summary>
		public void		ParentPacBallTo(Transform thisTransform)
		{
			PacManBallBoneAnim.gameObject.transform.SetParent(thisTransform);
		}

		public void		BubbleThrownStart()
		{
			if (IsInBallState)
			{
			}
		}

		/// <summary>
		/// Runs at most once per turn and only while a ball state is active. The flag is set after
		/// the switch, so LineChomp's own SetAnimationState call still passes the gate. The delayed
		/// SuperChomp fly-away also passes later, because Ball_FlyAway is always allowed.
		/// </summary>
		public void		BubbleThrownEnded()
		{
			if ((m_bubbleThrownEndedCalled == false) &&
				(IsInBallState))
			{
				switch (SuperActiveType)
				{
				case SuperType.SuperChomp:			StartCoroutine(WaitThenSetAnimation(1.0f, PacManAnimStates.Ball_FlyAway));	break;
				case SuperType.SplitChomp:			StartCoroutine(WaitThenHideBall(1.0f));										break;
				case SuperType.LineChomp:			SetAnimationState(PacManAnimStates.Ball_ChompUp);							StartCoroutine(WaitThenHideBall(1.2f));		break;
				case SuperType.BounceChomp:			/* Hide ball in the Launch Ball Step */						break;
				default:							HideBall(true);																break;
				}
				m_bubbleThrownEndedCalled = true;
			}
		}

		public void		SuperEndOfTurn()
		{
			if ((m_endOfTurnSuperCalled == false) &&
				(IsInBallState))
			{
				switch (SuperActiveType)
				{
				case SuperType.SuperChomp:		break;		// can be either hide or fly away, don't worry about it
				// BounceChomp hides the ball here instead of at the throw; the default case,
				// LineChomp included, only starts the fly-away.
				case SuperType.BounceChomp:		HideBall(true);	SetAnimationState(PacManAnimStates.Ball_FlyAway);			break;
				default:						SetAnimationState(PacManAnimStates.Ball_FlyAway);							break;
				}

				m_endOfTurnSuperCalled = true;
			}
		}

		/// <summary>
		/// The horizontal component picks the chomp direction. For example, x = -0.6 gives
		/// ChompLeft, x = 0.3 gives ChompUp, and only values beyond ±0.45 turn sideways.
		/// </summary>
		public void		BubbleWaypointStarted(Vector2 direction)
		{
			// swiped in a direction, change the character's facing 
			if (IsInBallState)
			{
				PacManAnimStates newState = State;
				if (direction.x < -0.45f)
				{
					newState = PacManAnimStates.Ball_ChompLeft;
				}
				else if (direction.x > 0.45f)
				{
					newState = PacManAnimStates.Ball_ChompRight;
				}
				else
				{
					newState = PacManAnimStates.Ball_ChompUp;
				}

				if (newState != State)
				{
					SetAnimationState(newState);
				}
			}
		}

		public SuperType	SuperActiveType
		{
			get
			{
				return m_superActiveType;
			}
			set
			{
				m_superActiveType = value;
			}
		}

		/// <summary>
		/// After this, the next PacManBoneAnim or PacManBallBoneAnim access creates fresh instances
		/// from the prefabs.
		/// </summary>
		public void DestroyAllInstances ()
		{
			if (m_pacManBallInstance != null)
			{
				UnityEngine.Object.Destroy(m_pacManBallInstance.gameObject);
				m_pacManBallInstance = null;
			}
			if (m_pacManInstance != null)
			{
				UnityEngine.Object.Destroy(m_pacManInstance.gameObject);
				m_pacManInstance = null;
			}
		}

		/// <summary>
		/// Any existing ball effect is replaced by the one for effectType.
		/// </summary>
		public void TriggerSuperEffectForMagicBubble(SuperType effectType)
		{
			SuperActiveType = effectType;
			SpawnSuperEffectForBall();
		}
		#endregion


		protected override void Start()
		{
			// Reaching the ball getter here also creates the ball instance, so the ball exists but
			// is off-screen from the start.
			HideBall(true);
		}
	
		protected override void StartState()
		{
			switch (State)
			{
				case PacManAnimStates.Start:
					break;
				case PacManAnimStates.Idle:
					// Idle is not in the table, so it only gets a random idle clip here, and the
					// table lookup below does nothing for it.
					RandomIdleAnimation();
					break;
			}
		
			if (m_animationToPlayForState.ContainsKey(State))
			{
				if (m_animationToPlayForState[State].IsBall)
				{
					PacManBallBoneAnim.Play(m_animationToPlayForState[State].AnimName);
				}
				else
				{
					PacManBoneAnim.Play(m_animationToPlayForState[State].AnimName);
				}
				if (m_animationToPlayForState[State].Loop)
				{
					// Looping entries use the sentinel so UpdateState replays them forever.
					m_animLoopNumerOfTimes = 99;
				}
				else if (m_animationToPlayForState[State].TimesToPlay > 1)
				{
					m_animLoopNumerOfTimes = m_animationToPlayForState[State].TimesToPlay;
				}
				else if (m_animLoopNumerOfTimes >= 99)
				{
					m_animLoopNumerOfTimes = 0;
				}
			}
		}
	
		protected override void UpdateState()
		{
			bool finishesLoop = true;
			switch (State)
			{
				case PacManAnimStates.Start:
					break;
				case PacManAnimStates.Idle:
					// While idling, each time a clip ends another random idle clip starts, or a
					// timeout clip once the timer passes TIMEOUT_TIMER. finishesLoop is cleared so
					// Idle never completes through the counter below.
					if (PacManBoneAnim.isPlaying == false)
					{
						finishesLoop = false;

						// if time out
						if (TimeOutActive)
						{
							if (TimeOutTimer > TIMEOUT_TIMER)
							{
								ResetTimeOut();
								PlayTimeOutAnim();
							}
							else
							{
								RandomIdleAnimation();
							}
						}
						// else if not time out
						else
						{
					        RandomIdleAnimation();
						}
					}
					break;
			}

			if (finishesLoop)
			{
				bool isPlaying = true;
				// States missing from the table, such as Start, are treated as still playing and
				// so never complete.
				if (m_animationToPlayForState.ContainsKey(State))
				{
					if (m_animationToPlayForState[State].IsBall)
					{
						isPlaying = PacManBallBoneAnim.isPlaying;
					}
					else
					{
						isPlaying = PacManBoneAnim.isPlaying;
					}
				}
				if (isPlaying == false)
				{
					m_animLoopCounter++;
					// The sentinel keeps the counter at zero, so a looping state always takes the
					// ReEnterState branch.
					if (m_animLoopNumerOfTimes >= 99)
					{
						m_animLoopCounter = 0;
					}
					if (m_animLoopCounter >= m_animLoopNumerOfTimes)
					{
						// Setting the count to 0 before ChangeState lets StartState of a one-shot
						// follow-up complete after its first play, since a counter of 1 is at
						// least 0.
						m_animLoopNumerOfTimes	= 0;
						m_animLoopCounter		= 0;

						if (m_callbackOnDone != null)
						{
							// Callback runs before the transition, so it still receives the
							// finishing state. It is cleared first, so it fires once and not
							// again for the follow-up state.
							System.Action<PacManAnimStates> callbackOnDone = m_callbackOnDone;
							m_callbackOnDone = null;
							callbackOnDone(State);
						}
					
						if (m_afterStateIsQueued)
						{
							// A queued follow-up goes through SetAnimationState, so it faces the
							// turn gate and gets that state's own follow-up and loop count.
							SetAnimationState(m_afterState);
						}
						else
						{
							PacManAnimStates nextState = m_afterState;
							m_afterState = PacManAnimStates.Idle;
							ChangeState(nextState);
						}
					}
					else
					{
						ReEnterState();
					}
				}
			}

			// Runs every update in every state, so input during any clip postpones the next
			// timeout.
			TimeOutTimer += Time.deltaTime;
			if ((Input.touchCount > 0) ||
				(Input.GetMouseButton(0) == true) ||
				(Input.GetMouseButtonDown(0) == true) ||
				(Input.GetMouseButtonUp(0) == true))	// resetting timeout
			{
				ResetTimeOut();
			}
		}

		protected override void EndState()
		{
			switch (State)
			{
				case PacManAnimStates.Start:
					break;
				case PacManAnimStates.Intro:
					// Intro is the last step after a fly-away, and Lose ends the turn, so leaving
					// either makes the next turn's throw and end-of-turn calls work again.
					m_bubbleThrownEndedCalled	= false;
					m_endOfTurnSuperCalled		= false;
					break;
				case PacManAnimStates.Lose:
					m_bubbleThrownEndedCalled	= false;
					m_endOfTurnSuperCalled		= false;
					break;
				case PacManAnimStates.Super_Transform:
					// After the transform the ball takes the character's place: the ball is shown,
					// the character hidden, listeners hide their super artwork, and the ball
					// effect is attached.
					HideBall(false);
					Hide(true);
					if (HideSuperArtworkEvent != null)
					{
						HideSuperArtworkEvent();
					}
					SpawnSuperEffectForBall();
					break;
				case PacManAnimStates.Ball_FlyAway:
					// Undoes any ParentPacBallTo reparenting, swaps visibility back to the
					// character and removes the ball effect; the follow-up Intro state then plays
					// the intro clip.
					PacManBallBoneAnim.gameObject.transform.ParentToAndReset(m_pacManBallPlacement);
					PacManBoneAnim.Play(PAC_MAN_INTRO_ANIM);
					HideBall(true);
					Hide(false);
					DestroySuperEffectForBall();
					break;
			}
			// Both rigs stop on every state exit, so the next state always begins from a stopped
			// clip.
			PacManBoneAnim.Stop();
			PacManBallBoneAnim.Stop();
		}

		/// <summary>
		/// Creates the character from its prefab on first use, under m_pacManPlacement, with a
		/// SortingLayer component set to m_sortingLayerToPlacePac at order 0.
		/// </summary>
		private BoneAnimation PacManBoneAnim
		{
			get
			{
                if (m_pacManInstance == null)
				{
					m_pacManInstance = Instantiate(m_pacManPrefab);
					m_pacManInstance.transform.ParentToAndReset(m_pacManPlacement);

					SortingLayer sorting = m_pacManInstance.gameObject.AddComponent<SortingLayer>();
					sorting.sortingLayerName = m_sortingLayerToPlacePac;
					sorting.sortingOrder     = 0;
				}
                return m_pacManInstance;
			}
        }

		/// <summary>
		/// Same lazy creation as the character, for the ball rig under m_pacManBallPlacement.
		/// </summary>
		private BoneAnimation PacManBallBoneAnim
		{
			get
			{
				if (m_pacManBallInstance == null)
				{
					m_pacManBallInstance = Instantiate(m_pacManBallPrefab);
					m_pacManBallInstance.transform.ParentToAndReset(m_pacManBallPlacement);

					SortingLayer sorting = m_pacManBallInstance.gameObject.AddComponent<SortingLayer>();
					sorting.sortingLayerName = m_sortingLayerToPlacePac;
					sorting.sortingOrder     = 0;
				}
				return m_pacManBallInstance;
			}
		}

        private void RandomIdleAnimation()
        {
            // The integer Random.Range excludes its upper bound, so each of the five idle clips
            // can be chosen.
            PacManBoneAnim.Play(m_idleAnims[Random.Range(0, m_idleAnims.Count)]);
        }
		
		private void PlayTimeOutAnim()
		{
			// Timeout clips are non-looping, so they return to Idle when done, except that
			// CabbagePatch plays six times first.
			PacManAnimStates[] states =
			{
				PacManAnimStates.Timeout_Cellphone,
				PacManAnimStates.Timeout_Juggle,	
				PacManAnimStates.Timeout_Popcorn,	
				PacManAnimStates.Timeout_CabbagePatch
			};
	
			SetAnimationState(states[Random.Range(0, states.Length)]);
		}

		/// <summary>
		/// False for Start, Idle and any other state missing from the table.
		/// </summary>
		private bool IsInBallState
		{
			get
			{
				bool result = false;
				if (m_animationToPlayForState.ContainsKey(State))
				{
					return m_animationToPlayForState[State].IsBall;
				}
				return result;
			}
		}

		private float TimeOutTimer
		{
			get
			{
				return m_timeOutTimer;
			}
			set
			{
				m_timeOutTimer = value;
			}
		}

		/// <summary>
		/// Three end-of-frame waits pass before the rig returns to its local origin; a Hide(true)
		/// within that time is overridden when the coroutine finishes.
		/// </summary>
		private IEnumerator ShowInAFewFrames(bool isBall)
		{
			WaitForEndOfFrame endOfFrameWait = new WaitForEndOfFrame();
            yield return endOfFrameWait;
            yield return endOfFrameWait;
            yield return endOfFrameWait;
            if (!isBall)
            {
                PacManBoneAnim.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else
            {
                PacManBallBoneAnim.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
		}

		private IEnumerator WaitThenSetAnimation(float wait, PacManAnimStates newState)
		{
			yield return new WaitForSeconds(wait);
			SetAnimationState(newState);
		}

		private IEnumerator WaitThenHideBall(float wait)
		{
			yield return new WaitForSeconds(wait);
			HideBall(true);
		}

		private void	SpawnSuperEffectForBall()
		{
			// Any previous effect is removed first, so at most one ball effect exists. The default
			// case covers LineChomp and any other type.
			DestroySuperEffectForBall();
			switch (SuperActiveType)
			{
			case SuperType.SuperChomp:
				m_superBallEffectInstance	= PoolManager.GetInstance(m_superChompBallEffect);
				break;
			case SuperType.SplitChomp:
				m_superBallEffectInstance	= PoolManager.GetInstance(m_superSplitBallEffect);
				break;
			case SuperType.BounceChomp:
				m_superBallEffectInstance	= PoolManager.GetInstance(m_superBounceBallEffect);
				break;
			default:
				m_superBallEffectInstance	= PoolManager.GetInstance(m_superLineBallEffect);
				break;
			}
			// The effect is parented to the ball rig, so it follows the ball when ParentPacBallTo
			// moves it.
			m_superBallEffectInstance.transform.ParentToAndReset(PacManBallBoneAnim.transform);
		}

		private void	DestroySuperEffectForBall()
		{
			if (m_superBallEffectInstance != null)
			{
				Destroy(m_superBallEffectInstance);
				m_superBallEffectInstance = null;
			}
		}


        #region animation user tag handler
        /// <summary>
        /// Clip tags become indices for exitEventTrigger: "screenwipe" gives 999, and "ghostexit1"
        /// to "ghostexit4" give 0 to 3. Unknown tags, or a null exitEventTrigger, do nothing.
        /// </summary>
        private void HandleAnimationTrigger(SmoothMoves.UserTriggerEvent triggerEvent)
		{
			if ((triggerEvent.tag == "screenwipe") && (exitEventTrigger != null))
			{
				exitEventTrigger(999);
			}
			if ((triggerEvent.tag == "ghostexit1") && (exitEventTrigger != null))
			{
				exitEventTrigger(0);
			}
			if ((triggerEvent.tag == "ghostexit2") && (exitEventTrigger != null))
			{
				exitEventTrigger(1);
			}
			if ((triggerEvent.tag == "ghostexit3") && (exitEventTrigger != null))
			{
				exitEventTrigger(2);
			}
			if ((triggerEvent.tag == "ghostexit4") && (exitEventTrigger != null))
			{
				exitEventTrigger(3);
			}
		}
        #endregion

		[System.Serializable]
		private struct PacManAnimInfo
		{
			private string		m_animName;
			private bool		m_loop;
			private int			m_timesToPlay;
			private bool		m_isBall;

			public static PacManAnimInfo GetInstance(string animName, bool loop, int timesToPlay, bool isBall)
			{
				PacManAnimInfo info	= new PacManAnimInfo();
				info.m_animName		= animName;
				info.m_loop			= loop;
				info.m_timesToPlay	= timesToPlay;
				info.m_isBall		= isBall;
				return info;
			}

			public string		AnimName
			{
				get
				{
					return m_animName;
				}
			}

			public bool			Loop
			{
				get
				{
					return m_loop;
				}
			}

			public int			TimesToPlay
			{
				get
				{
					return m_timesToPlay;
				}
			}

			public bool			IsBall
			{
				get
				{
					return m_isBall;
				}
			}
		}
	}
}
