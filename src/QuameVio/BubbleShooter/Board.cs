using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Hexagonal board. Even rows hold colCount cells, odd rows colCount - 1, shifted half a cell to
	/// the right. Row 0 hangs from the ceiling and rows grow downwards. A cell stacks bubbles on
	/// layers (0 by default). Cell centres are local positions under bubbleContainer: row 0 at
	/// y = 0, the rows centred on x = 0.
	/// </summary>
	public class Board : MonoBehaviour
	{
		/// <summary>
		/// Raised when SetCell puts a bubble in a cell (not when it is set again where it already
		/// is), and when RemoveCell(s) takes one out; the shooter turns them into
		/// OnBubbleAddedOnBoard and OnBubbleRemovedOnBoard.
		/// </summary>
		public event Action<IBubble> BubbleAddedEvent;
		public event Action<IBubble> BubbleRemovedEvent;

		private const float ROW_HEIGHT = 0.8660254f;

		[SerializeField]
		private Transform m_bubbleContainer;
		[SerializeField]
		private GameObject m_ceiling;
		[SerializeField]
		private int m_colCount = 10;
		[SerializeField]
		private int m_rowCount;
		[SerializeField]
		private float m_cellSize = 1f;

		// Cells by (row, col), each with its bubbles by layer; sorted so cells reads top to bottom.
		private SortedDictionary<(int, int), SortedDictionary<int, IBubble>> m_cells = new SortedDictionary<(int, int), SortedDictionary<int, IBubble>>();

		public Transform bubbleContainer { get { return m_bubbleContainer; } }
		public GameObject ceiling { get { return m_ceiling; } }
		public int colCount { get { return m_colCount; } }

		/// <summary>
		/// Rows of the level; it grows when a bubble is set below the last row.
		/// </summary>
		public int rowCount
		{
			get { return m_rowCount; }
			set { m_rowCount = value; }
		}

		/// <summary>
		/// Bubble diameter: the distance between neighbouring cell centres.
		/// </summary>
		public float cellSize { get { return m_cellSize; } }

		/// <summary>
		/// A new array of every bubble on the board, every layer, top row first.
		/// </summary>
		public IBubble[] cells
		{
			get
			{
				List<IBubble> all = new List<IBubble>();
				foreach (SortedDictionary<int, IBubble> layers in m_cells.Values)
				{
					all.AddRange(layers.Values);
				}
				return all.ToArray();
			}
		}

		public int GetRowLength(int row)
		{
			return (row & 1) == 0 ? m_colCount : m_colCount - 1;
		}

		public bool IsOnBoard(int col, int row)
		{
			return row >= 0 && col >= 0 && col < GetRowLength(row);
		}

		public IBubble GetCell(GridPosition gridPosition)
		{
			return GetCell(gridPosition.col, gridPosition.row, 0);
		}

		public IBubble GetCell(GridPosition gridPosition, int layer)
		{
			return GetCell(gridPosition.col, gridPosition.row, layer);
		}

		public IBubble GetCell(int col, int row)
		{
			return GetCell(col, row, 0);
		}

		public IBubble GetCell(int col, int row, int layer)
		{
			SortedDictionary<int, IBubble> layers;
			IBubble bubble;
			if (m_cells.TryGetValue((row, col), out layers) && layers.TryGetValue(layer, out bubble))
			{
				return bubble;
			}
			return null;
		}

		/// <summary>
		/// Every bubble of the cell, lowest layer first; empty (never null) for an empty cell or one
		/// off the board.
		/// </summary>
		public List<IBubble> GetCells(GridPosition gridPosition)
		{
			return GetCells(gridPosition.col, gridPosition.row);
		}

		public List<IBubble> GetCells(int col, int row)
		{
			SortedDictionary<int, IBubble> layers;
			if (m_cells.TryGetValue((row, col), out layers))
			{
				return new List<IBubble>(layers.Values);
			}
			return new List<IBubble>();
		}

		/// <summary>
		/// Puts the bubble on its own layer (bubble.layer).
		/// </summary>
		public void SetCell(GridPosition gridPosition, IBubble bubble)
		{
			SetCell(gridPosition.col, gridPosition.row, bubble, bubble.layer);
		}

		public void SetCell(GridPosition gridPosition, IBubble bubble, int layer)
		{
			SetCell(gridPosition.col, gridPosition.row, bubble, layer);
		}

		/// <summary>
		/// Puts the bubble in the cell on the layer, replacing what was there (which stays alive),
		/// and moves it there: its col, row and layer are set, it goes under bubbleContainer at the
		/// cell centre.
		/// </summary>
		public void SetCell(int col, int row, IBubble bubble, int layer)
		{
			SortedDictionary<int, IBubble> layers;
			if (!m_cells.TryGetValue((row, col), out layers))
			{
				layers = new SortedDictionary<int, IBubble>();
				m_cells.Add((row, col), layers);
			}
			IBubble previous;
			bool isNew = !layers.TryGetValue(layer, out previous) || previous != bubble;
			layers[layer] = bubble;

			bubble.board = this;
			bubble.col = col;
			bubble.row = row;
			BaseBubble baseBubble = bubble as BaseBubble;
			if (baseBubble != null)
			{
				baseBubble.SetBoardLayer(layer);
			}
			Transform t = bubble.gameObject.transform;
			t.SetParent(m_bubbleContainer);
			t.localPosition = GetPositionOnBoard(col, row);

			if (row >= m_rowCount)
			{
				m_rowCount = row + 1;
			}

			if (isNew && BubbleAddedEvent != null)
			{
				BubbleAddedEvent(bubble);
			}
		}

		/// <summary>
		/// Takes the bubble on that layer out of the cell; the bubble itself is left as it is.
		/// </summary>
		public void RemoveCell(int col, int row, int layer)
		{
			SortedDictionary<int, IBubble> layers;
			IBubble bubble;
			if (m_cells.TryGetValue((row, col), out layers) && layers.TryGetValue(layer, out bubble))
			{
				layers.Remove(layer);
				if (layers.Count == 0)
				{
					m_cells.Remove((row, col));
				}
				if (BubbleRemovedEvent != null)
				{
					BubbleRemovedEvent(bubble);
				}
			}
		}

		/// <summary>
		/// Takes every bubble out of the cell.
		/// </summary>
		public void RemoveCells(GridPosition gridPosition)
		{
			SortedDictionary<int, IBubble> layers;
			if (m_cells.TryGetValue((gridPosition.row, gridPosition.col), out layers))
			{
				foreach (int layer in new List<int>(layers.Keys))
				{
					RemoveCell(gridPosition.col, gridPosition.row, layer);
				}
			}
		}

		/// <summary>
		/// Local position of the cell centre under bubbleContainer.
		/// </summary>
		public Vector2 GetPositionOnBoard(GridPosition gridPosition)
		{
			return GetPositionOnBoard(gridPosition.col, gridPosition.row);
		}

		public Vector2 GetPositionOnBoard(int col, int row)
		{
			float x = col - (m_colCount - 1) * 0.5f + ((row & 1) == 1 ? 0.5f : 0f);
			return new Vector2(x * m_cellSize, -row * ROW_HEIGHT * m_cellSize);
		}

		/// <summary>
		/// The board cell whose centre is nearest the world point: rows from 0 down, columns within
		/// the row.
		/// </summary>
		public GridPosition GetIndexFromWorldPoint(Vector2 worldPoint)
		{
			Vector3 origin = m_bubbleContainer.position;
			float x = worldPoint.x - origin.x;
			float y = worldPoint.y - origin.y;
			int upperRow = Math.Max(0, (int)Math.Floor(-y / (ROW_HEIGHT * m_cellSize)));

			GridPosition best = null;
			float bestDistance = float.MaxValue;
			for (int row = upperRow; row <= upperRow + 1; row++)
			{
				float shift = (m_colCount - 1) * 0.5f - ((row & 1) == 1 ? 0.5f : 0f);
				int col = Mathf.Clamp((int)Math.Round(x / m_cellSize + shift), 0, GetRowLength(row) - 1);
				Vector2 centre = GetPositionOnBoard(col, row);
				float dx = centre.x - x;
				float dy = centre.y - y;
				if (dx * dx + dy * dy < bestDistance)
				{
					bestDistance = dx * dx + dy * dy;
					best = new GridPosition(col, row);
				}
			}
			return best;
		}

		/// <summary>
		/// World position of the cell centre.
		/// </summary>
		public Vector3 GetWorldPosition(GridPosition gridPosition)
		{
			Vector2 local = GetPositionOnBoard(gridPosition);
			Vector3 origin = m_bubbleContainer.position;
			return new Vector3(origin.x + local.x, origin.y + local.y, origin.z);
		}

		public static GridPosition GetNeighborIndex(GridPosition gridPosition, HexDirection direction)
		{
			return GetNeighborIndex(gridPosition.col, gridPosition.row, direction, 1);
		}

		/// <summary>
		/// The cell distance steps away in a direction. Odd rows sit half a cell right, so going up
		/// or down from an even row the left neighbour is col - 1, from an odd row it is col.
		/// </summary>
		public static GridPosition GetNeighborIndex(int col, int row, HexDirection direction, int distance)
		{
			for (int i = 0; i < distance; i++)
			{
				int odd = row & 1;
				switch (direction)
				{
					case HexDirection.right: col++; break;
					case HexDirection.left: col--; break;
					case HexDirection.topLeft: col += odd - 1; row--; break;
					case HexDirection.topRight: col += odd; row--; break;
					case HexDirection.bottomLeft: col += odd - 1; row++; break;
					case HexDirection.bottomRight: col += odd; row++; break;
				}
			}
			return new GridPosition(col, row);
		}

		public void GetNeighborIndices(GridPosition gridPosition, GridPosition[] output)
		{
			GetNeighborIndices(gridPosition.col, gridPosition.row, output);
		}

		/// <summary>
		/// Overwrites the six entries in place with the neighbours in HexDirection order (right
		/// first, then clockwise). col and row are read before any entry is written, so the cell
		/// may itself be one of the entries.
		/// </summary>
		public void GetNeighborIndices(int col, int row, GridPosition[] output)
		{
			for (int i = 0; i < 6; i++)
			{
				GridPosition neighbor = GetNeighborIndex(col, row, (HexDirection)i, 1);
				if (output[i] == null)
				{
					output[i] = neighbor;
				}
				else
				{
					output[i].col = neighbor.col;
					output[i].row = neighbor.row;
				}
			}
		}

		/// <summary>
		/// Bubbles not joined to the ceiling (row 0) or to an anchor bubble through occupied cells.
		/// </summary>
		public List<IBubble> GetFloatingBubbles()
		{
			HashSet<(int, int)> reached = new HashSet<(int, int)>();
			Queue<(int, int)> open = new Queue<(int, int)>();
			foreach (KeyValuePair<(int, int), SortedDictionary<int, IBubble>> cell in m_cells)
			{
				bool anchored = cell.Key.Item1 == 0;
				foreach (IBubble bubble in cell.Value.Values)
				{
					BaseBubble baseBubble = bubble as BaseBubble;
					anchored |= baseBubble != null && baseBubble.isAnchor;
				}
				if (anchored && reached.Add(cell.Key))
				{
					open.Enqueue(cell.Key);
				}
			}
			GridPosition[] neighbors = new GridPosition[6];
			while (open.Count > 0)
			{
				(int row, int col) = open.Dequeue();
				GetNeighborIndices(col, row, neighbors);
				foreach (GridPosition n in neighbors)
				{
					if (m_cells.ContainsKey((n.row, n.col)) && reached.Add((n.row, n.col)))
					{
						open.Enqueue((n.row, n.col));
					}
				}
			}

			List<IBubble> floating = new List<IBubble>();
			foreach (KeyValuePair<(int, int), SortedDictionary<int, IBubble>> cell in m_cells)
			{
				if (!reached.Contains(cell.Key))
				{
					floating.AddRange(cell.Value.Values);
				}
			}
			return floating;
		}

		public bool IsFloating(IBubble bubble)
		{
			return GetFloatingBubbles().Contains(bubble);
		}
	}
}
