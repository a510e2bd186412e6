using System.Collections.Generic;
using UnityEngine;

namespace AStar
{
	/// <summary>
	/// Example two d map. Shows how to create and use a map for pathfinding
	/// </summary>
	public class ExampleTwoDMap {
		private int m_width;					// width of the map
		private int m_height;					// height of the map
		private int m_startIndex;				// map index of the start node
		private int m_endIndex;					// map of the index of the end node
		private Dictionary<int, MapDataEnum> m_mapData = new Dictionary<int, MapDataEnum>();  // data of the map, what it contains.

		/// <summary>
		/// Initializes a new instance of the <see cref="AStar.ExampleTwoDMap"/> class.
		/// </summary>
		public ExampleTwoDMap() {
		}

		/// <summary>
		/// Takes a simple string input and converts it into the map.
		/// Input character meaning:	0 = open space
		/// 							1 = blocked space.
		/// 							S = start point
		/// 							E = end point		
		/// 
		/// Each string is a row of the map.
		/// Each row must be the same length.
		/// A rectangular map is required.
		/// </summary>
		public void Init() {
			// Eight rows of seven characters give a 7 by 8 map whose indices run 0 to 55, row by
			// row from the top.
			string[] simpleMap = new string[8] {
				"0000000",
				"0000000",
				"0011100",
				"001S000",
				"0011100",
				"0000000",
				"0000000",
				"000E000"
			};

			if (simpleMap.Length > 0) {
				// Starts at -1 because it is incremented before use, so the first character of the
				// first row lands at index 0.
				int mapIndex = -1;				// counter for index of the different map characters.  Note the -1
				Height = simpleMap.Length;			// height is the number of rows
				// Width comes only from the first row; every later row is checked against it, but
				// the loop still goes on.
				Width = simpleMap[0].Length;		// width is the length of the first row

				// Default start and end not yet found.
				bool startFound = false;
				bool endFound = false;

				// Process the map for data
				foreach (string row in simpleMap) {

					// A row of the wrong length is only logged and still stored, so later
					// index-to-location math will misplace cells.
					if (row.Length != Width) {
						Debug.LogError ("Map must have the same width.");
					}

					for (int i = 0; i < row.Length; i++) {
						// The running counter equals y * Width + x only while every row has the
						// same length, which keeps it in step with LocToIndex.
						mapIndex++;			// increment so the first position is 0 here

						switch (row [i]) {

						case '0':						
							// Dictionary.Add throws on a duplicate key; the counter only
							// increases, so each index is added once per Init call.
							m_mapData.Add (mapIndex, MapDataEnum.Open);
							break;

						case '1':
							m_mapData.Add (mapIndex, MapDataEnum.Blocked);
							break;

						case 'S':
						// Lower-case letters are accepted too.
						case 's':

							// A second start is logged but still overwrites StartIndex, so the
							// last one found wins.
							if (startFound) {
								Debug.LogError ("More than 1 start point found.");
							}

							startFound = true;
							m_mapData.Add (mapIndex, MapDataEnum.Start);
							StartIndex = mapIndex;
							break;

						case 'E':
						case 'e':
							if (endFound) {
								Debug.LogError ("More than 1 end point found.");
							}

							endFound = true;
							m_mapData.Add (mapIndex, MapDataEnum.End);
							EndIndex = mapIndex;
							break;


						// An unsupported character leaves a gap in the dictionary, and IsOnMap
						// then reports that cell as off the map.
						default:
							Debug.LogError ("Unsupported character in map - (" + row [i] + ")");
							break;

						}

					}

				}

				// With no start or no end, StartIndex or EndIndex stays 0 and the path runs from
				// or to the top-left cell.
				if (!startFound) {
					Debug.LogError ("Map does not have a start point");
				}

				if (!endFound) {
					Debug.LogError ("Map does not have an end point");
				}

			} else {
				Debug.LogError ("Map has no data");
			}
		}
			

		/// <summary>
		/// Does it.
		/// Run findpath on the map, using out get neightbors and is blocked funcs.
		/// Causes a full out log of the path, since it isn't visualized.
		/// </summary>
		public void DoIt() {
			PathFinding findPath = new PathFinding ();
			// Init must run first; otherwise Width is 0 and IndexToLoc divides by zero.
			List<Vector2> path = findPath.GetPath(IndexToLoc(StartIndex), IndexToLoc(EndIndex), Height, Width, 
				new IsLegalPointFunc(IsOnMap), 
				new IsBlockedAtFunc(IsBlocked), 
				new GetNeightborsFunc(GetNeightbors),
				new DistanceFunc(MapDistanceFunc));

			Debug.LogWarning ("Results of pathfinding.");
			foreach (Vector2 point in path) {
				Debug.LogWarning ("point(" + point.x + ", " + point.y + ")");
			}
		}

		/// <summary>
		/// Gets or sets the width of the map.
		/// </summary>
		/// <value>The width of map.</value>
		public int Width {
			get{ return m_width; }
			private set { m_width = value; }
		}

		/// <summary>
		/// Gets or sets the height of the map.
		/// </summary>
		/// <value>The height of map.</value>
		public int Height {
			get{ return m_height; }
			private set { m_height = value; }
		}

