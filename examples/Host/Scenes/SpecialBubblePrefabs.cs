// The bubble prefabs of the supers, boosters and special bubbles in the Gameplay scene's bubble
// database (blank art), and the shooter's power pellet. Level files name them by these types.
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;

namespace Host
{
	/// <summary>
	/// Add registers every prefab in one pass when the scene is built. Print reports the live board
	/// from the shooter's cells.
	/// </summary>
	public static class SpecialBubblePrefabs
	{
		/// <summary>
		/// Type ids for bubbles the database does not define itself; Add passes each to Entry once.
		/// </summary>
		public const int BLINKY = 21;
		public const int STEEL_CHOMP = 22;
		public const int SUPER_FILL = 23;
		public const int SUPER_DRAIN = 24;
		public const int MULTI_HIT_WILDCARD = 25;
		public const int MOVING_STEEL = 26;
		public const int GLITCH = 27;
		public const int MATCH_CLOUD = 28;
		public const int PLUS = 29;
		public const int MIRROR = 30;
		public const int MAGIC = 31;
		public const int COLORLESS_FOOD = 32;

		/// <summary>
		/// Colored makes one art per colour in this order, so every coloured special has seven
		/// arts.
		/// </summary>
		static readonly BubbleColorMask[] Colors = { BubbleColorMask.blue, BubbleColorMask.green, BubbleColorMask.orange, BubbleColorMask.purple, BubbleColorMask.red, BubbleColorMask.teal, BubbleColorMask.yellow };

