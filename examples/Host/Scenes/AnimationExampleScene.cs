// Test screen for the hero's and pets' animation widgets: the hero's animation controller (bone
// clips of the lengths below), a freed pet over the ground's drop locations, the fly-to effect whose
// Animator enters "Pop" and "Out" as its bools are set (the Pop state fires a one-shot burst), the
// tutorial text popup, a colour-animated glow and a sound played when an object is enabled/disabled.
// Steps: hero:State (SetAnimationState, prints when done), queue:State, pet:N (frees a pet to
// DropLocationN), pet:happy, pet:cry, flyto:x,y, tutorial:Text, tutorial: (closes it), show:Chime, hide:Chime.
// The prefab builders are public for the Gameplay scene.
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using SmoothMoves;

namespace Host
{
	/// <summary>
	/// Builds one of each animated widget the game uses, drives them from text steps and prints
	/// their state back. Build creates the audio manager and its database first, so the chimes made
	/// last can share that database. The hero, drop zone, pet and fly-to prefabs, tutorial popup,
	/// glow and chimes follow, each wired by writing named fields through Set before anything runs.
	/// Step reuses the fields kept from Build or looks objects up again with FindObjectsOfType, and
	/// advances one frame after each verb it handles. Print reads back clip names, Animator states,
	/// material swaps and colours, and its static builders and print helpers are shared with the
	/// Gameplay scene.
	/// </summary>
	public class AnimationExampleScene : HostScene
	{
		public override string Name { get { return "AnimationExample"; } }

		/// <summary>
		/// Kept from Build for Step. The hero controller and the parent of the seven drop locations
		/// that pet:N searches by name are used there. So are the two prefabs copied on each pet or
		/// flyto step, the popup, and the two chime objects that show and hide look up by name.
		/// </summary>
		PacManAnimController m_hero;
		Transform m_dropZone;
		GameObject m_petPrefab;
		GameObject m_flyToPrefab;
		TutorialTextPopup m_tutorial;
		List<GameObject> m_chimes = new List<GameObject>();

		protected override void Build()
		{
			// The one database instance goes to both the manager and every chime. That way they
			// all read the single clip list filled here, which holds "chime" and "whoosh".
			PacAudioManager audio = new GameObject("AudioManager").AddComponent<PacAudioManager>();
			AudioDatabase audioDB = ScriptableObject.CreateInstance<AudioDatabase>();
			Set(audioDB, "m_clips", new[] { AudioClip.Create("chime", 0.5f), AudioClip.Create("whoosh", 0.5f) }.ToList());
			Set(audio, "m_audioDB", audioDB);

			m_hero = new GameObject("Hero").AddComponent<PacManAnimController>();
			SetUpHero(m_hero);
			// Prints each event id the hero's clips raise, such as the five timed events of the
			// exit clip that SetUpHero adds.
			m_hero.exitEventTrigger = id => Console.WriteLine("exit trigger " + id);

			m_dropZone = new GameObject("PetsDropZone").transform;
			// Seven locations, DropLocation1 to DropLocation7, at x = -8 + 2i on y = -9. For
			// example i = 1 gives x = -6 and i = 7 gives x = 6, two units apart.
			for (int i = 1; i <= 7; i++)
			{
				GameObject location = new GameObject("DropLocation" + i);
				location.transform.SetParent(m_dropZone);
				location.transform.position = new Vector3(-8f + 2f * i, -9f, 0f);
			}
			m_petPrefab = PetPrefab();
			m_flyToPrefab = FlyToEffectPrefab();

			GameObject popup = new GameObject("TutorialTextPopup");
			// The popup is kept inactive while its fields are written. Unity runs Awake only when
			// an object first becomes active, so the popup's own start-up code finds every field
			// already set.
			popup.SetActive(false);
			popup.AddComponent<Animator>();
			m_tutorial = popup.AddComponent<TutorialTextPopup>();
			GameObject root = new GameObject("Root");
			root.transform.SetParent(popup.transform);
			Set(m_tutorial, "m_rootObject", root);
			Set(m_tutorial, "m_tutorialTextLabel", Child("TutorialText", root.transform).AddComponent<Text>());
			Set(m_tutorial, "m_boneAnimTransform", Child("Pointer", root.transform).transform);
			// The pointer prefab has one one-second clip. Print counts its live copies by the
			// "(Clone)" name that Unity gives instantiated objects.
			Set(m_tutorial, "m_boneAnimPrefab", Bones("TutorialPointer", ("point", 1f)));

			GameObject glow = new GameObject("Glow");
			// Fades from white to yellow over one second. Print shows the result by reading the
			// renderer's colour.
			SpriteColorAnimator colorAnimator = glow.AddComponent<SpriteColorAnimator>();
			Set(colorAnimator, "m_startColor", Color.white);
			Set(colorAnimator, "m_endColor", Color.yellow);
			Set(colorAnimator, "m_activeSprite", glow.AddComponent<SpriteRenderer>());
			Set(colorAnimator, "m_duration", 1f);

			// Chime sounds on show and hide, HideChime only on hide.
			foreach (string name in new[] { "Chime", "HideChime" })
			{
				GameObject chime = new GameObject(name);
				// Starts inactive, so no enable happens while the assistant is set up, and the
				// first show step is a real enable.
				chime.SetActive(false);
				ComponentAudioAssisstant assistant = chime.AddComponent<ComponentAudioAssisstant>();
				Set(assistant, "m_audioDB", audioDB);
				assistant.sfxNameToPlay = "chime";
				assistant.playOnGameObjectEnable = name == "Chime";
				assistant.playOnGameObjectDisable = true;
				m_chimes.Add(chime);
			}
		}