		/// <summary>
		/// Locs to index.
		/// The other part of the map.  Converts a location to an index in the map
		/// </summary>
		/// <returns>The index value.</returns>
		/// <param name="loc">Location.</param>
		public int LocToIndex(Vector2 loc) {
			// Row-major order, for example (3, 3) on a width of 7 gives 3 * 7 + 3 = 24, the S in
			// the sample map.
			return (Mathf.RoundToInt (loc.y) * Width) + Mathf.RoundToInt (loc.x);
		}

		/// <summary>
		/// Indexes to location.
		/// </summary>
		/// <returns>The location.</returns>
		/// <param name="index">Index.</param>
		public Vector2 IndexToLoc(int index) {
			// Inverse of LocToIndex, for example index 52 on a width of 7 gives (52 % 7, 52 / 7) =
			// (3, 7), the E cell.
			return new Vector2 (x:index % Width, y:index / Width);
		}

		/// <summary>
		/// Gets the data at index. Use the IsOnMap method first is you aren't sure.
		/// </summary>
		/// <returns>The data at index.</returns>
		/// <param name="index">Index.</param>
		public MapDataEnum GetDataAtIndex(int index) {
			if (IsOnMap (index)) {
				return m_mapData [index];
			} else {		// shouldn't happen, Use IsOnMap first!
				Debug.LogError ("Value off map.  Use IsOnMap() to test without errors reported.");
			}

			// Off-map lookups fall back to Open after logging, so a caller that skips IsOnMap sees
			// an open cell.
			return MapDataEnum.Open;
		}

		/// <summary>
		/// Gets the data at point.
		/// </summary>
		/// <returns>The data at point.</returns>
		/// <param name="loc">Location.</param>
		public MapDataEnum GetDataAtPoint(Vector2 loc) {
			return GetDataAtIndex (LocToIndex (loc));
		}

		/// <summary>
		/// Determines if input is on the map.
		/// </summary>
		/// <returns><c>true</c> if is on map the specified index; otherwise, <c>false</c>.</returns>
		/// <param name="index">Index.</param>
		public bool IsOnMap(int index) {
			if (index < 0)				// less than 0 no good
				return false;
			// Guards against indices at or past the count; the ContainsKey check below also covers
			// gaps from unsupported characters.
			if (index >= m_mapData.Count)	// past the last value, no good
				return false;

			return m_mapData.ContainsKey (index);		// returns true or false
		}

		/// <summary>
		/// Gets or sets the index of the start.
		/// </summary>
		/// <value>The index of the start.</value>
		public int StartIndex {
			get{ return m_startIndex; }
			private set { m_startIndex = value; }
		}

		/// <summary>
		/// Gets or sets the index of the end.
		/// </summary>
		/// <value>The index of the end.</value>
		public int EndIndex {
			get{ return m_endIndex; }
			private set { m_endIndex = value; }
		}

		/// <summary>
		/// Determines if point is blocked on the map
		/// Points off the map are not reported as blocked.
		/// </summary>
		/// <returns><c>true</c> if is blocked the specified point; otherwise, <c>false</c>.</returns>
		/// <param name="point">Point.</param>
		public bool IsBlocked(Vector2 point) {
			// Off-map points return false here, so the pathfinder has to reject them through the
			// legality check rather than this one.
			if (IsOnMap (point))
				return GetDataAtPoint (point) == MapDataEnum.Blocked;

			return false;
		}

		/// <summary>
		/// Determines if location is on the map.
		/// </summary>
		/// <returns><c>true</c> if is on map the specified loc; otherwise, <c>false</c>.</returns>
		/// <param name="loc">Location.</param>
		public bool IsOnMap(Vector2 loc) {
			// outside the top and left boundaries,
			if (loc.x < 0 || loc.y < 0) {
				// Bounds are checked per axis before LocToIndex, because an x past the width would
				// otherwise wrap into the next row's index.
				return false;
			}

			// outside the lower and right boundaries
			if (loc.x >= Width || loc.y >= Height) {
				return false;
			}

			// within the boundaries, but is it there? Is it a valid point in the dictionary of spots
			return m_mapData.ContainsKey(LocToIndex(loc));
		}


		/// <summary>
		/// Returns the distance between two vectors in a 2D space. 
		/// Would be useful for collection locations with different costs, sand to move through - higher cost.
		/// </summary>
		/// <returns>The distance func.</returns>
		/// <param name="startPt">Start point.</param>
		/// <param name="endPt">End point.</param>
		public float MapDistanceFunc(Vector2 startPt, Vector2 endPt) {
			// Straight-line distance serves as both the step cost and the heuristic; with unit
			// grid steps it never overestimates.
			return Vector2.Distance (startPt, endPt);
		}

		/// <summary>
		/// Gets the neightbors.  The main input to the A Star pathfinding in this setup is a delegate function
		/// that returns an array of 2d vectors of neighbors for a given node on a 2d map.
		/// In this case of map, it returns always returns 4 locations - the cardinal directions from the given node.
		/// This could actively check for map bounds to report less points.  
		/// It doesn't, because the 'IsLocation' methods do the check for map bounds, plus the maps are usually square.
		/// </summary>
		/// <returns>The neightbors.</returns>
		/// <param name="point">Point.</param>
		public Vector2[] GetNeightbors(Vector2 point) {
			// These are offsets, not absolute points: the pathfinder adds them to the current
			// location.
			return new Vector2[] {
				new Vector2(1, 0),
				new Vector2(-1, 0),	
				new Vector2(0, 1),
				new Vector2(0, -1)
			};
				
		}

	}
}