		/// <summary>
		/// Adds the prefabs to the database and gives the shooter its power pellet.
		/// </summary>
		public static void Add(BubbleDatabase database, FoodBubbleShooter shooter)
		{
			// Entries are appended straight into the private list with no check, so calling Add
			// twice on one database registers every type twice.
			List<BubbleDatabase.Entry> entries = (List<BubbleDatabase.Entry>)HostScene.Get(database, "m_entries");

			// The pellet is registered under POWER_PELLET and also stored on the shooter, so both
			// refer to the same prefab.
			GameObject pellet = Bubble<SuperPowerPellet>("SuperPowerPellet", null);
			pellet.GetComponent<SuperPowerPellet>().artPrefab = Art("PowerPelletArt");
			shooter.m_powerPelletBubble = pellet.GetComponent<SuperPowerPellet>();
			Entry(entries, BubbleDatabase.POWER_PELLET, pellet);

			// Each listed field gets its own art named after the bubble and field, e.g.
			// SuperChompBubble_m_superArtPrefab.
			Entry(entries, BubbleDatabase.SUPER_CHOMP, Bubble<SuperChompBubble>("SuperChompBubble", "m_artPrefab", "m_superArtPrefab"));
			Entry(entries, BubbleDatabase.SPLIT_CHOMP, Bubble<SplitChompSuper>("SplitChompSuper", "artPrefab"));
			Entry(entries, BubbleDatabase.BOUNCE_CHOMP, Bubble<PacPopFireballBubble>("PacPopFireballBubble", "m_artPrefab"));
			Entry(entries, BubbleDatabase.LINE_CHOMP, Bubble<PacPopVerticalStrikeBubble>("PacPopVerticalStrikeBubble", "m_artPrefab"));
			Entry(entries, BubbleDatabase.RAINBOW, Bubble<RainbowBubble>("RainbowBubble", "m_artPrefab"));
			GameObject blast = Bubble<SuperBlastBubble>("SuperBlastBubble", "artPrefab");
			HostScene.Set(blast.GetComponent<SuperBlastBubble>(), "m_radius", 3);
			Entry(entries, BubbleDatabase.SUPER_BLAST, blast);

			// Blinky has no art fields. It gets a shrink art carrying an Animator and a TextMesh
			// label child instead.
			GameObject blinky = Bubble<BlinkyBubble>("BlinkyBubble", null);
			GameObject shrinkArt = Art("BlinkyArt");
			shrinkArt.AddComponent<Animator>();
			HostScene.Set(blinky.GetComponent<BlinkyBubble>(), "m_shrinkArt", shrinkArt);
			GameObject label = new GameObject("EditorLabel");
			label.transform.SetParent(blinky.transform);
			HostScene.Set(blinky.GetComponent<BlinkyBubble>(), "m_editorLabel", label.AddComponent<TextMesh>());
			Entry(entries, BLINKY, blinky);

			Entry(entries, STEEL_CHOMP, Colored<SteelChompBubble>("SteelChompBubble"));
			GameObject fill = Colored<SuperFillBubble>("SuperFillBubble");
			HostScene.Set(fill.GetComponent<SuperFillBubble>(), "fillEffectVFX", Art("FillTrail"));
			Entry(entries, SUPER_FILL, fill);
			GameObject drain = Colored<SuperDrainBubble>("SuperDrainBubble");
			HostScene.Set(drain.GetComponent<SuperDrainBubble>(), "drainEffectVFX", Art("DrainTrail"));
			Entry(entries, SUPER_DRAIN, drain);
			Entry(entries, MULTI_HIT_WILDCARD, Bubble<MultiHitWildcardBubble>("MultiHitWildcardBubble", null));
			Entry(entries, MOVING_STEEL, Bubble<MovingSteelBubble>("MovingSteelBubble", "m_artPrefab"));
			Entry(entries, GLITCH, Colored<GlitchBubble>("GlitchBubble"));
			Entry(entries, MATCH_CLOUD, Bubble<MatchCloudBubble>("MatchCloudBubble", "m_artPrefab"));
			GameObject plus = Colored<PlusBubble>("PlusBubble");
			HostScene.Set(plus.GetComponent<PlusBubble>(), "m_trailEffect", Art("PlusTrail"));
			Entry(entries, PLUS, plus);
			Entry(entries, MIRROR, Colored<MirrorBubble>("MirrorBubble"));
			Entry(entries, MAGIC, Bubble<MagicBubble>("MagicBubble", "m_artPrefab"));
			GameObject fruit = Bubble<ColorlessFoodBubble>("ColorlessFoodBubble", "m_artPrefab");
			HostScene.Set(fruit.GetComponent<ColorlessFoodBubble>(), "m_flyToEffectPrefab", AnimationExampleScene.FlyToEffectPrefab());
			Entry(entries, COLORLESS_FOOD, fruit);

			// The hero's ball wears one effect per super.
			PacManAnimController hero = shooter.GetComponentInChildren<PacManAnimController>();
			foreach (string effect in new[] { "m_superChompBallEffect", "m_superSplitBallEffect", "m_superBounceBallEffect", "m_superLineBallEffect" })
			{
				// Substring(2) drops the "m_" prefix, so m_superChompBallEffect gets an art named
				// superChompBallEffect.
				HostScene.Set(hero, effect, Art(effect.Substring(2)));
			}
		}