		// ---- prefabs ----

		/// <summary>
		/// The hero's and its ball's bone prefabs and the ball's super effects on a controller.
		/// </summary>
		public static void SetUpHero(PacManAnimController controller)
		{
			// Lengths are in seconds. The cellphone, juggle and popcorn idles last 2 s and most
			// transitions last 0.5 or 0.8 s, so Print may still report those clips as playing one
			// frame after a step.
			Set(controller, "m_pacManPrefab", Bones("PacMan",
				("intro", 1f), ("idle_default", 1f), ("idle_mouthclose", 1f), ("idle_lookaround", 1f), ("idle_lookLt", 1f), ("idle_lookRt", 1f),
				("win", 1f), ("hellothere", 1f), ("lose", 1f), ("lose_idle", 1f), ("booster_activate", 0.5f), ("booster_idle", 1f),
				("booster_yaaaah", 0.5f), ("booster_back2idle", 0.5f), ("idle_01left", 1f), ("idle_10left", 1f), ("match_small", 0.8f),
				("match_med", 0.8f), ("match_large", 0.8f), ("duck&cover", 0.8f), ("idle_cellphone", 2f), ("idle_juggle", 2f),
				("idle_popcorn", 2f), ("super_cabbagepatch", 0.5f), ("super_transform", 1f), ("super_fingerpoint", 1f)));
			// Reads the prefab back to add the exit clip. Its five (time, name) events, at 0.3 to
			// 1.6 s, all fall inside its 2 s length.
			BoneAnimation hero = (BoneAnimation)Get(controller, "m_pacManPrefab");
			hero.AddClip("exit", 2f, (0.3f, "ghostexit1"), (0.6f, "ghostexit2"), (0.9f, "ghostexit3"), (1.2f, "ghostexit4"), (1.6f, "screenwipe"));
			Set(controller, "m_pacManBallPrefab", Bones("PacManBall", ("aim_up", 1f), ("aim_lt", 1f), ("aim_rt", 1f),
				("chomp_up", 0.5f), ("chomp_lt", 0.5f), ("chomp_rt", 0.5f), ("pop_flyaway", 1f), ("pop_transform", 1f)));
			Set(controller, "m_pacManPlacement", Child("PacManPlacement", controller.transform).transform);
			Set(controller, "m_pacManBallPlacement", Child("PacManBallPlacement", controller.transform).transform);
			foreach (string effect in new[] { "SuperChomp", "SuperSplit", "SuperBounce", "SuperLine" })
			{
				// Field names are built from the effect name without its first letter. For example
				// "SuperChomp" gives "m_s" + "uperChomp" + "BallEffect" =
				// "m_superChompBallEffect", so a new effect name must fit that pattern.
				GameObject prefab = GameObject.CreatePrefab(effect + "BallEffect");
				prefab.AddComponent<ParticleSystem>();
				prefab.AddComponent<ParticleEffectPoolable>();
				Set(controller, "m_s" + effect.Substring(1) + "BallEffect", prefab);
			}
		}

