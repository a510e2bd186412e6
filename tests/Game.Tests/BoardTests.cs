// The hex board's geometry, the boss ring walk over it, the queue's colours and a launcher shot
// that bounces off a wall and lands next to the bubble it hits; pooled art comes back opaque.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BoardTests
	{
		/// <summary>
		/// Each board starts from a reset engine, a fresh prefs file and an empty pool, so nothing
		/// from an earlier test remains. Private fields are set by name, and the board's own
		/// transform holds its bubbles.
		/// </summary>
		static Board NewBoard(int colCount)
		{
			Engine.Reset();
			PlayerPrefs.UseFile(Path.GetTempFileName());
			PoolManager.CleanUpPool();
			Board board = new GameObject("Board").AddComponent<Board>();
			Host.HostScene.Set(board, "m_colCount", colCount);
			Host.HostScene.Set(board, "m_bubbleContainer", board.transform);
			return board;
		}

		static float Distance(Board board, GridPosition a, GridPosition b)
		{
			return Vector3.Distance(board.GetWorldPosition(a), board.GetWorldPosition(b));
		}

		[Fact]
		public void CellsRoundTripAndNeighboursTouchInRingOrder()
		{
			Board board = NewBoard(9);
			// The board is moved off the origin so the round trip also checks that its position is
			// applied both ways.
			board.transform.position = new Vector3(3f, 2f, 0f);
			for (int row = 0; row < 6; row++)
			{
				// Even rows hold the full column count (9) and odd rows one fewer (8).
				Assert.Equal(row % 2 == 0 ? 9 : 8, board.GetRowLength(row));
				for (int col = 0; col < board.GetRowLength(row); col++)
				{
					Vector3 centre = board.GetWorldPosition(new GridPosition(col, row));
					// The point is nudged 0.3 down and right of the centre and must still map back
					// to the same cell.
					GridPosition back = board.GetIndexFromWorldPoint(new Vector2(centre.x + 0.3f, centre.y - 0.3f));
					Assert.Equal((col, row), (back.col, back.row));
				}
			}

			GridPosition[] n = new GridPosition[6];
			// Neighbours start with the right-hand cell and go round the ring. For an even row the
			// cells above and below are at col-1 and col: (1,3),(2,3) for (2,2). For an odd row
			// they are at col and col+1: (2,2),(3,2) for (2,1).
			board.GetNeighborIndices(2, 2, n);
			Assert.Equal(new[] { (3, 2), (2, 3), (1, 3), (1, 2), (1, 1), (2, 1) }, n.Select(p => (p.col, p.row)));
			board.GetNeighborIndices(2, 1, n);
			Assert.Equal(new[] { (3, 1), (3, 2), (2, 2), (1, 1), (2, 0), (3, 0) }, n.Select(p => (p.col, p.row)));
			foreach (GridPosition p in n)
			{
				// Every neighbour lies exactly one world unit from the cell.
				Assert.Equal(1f, Distance(board, p, new GridPosition(2, 1)), 3);
			}

			GridPosition centreCell = new GridPosition(4, 4);
			List<GridPosition> ring;
			// A radius-2 hex ring holds 6 × 2 = 12 cells. The walk must visit each once and step
			// between touching cells, including from the last back to the first. Ring cells sit
			// between about 1.7 and 2 units from the centre, edge cells nearer than corner cells.
			Assert.True(BossRotationHelpers.GetChildGridPositionsAtSpecificRadius(out ring, centreCell, 2, board));
			Assert.Equal(12, ring.Select(p => (p.col, p.row)).Distinct().Count());
			for (int i = 0; i < ring.Count; i++)
			{
				Assert.Equal(1f, Distance(board, ring[i], ring[(i + 1) % ring.Count]), 3);
				Assert.InRange(Distance(board, ring[i], centreCell), 1.7f, 2.01f);
			}
		}

		static GameObject BubblePrefab()
		{
			GameObject prefab = GameObject.CreatePrefab("Bubble");
			prefab.AddComponent<PacColoredBubble>();
			prefab.AddComponent<CircleCollider2D>();
			return prefab;
		}

		/// <summary>
		/// Only the coloured bubble type is in the database. Colours listed in weightedColors get
		/// weight 1 and all others 0, so generated bubbles take only those colours. The first
		/// starting slot is teal.
		/// </summary>
		static BubbleQueue NewQueue(Board board, int bubbleCount, params BubbleColorMask[] weightedColors)
		{
			BubbleDatabase database = ScriptableObject.CreateInstance<BubbleDatabase>();
			Host.HostScene.Set(database, "m_entries", new List<BubbleDatabase.Entry> { new BubbleDatabase.Entry { bubbleType = BubbleDatabase.COLORED_BUBBLE, prefab = BubblePrefab() } });
			BubbleQueue queue = new GameObject("Queue").AddComponent<BubbleQueue>();
			Host.HostScene.Set(queue, "m_bubbleDatabase", database);
			Host.HostScene.Set(queue, "m_board", board);
			PlaceholderLevelData level = new PlaceholderLevelData();
			level.bubbleCount = bubbleCount;
			level.startingBubbles[0] = BubbleColorMask.teal;
			foreach (ColorWeightPair pair in level.levelSettings.colorWeights)
			{
				pair.weight = weightedColors.Contains(pair.color) ? 1f : 0f;
			}
			queue.Load(level);
			return queue;
		}

		[Fact]
		public void QueueTakesStartingColoursThenWeightsAndHoldsOnlyWhatIsLeft()
		{
			Board board = NewBoard(5);
			BubbleQueue queue = NewQueue(board, 3, BubbleColorMask.red);
			// With 3 bubbles in the level, two are shown at once: the teal starting bubble and one
			// red from the weights. Another generate is refused while both slots are taken.
			Assert.Equal(new[] { BubbleColorMask.teal, BubbleColorMask.red }, queue.bubbles.Select(b => b.bubbleColorMask));
			Assert.False(queue.GenerateNextBubble(false));

			// Taking the active bubble leaves 2 to shoot and frees a slot, so the third (red) is
			// generated. After the next take all 3 have been generated and nothing more comes.
			queue.TakeActiveBubble();
			Assert.Equal(2, queue.bubbleCount);
			Assert.True(queue.GenerateNextBubble(false));
			Assert.Equal(BubbleColorMask.red, queue.bubbles[1].bubbleColorMask);
			queue.TakeActiveBubble();
			Assert.False(queue.GenerateNextBubble(false));
			Assert.Equal(3, queue.bubblesGenerated);
		}

		[Fact]
		public void ShotBouncesOffTheRightWallAndLandsBesideTheBubbleItHits()
		{
			Board board = NewBoard(5);
			GameObject cameraObject = new GameObject("Camera");
			cameraObject.tag = "MainCamera";
			Camera camera = cameraObject.AddComponent<Camera>();
			// The main camera turns the world aim point into the screen point the mouse is set to.
			camera.orthographicSize = 10f;

			IBubble target = PoolManager.GetInstance(BubblePrefab()).GetComponent<IBubble>();
			// This bubble at (1, 0) is what the rebounding shot must hit.
			board.SetCell(new GridPosition(1, 0), target);

			BubbleQueue queue = NewQueue(board, 3, BubbleColorMask.red);
			BubbleLauncher launcher = new GameObject("Launcher").AddComponent<BubbleLauncher>();
			launcher.transform.position = new Vector3(0f, -8f, 0f);
			queue.transform.position = launcher.transform.position;
			Host.HostScene.Set(launcher, "m_board", board);
			Host.HostScene.Set(launcher, "m_bubbleQueue", queue);
			launcher.inputEnabled = true;
			IBubble thrown = null;
			IBubble landed = null;
			launcher.BubbleThrownEvent += b => thrown = b;
			launcher.BubbleLandedEvent += b => landed = b;

			// 60 degrees up and right: the wall (x = 2) is reached at y = -4.54, the way back
			// passes the bubble at (1, 0) from below-right.
			Vector3 aim = camera.WorldToScreenPoint(new Vector3(2f, -8f + 4f * 0.8660254f, 0f));
			// The aim point is 4 units along the 60-degree line: 4·cos 60° = 2 across and 4·sin
			// 60° up. One pressed frame sets the angle, release throws, and up to 60 frames run
			// until the landing event fires.
			Input.SetMouse(aim, true);
			Engine.RunFrame(Host.Program.FrameTime);
			Assert.Equal(60f, launcher.angle, 1);
			Input.SetMouse(aim, false);
			for (int i = 0; i < 60 && landed == null; i++)
			{
				Engine.RunFrame(Host.Program.FrameTime);
			}

			// No exception may be raised during those frames. The thrown bubble must be the one
			// that lands, in cell (1, 1) next to the target, and the queue drops from 3 to 2.
			Assert.Empty(Engine.exceptions);
			Assert.NotNull(thrown);
			Assert.Same(thrown, landed);
			Assert.Equal((1, 1), (landed.col, landed.row));
			Assert.Same(landed, board.GetCell(1, 1));
			Assert.Equal(2, queue.bubbleCount);
		}

		[Fact]
		public void PooledArtFadedInUseComesBackOpaque()
		{
			NewBoard(5);
			GameObject prefab = GameObject.CreatePrefab("Art");
			prefab.AddComponent<SpriteRenderer>();
			prefab.AddComponent<BubbleArtPoolable>();

			GameObject art = PoolManager.GetInstance(prefab);
			SpriteRenderer sprite = art.GetComponent<SpriteRenderer>();
			// Half alpha marks art faded while in use. Pooling it and taking it again must return
			// the same object with alpha back at 1.
			sprite.color = new Color(1f, 1f, 1f, 0.5f);
			PoolManager.PoolObject(art);

			Assert.Same(art, PoolManager.GetInstance(prefab));
			Assert.Equal(1f, sprite.color.a);
		}
	}
}