		/// <summary>
		/// One line for the super meter, one for each bubble that is not a plain coloured or
		/// food bubble: its type, cell, layer and state, and one for each freed pet flying to the
		/// food icon.
		/// </summary>
		public static void Print(FoodBubbleShooter shooter)
		{
			// The super line appears only when the level names a super type. An unknown name makes
			// Enum.Parse throw, and the meter prints with two invariant decimals.
			string type = shooter.PacPopLevelData != null ? shooter.PacPopLevelData.SuperType : "";
			if (!string.IsNullOrEmpty(type))
			{
				SuperType super = (SuperType)System.Enum.Parse(typeof(SuperType), type);
				System.Console.WriteLine("[super] " + super + " meter " + shooter.GetSuperCurrent(super).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
					+ (shooter.IsSuperActive ? " active " + shooter.SuperActiveType : "") + ", power pellets on the board " + shooter.board.cells.Count(b => b is SuperPowerPellet));
			}
			// The type comparison is exact, so only plain PacColoredBubble is skipped while its
			// subclasses are kept; every FoodBubble is skipped.
			foreach (IBubble bubble in shooter.board.cells.Where(b => b.GetType() != typeof(PacColoredBubble) && !(b is FoodBubble)))
			{
				// Later checks overwrite state. A steel chomp passes the ColoredBubbleBase check,
				// because Colored requires it, and then the SteelChompBubble check replaces its
				// colour-only text with colour, isOn and lock.
				string state = "";
				BlinkyBubble blinky = bubble as BlinkyBubble;
				if (blinky != null)
				{
					// The cell at the blinky's own position is read back and reported with its
					// colour and whether it is poppable.
					IBubble under = shooter.board.GetCell(bubble.col, bubble.row);
					state = "hasShrunk " + blinky.hasShrunk + (under != null ? ", under " + under.bubbleColorMask + (under.isPoppable ? " open" : " locked") : "");
				}
				if (bubble is MultiHitWildcardBubble)
				{
					state = "lives " + ((MultiHitWildcardBubble)bubble).LivesLeft;
				}
				if (bubble is MovingSteelBubble && ((MovingSteelBubble)bubble).affectedBubble != null)
				{
					IBubble covered = ((MovingSteelBubble)bubble).affectedBubble;
					state = "covers " + covered.bubbleColorMask + (covered.isPoppable ? " open" : " locked");
				}
				if (bubble is ColoredBubbleBase)
				{
					state = bubble.bubbleColorMask.ToString();
				}
				if (bubble is SteelChompBubble)
				{
					state = bubble.bubbleColorMask + " isOn " + ((SteelChompBubble)bubble).isOn + (bubble.isPoppable ? " open" : " locked");
				}
				if (bubble is SuperPowerModifierBubble)
				{
					state = bubble.bubbleColorMask + " " + ((SuperPowerModifierBubble)bubble).MySuperType;
				}
				// A super's power pellet and the bubble parked under it are left out.
				if (shooter.board.GetCells(bubble.col, bubble.row).Any(b => b is SuperPowerPellet))
				{
					continue;
				}
				// The layer appears only when it is non-zero, and the state only when one was set.
				System.Console.WriteLine("[special] " + bubble.GetType().Name + " " + bubble.col + "," + bubble.row + (bubble.layer != 0 ? " layer " + bubble.layer : "") + (state != "" ? " " + state : ""));
			}
			foreach (PacFriendFlyToEffect flyTo in Object.FindObjectsOfType<PacFriendFlyToEffect>())
			{
				System.Console.WriteLine("[fly-to] freed pet at " + flyTo.transform.position);
			}
		}

		static void Entry(List<BubbleDatabase.Entry> entries, int bubbleType, GameObject prefab)
		{
			entries.Add(new BubbleDatabase.Entry { bubbleType = bubbleType, prefab = prefab });
		}

		/// <summary>
		/// Bubble&lt;T&gt;(name, null) binds the null to the whole array, so artFields is null and
		/// the ?? gives no arts. A null item inside a real array is skipped. Every bubble gets an
		/// Art placement child and a 0.2 s pop clip.
		/// </summary>
		static GameObject Bubble<T>(string name, params string[] artFields) where T : BaseBubble
		{
			GameObject root = GameObject.CreatePrefab(name);
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			T bubble = root.AddComponent<T>();
			GameObject placement = new GameObject("Art");
			placement.transform.SetParent(root.transform);
			HostScene.Set(bubble, "m_artPlacement", placement.transform);
			HostScene.Set(bubble, "m_popSfx", AudioClip.Create("pop", 0.2f));
			foreach (string field in artFields ?? new string[0])
			{
				if (field != null)
				{
					HostScene.Set(bubble, field, Art(name + "_" + field));
				}
			}
			return root;
		}

		static GameObject Colored<T>(string name) where T : ColoredBubbleBase
		{
			GameObject root = Bubble<T>(name, null);
			// Each colour gets an art named after the bubble and colour, e.g. GlitchBubble_red.
			HostScene.Set(root.GetComponent<T>(), "m_colorArts", Colors.Select(c => new ColoredBubbleBase.ColorArt { color = c, art = Art(name + "_" + c) }).ToArray());
			return root;
		}

		/// <summary>
		/// Art prefabs carry a SpriteRenderer with no sprite, plus the poolable component.
		/// </summary>
		static GameObject Art(string name)
		{
			GameObject art = GameObject.CreatePrefab(name);
			art.AddComponent<SpriteRenderer>();
			art.AddComponent<BubbleArtPoolable>();
			return art;
		}
	}
}
