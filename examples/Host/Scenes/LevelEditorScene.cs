// The level editor widgets: the launcher direction button (LeftRightButton), the starting bubble
// button (StartingBubbleButton) and the editor with its board and the multi-hit wildcard tool.
// Option lives=N (default 3) sets the tool's lives; icons=c1,c2,... gives the starting bubble
// button icons for those colours only, in that order (default every colour in enum order).
// Steps: leftclick:Object / rightclick:Object click a widget with that mouse button, lives:N sets
// the tool's lives, paint:col,row clicks the tool on a cell, hover:col,row / hoverexit: move the
// pointer over a cell and off the board.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using QuameVio.BubbleShooter;
using QuameVio.BubbleShooter.LevelEditor;
using QuameVio.PacPop;

namespace Host
{
	/// <summary>
	/// Build creates the widgets and the tool once. Step then drives them, either by clicking a
	/// widget by name or through the tool on m_editor. Print reads their state back with scene
	/// searches and never uses stored references to the buttons.
	/// </summary>
	public class LevelEditorScene : HostScene
	{
		public override string Name { get { return "LevelEditor"; } }

		/// <summary>
		/// Build creates this, and the lives, paint, hover and hoverexit steps read it. Those steps
		/// throw NullReferenceException if Build has not run.
		/// </summary>
		MultiHitWildBubblePaintable m_tool;
		LevelEditor m_editor;

		protected override void Build()
		{
			GameObject directionButton = new GameObject("DirectionButton");
			LeftRightButton leftRight = directionButton.AddComponent<LeftRightButton>();
			// The arrow is a child image, so its x scale can be read apart from the button's own
			// transform; Print reports it as arrowScaleX.
			leftRight.image = Child(directionButton, "Arrow").AddComponent<Image>();
			leftRight.image.rectTransform.localScale = new Vector3(-1f, 1f, 1f);
			leftRight.DirectionChangedEvent += isRight => Console.WriteLine("DirectionChangedEvent isRight=" + isRight);

			GameObject startingBubble = new GameObject("StartingBubbleButton");
			// The object stays inactive until the icons dictionary and colorName are assigned, and
			// is activated again at 53 with them in place.
			startingBubble.SetActive(false);
			StartingBubbleButton colorButton = startingBubble.AddComponent<StartingBubbleButton>();
			colorButton.icons = new Dictionary<BubbleColorMask, GameObject>();
			string icons = Option("icons", null);
			// Without the option every enum value gets an icon. With icons=red,blue only Icon_red
			// and Icon_blue are made, in that order. Enum.Parse throws on a name that is not a
			// member. A repeated colour creates two children, but the dictionary keeps the later
			// one.
			foreach (BubbleColorMask color in icons == null ? Enum.GetValues(typeof(BubbleColorMask)).Cast<BubbleColorMask>() : icons.Split(',').Select(Enum.Parse<BubbleColorMask>))
			{
				GameObject icon = Child(startingBubble, "Icon_" + color);
				icon.AddComponent<Image>();
				// Icons start hidden, and Print lists only the active ones, so it shows only what
				// the button itself has switched on.
				icon.SetActive(false);
				colorButton.icons[color] = icon;
			}
			colorButton.colorName = Child(startingBubble, "ColorName").AddComponent<Text>();
			colorButton.ColorChangedEvent += color => Console.WriteLine("ColorChangedEvent " + color);
			startingBubble.SetActive(true);

			GameObject wildcardPrefab = GameObject.CreatePrefab("MultiHitWildcardBubble");
			wildcardPrefab.AddComponent<MultiHitWildcardBubble>();

			GameObject boardObject = new GameObject("Board");
			// The board is kept inactive while its private m_bubbleContainer is set by name, then
			// activated with the container in place. The editor below does the same with m_board.
			boardObject.SetActive(false);
			Board board = boardObject.AddComponent<Board>();
			HostScene.Set(board, "m_bubbleContainer", Child(boardObject, "Bubbles").transform);
			boardObject.SetActive(true);

			GameObject editorObject = new GameObject("LevelEditor");
			editorObject.SetActive(false);
			m_editor = editorObject.AddComponent<LevelEditor>();
			HostScene.Set(m_editor, "m_board", board);
			editorObject.SetActive(true);

			m_tool = new MultiHitWildBubblePaintable();
			m_tool.bubblePrefab = wildcardPrefab;
			// int.Parse throws FormatException on a non-numeric lives option; the lives step
			// parses the same way.
			m_tool.liveStates = int.Parse(Option("lives", "3"));
		}

		/// <summary>
		/// SetParent here keeps the child's world position, and no position is ever given, so every
		/// child starts at the origin.
		/// </summary>
		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		/// <summary>
		/// Each handled verb advances exactly one frame. Unknown verbs go to the base scene and
		/// return before that frame, so they get no extra frame here.
		/// </summary>
		public override void Step(string verb, string value)
		{
			switch (verb)
			{
				case "leftclick":
				case "rightclick":
					// Only the button is set on the event, e.g. rightclick:StartingBubbleButton
					// sends a right click. First throws InvalidOperationException when no click
					// handler's GameObject has that name.
					PointerEventData eventData = new PointerEventData();
					eventData.button = verb == "leftclick" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right;
					UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IPointerClickHandler>()
						.First(h => ((MonoBehaviour)h).gameObject.name == value).OnPointerClick(eventData);
					break;
				case "lives":
					m_tool.liveStates = int.Parse(value);
					break;
				case "paint":
					m_tool.OnClick(m_editor, Cell(value));
					break;
				case "hover":
					m_tool.OnHoverEnter(m_editor, Cell(value));
					break;
				case "hoverexit":
					m_tool.OnHoverExit(m_editor);
					break;
				default:
					base.Step(verb, value);
					return;
			}
			Program.Frames(1);
		}

		/// <summary>
		/// "3,5" gives col 3, row 5. Values after the second are ignored, and fewer than two throw
		/// IndexOutOfRangeException.
		/// </summary>
		static GridPosition Cell(string value)
		{
			int[] colRow = value.Split(',').Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new GridPosition(colRow[0], colRow[1]);
		}

		public override void Print()
		{
			LeftRightButton leftRight = UnityEngine.Object.FindObjectOfType<LeftRightButton>();
			Console.WriteLine("[direction] isRight=" + leftRight.isRight + " arrowScaleX=" + leftRight.image.rectTransform.localScale.x);
			StartingBubbleButton colorButton = UnityEngine.Object.FindObjectOfType<StartingBubbleButton>();
			Console.WriteLine("[starting bubble] " + colorButton.colorName.text + " icon="
				+ string.Join(",", colorButton.icons.Values.Where(i => i.activeSelf).Select(i => i.name)));
			// Each cell prints its grid position and type name, and a wildcard also prints its
			// remaining lives.
			foreach (IBubble bubble in m_editor.board.cells)
			{
				MultiHitWildcardBubble wildcard = bubble as MultiHitWildcardBubble;
				Console.WriteLine("[cell] " + bubble.col + "," + bubble.row + " " + bubble.GetType().Name + (wildcard != null ? " lives=" + wildcard.LivesLeft : ""));
			}
			Console.WriteLine("[wildcards in scene] " + UnityEngine.Object.FindObjectsOfType<MultiHitWildcardBubble>().Length);
		}
	}
}