		/// <summary>
		/// The pet freed from a food bubble: on the ground (PacPetFreeAnimation) and floating down in
		/// its bubble (PacFoodBubbleAnimation).
		/// </summary>
		public static GameObject PetPrefab()
		{
			GameObject root = GameObject.CreatePrefab("PacFriendGround");
			PacFriendGround pet = root.AddComponent<PacFriendGround>();
			// A straight curve from (0, 0) to (1, 1), so evaluating it at t returns t.
			Set(pet, "m_lerpCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Set(pet, "m_bubbleBurst", Child("BubbleBurst", root.transform).AddComponent<ParticleSystem>());
			Set(pet, "m_popBurst", Child("PopBurst", root.transform).AddComponent<ParticleSystem>());
			GameObject onGround = Child("PetOnGround", root.transform);
			// Print and the Gameplay scene find this component with GetComponentInChildren, which
			// returns the first match. It must therefore stay the only one under the root.
			PacPetFreeAnimation petOnGround = onGround.AddComponent<PacPetFreeAnimation>();
			Set(petOnGround, "m_boneAnimPrefab", Bones("Pet", ("Happy", 1f), ("Idle_Default", 1f), ("Sad", 1f), ("Idle_Alternate", 1f),
				("IdletoHappy", 0.5f), ("IdletoSad", 0.5f), ("BreakOut", 0.5f), ("BreakOut_loop", 1f), ("BreakOut_shrink", 0.5f), ("SadtoIdle", 0.5f)));
			Set(petOnGround, "m_boneAnimPlacement", onGround.transform);
			// Three materials with different names, so Print can list the bone animation's
			// material swaps as "from -> to" by name.
			Set(petOnGround, "m_normalMaterial", new Material { name = "PetNormal" });
			Set(petOnGround, "m_darkMaterial", new Material { name = "PetDark" });
			Set(petOnGround, "m_lightMaterial", new Material { name = "PetLight" });
			Set(pet, "m_petOnGround", petOnGround);
			// The same builder the food bubble uses for its art, here placed on the PetFloat
			// child.
			Set(pet, "m_petFloatToGround", FoodPetAnimation(Child("PetFloat", root.transform)));
			return root;
		}

		/// <summary>
		/// The pet sitting in a food bubble (part of the bubble's art).
		/// </summary>
		public static PacFoodBubbleAnimation FoodPetAnimation(GameObject art)
		{
			PacFoodBubbleAnimation pet = art.AddComponent<PacFoodBubbleAnimation>();
			// Placed on the art object itself, so the bone animation sits at the art's own
			// transform.
			Set(pet, "m_boneAnimPrefab", Bones("PetInBubble", ("Idle_default", 1f), ("Idle_cry", 1f), ("Idle_lookaround", 1f)));
			Set(pet, "m_boneAnimPlacement", art.transform);
			return pet;
		}

		/// <summary>
		/// The freed pet's icon flying to the HUD: its Animator enters Pop and Out when those bools are
		/// set, and the Pop state shows the burst (a one-shot animation) until the state is left.
		/// </summary>
		public static GameObject FlyToEffectPrefab()
		{
			GameObject root = GameObject.CreatePrefab("PacFriendFlyToEffect");
			PacFriendFlyToEffect effect = root.AddComponent<PacFriendFlyToEffect>();
			Animator animator = root.AddComponent<Animator>();
			// The Pop state's one-shot trigger and the root's one-shot animation are paired only
			// by the shared ID "Burst", so both strings must change together.
			PacAnimatorOneShotTrigger trigger = ScriptableObject.CreateInstance<PacAnimatorOneShotTrigger>();
			trigger.TriggerID = "Burst";
			animator.AddStateBehaviour("Pop", trigger);
			animator.AddTransition("Pop", "Pop");
			animator.AddTransition("Out", "Out");
			root.AddComponent<PacAnimatorOneShotAnimation>().TriggerID = "Burst";
			Child("BurstArt", root.transform).AddComponent<SpriteRenderer>();
			Set(effect, "m_animator", animator);
			Set(effect, "m_bubbleArt", Child("BubbleArt", root.transform));
			Set(effect, "m_popEffect", Child("PopEffect", root.transform).AddComponent<ParticleSystem>());
			return root;
		}

		/// <summary>
		/// Makes a prefab holding one BoneAnimation and adds each (name, length) pair as a clip, in
		/// the order given. With no pairs, it returns an animation without clips.
		/// </summary>
		static BoneAnimation Bones(string name, params (string clip, float length)[] clips)
		{
			BoneAnimation bones = GameObject.CreatePrefab(name).AddComponent<BoneAnimation>();
			foreach ((string clip, float length) in clips)
			{
				bones.AddClip(clip, length);
			}
			return bones;
		}

		static GameObject Child(string name, Transform parent)
		{
			GameObject child = new GameObject(name);
			// Passing false keeps the child's zero local position, so it sits at the parent's
			// origin instead of the world origin.
			child.transform.SetParent(parent, false);
			return child;
		}

		// ---- steps and print ----

		public override void Step(string verb, string value)
		{
			switch (verb)
			{
				case "hero":
					// Enum.Parse throws for a name that is not a PacManAnimStates member, and the
					// match is case-sensitive.
					m_hero.SetAnimationState((PacManAnimStates)Enum.Parse(typeof(PacManAnimStates), value), s => Console.WriteLine("hero done: " + s));
					break;
				case "queue":
					m_hero.QueueNextAnimationState((PacManAnimStates)Enum.Parse(typeof(PacManAnimStates), value));
					break;
				case "pet":
					// happy and cry act on every pet already freed. Any other value is read as a
					// drop location number, so pet:3 sends a new pet from (0, 2) to DropLocation3.
					if (value == "happy" || value == "cry")
					{
						foreach (PacFriendGround ground in UnityEngine.Object.FindObjectsOfType<PacFriendGround>())
						{
							if (value == "happy") ground.MakeHappy(); else ground.MakeCry();
						}
						break;
					}
					// Each pet step adds another copy, and Print lists every one it finds.
					GameObject pet = UnityEngine.Object.Instantiate(m_petPrefab);
					pet.transform.position = new Vector3(0f, 2f, 0f);
					pet.GetComponent<PacFriendGround>().InitFreeBaby(m_dropZone.Find("DropLocation" + value), () => Console.WriteLine("pet landed"));
					break;
				case "flyto":
					// Taken from the pool instead of instantiated. The point parsed from "x,y" is
					// the target handed to Init.
					GameObject flyTo = PoolManager.GetInstance(m_flyToPrefab);
					flyTo.GetComponent<PacFriendFlyToEffect>().Init(Program.Point(value), () => Console.WriteLine("fly-to done"));
					break;
				case "tutorial":
					// An empty value only closes the popup and leaves the last text in place.
					if (value != "")
					{
						m_tutorial.SetText(value);
					}
					m_tutorial.isOn = value != "";
					break;
				case "show":
				case "hide":
					// Looks the object up by its name, so the value must be Chime or HideChime.
					m_chimes.Find(c => c.name == value).SetActive(verb == "show");
					break;
				default:
					// Unknown verbs go to the base class and return before the extra frame below.
					base.Step(verb, value);
					return;
			}
			// One frame lets a started animation, activation or pool fetch take effect before the
			// next step or print.
			Program.Frames(1);
		}

		public override void Print()
		{
			Console.WriteLine(HeroLine());
			foreach (PacFriendGround pet in UnityEngine.Object.FindObjectsOfType<PacFriendGround>())
			{
				// Reads the ground bone animation of each freed pet. The line shows the parent's
				// name, or "the way" when the pet has no parent.
				BoneAnimation bones = pet.GetComponentInChildren<PacPetFreeAnimation>().GetComponentInChildren<BoneAnimation>();
				Console.WriteLine("[pet] on " + (pet.transform.parent != null ? pet.transform.parent.name : "the way") + Clip(bones)
					+ string.Concat(bones.materialSwaps.Select(m => ", " + m.Key.name + " -> " + m.Value.name)));
			}
			foreach (PacFriendFlyToEffect flyTo in UnityEngine.Object.FindObjectsOfType<PacFriendFlyToEffect>())
			{
				Console.WriteLine("[fly-to] at " + flyTo.transform.position + ", state " + flyTo.GetComponent<Animator>().currentState
					+ ", burst " + (flyTo.GetComponent<PacAnimatorOneShotAnimation>().hidden ? "hidden" : "shown"));
			}
			// Counts copies of the pointer prefab by name, so a growing number shows each open
			// adding another pointer animation.
			Console.WriteLine("[tutorial] " + (m_tutorial.gameObject.activeSelf ? "shown" : "hidden") + ", pointer animations "
				+ UnityEngine.Object.FindObjectsOfType<BoneAnimation>().Count(b => b.name == "TutorialPointer(Clone)"));
			// Index 0 needs at least one SpriteColorAnimator in the scene, and Build makes exactly
			// one.
			Console.WriteLine("[glow] " + UnityEngine.Object.FindObjectsOfType<SpriteColorAnimator>()[0].GetComponent<SpriteRenderer>().color);
			base.Print();
		}

		/// <summary>
		/// The hero's state and the clips of the hero and its ball (", hidden" when moved off screen).
		/// </summary>
		public static string HeroLine()
		{
			PacManAnimController controller = UnityEngine.Object.FindObjectOfType<PacManAnimController>();
			// Finds the copies by the "(Clone)" suffix. FirstOrDefault gives null before they
			// exist, and Clip then adds nothing.
			BoneAnimation hero = controller.GetComponentsInChildren<BoneAnimation>().FirstOrDefault(b => b.name == "PacMan(Clone)");
			BoneAnimation ball = controller.GetComponentsInChildren<BoneAnimation>().FirstOrDefault(b => b.name == "PacManBall(Clone)");
			// The ball's ", clip" is renamed, giving for example "[hero] Idle, clip idle_default
			// playing, ball clip aim_up playing".
			return "[hero] " + controller.GetAnimationState() + Clip(hero) + Clip(ball).Replace(" clip", " ball clip");
		}

		public static string Clip(BoneAnimation bones)
		{
			// Returns an empty string for no animation or no clip, and otherwise text such as ",
			// clip win stopped". A local x below -9999 marks a hidden animation and adds "
			// (hidden)".
			return bones == null || bones.clipName == null ? "" : ", clip " + bones.clipName + (bones.isPlaying ? " playing" : " stopped")
				+ (bones.transform.localPosition.x < -9999f ? " (hidden)" : "");
		}
	}
}
