/*
 * Runs the hex path search on a fixed grid of 8 rows by 7 columns and logs the points it returns.
 * Init parses the hard-coded rows into m_mapData, keyed by row-major index, and records Width,
 * Height, StartIndex and EndIndex. DoIt turns those indices back into grid points and passes them
 * to PathFinding.GetPath, together with this instance's legality, blocking, neighbour and distance
 * methods. Init has to run before DoIt, since IndexToLoc divides by Width.
 */
using System.Collections.Generic;
using UnityEngine;
using AStar;

namespace AStar
{
    public class ExampleHexMap
    {
        private int m_width;
        private int m_height;
        private int m_startIndex;
        private int m_endIndex;

        private Dictionary<int, MapDataEnum> m_mapData = new Dictionary<int, MapDataEnum>();

        public void Init()
        {
            // S is at column 3 of row 3 (index 24) and E at column 3 of row 7 (index 52). Adding
            // GetNeightbors' odd-row offsets to S gives six cells, and only (4, 2) among them is a
            // 0.
            string[] mapRows = new string[]
            {
                "0000000",
                "0000000",
                "0011000",
                "001S100",
                "0001100",
                "0000000",
                "0000000",
                "000E000"
            };

            if (mapRows.Length > 0)
            {
                // Begins at -1 so the first increment gives index 0 and each cell lands at row *
                // Width + column.
                int mapIndex = -1;
                Height = mapRows.Length;
                Width = mapRows[0].Length;
                bool hasStart = false;
                bool hasEnd = false;
                foreach (string row in mapRows)
                {
                    if (row.Length != Width)
                    {
                        Debug.LogError("Map must have the same width.");
                    }
                    for (int charIndex = 0; charIndex < row.Length; charIndex++)
                    {
                        mapIndex++;

                        //check character at this location in the row
                        // 0 = open space in map
                        // 1 = closed space in map
                        // S = start point in map
                        // E = end point in map
                        switch (row[charIndex])
                        {
                            // All 56 characters are 0, 1, S or E, so every index from 0 to 55 gets
                            // exactly one entry.
                            case '0':
                                m_mapData.Add(mapIndex, MapDataEnum.Open);
                                break;
                            case '1':
                                m_mapData.Add(mapIndex, MapDataEnum.Blocked);
                                break;
                            case 'S':
                            case 's':
                                if (hasStart)
                                {
                                    Debug.LogError("More than 1 start point found.");
                                }
                                hasStart = true;
                                m_mapData.Add(mapIndex, MapDataEnum.Start);
                                StartIndex = mapIndex;
                                break;
                            case 'E':
                            case 'e':
                                if (hasEnd)
                                {
                                    Debug.LogError("More than 1 end point found.");
                                }
                                hasEnd = true;
                                m_mapData.Add(mapIndex, MapDataEnum.End);
                                EndIndex = mapIndex;
                                break;
                            default:
                                Debug.LogError("Unsupported character in map - (" + row[charIndex] + ")");
                                break;
                        }
                    }
                }

                if (!hasStart)
                {
                    Debug.LogError("Map does not have a start point");
                }
                if (!hasEnd)
                {
                    Debug.LogError("Map does not have an end point");
                }
            }
            else
            {
                Debug.LogError("Map has no data");
            }
        }


        public void DoIt()
        {
            PathFinding pathFinder = new PathFinding();
            // If Init has not run, Width is still 0 and the integer % and / in IndexToLoc throw
            // DivideByZeroException.
            List<Vector2> result = pathFinder.GetPath(IndexToLoc(StartIndex),
                                                      IndexToLoc(EndIndex),
                                                      Height, Width,
                                                      new IsLegalPointFunc(IsOnMap),
                                                      new IsBlockedAtFunc(IsBlocked),
                                                      new GetNeightborsFunc(GetNeightbors),
                                                      new DistanceFunc(MapDistanceFunc));
            Debug.LogWarning("Results of pathfinding.");
            foreach (Vector2 loc in result)
            {
                Debug.LogWarning("point(" + loc.x + ", " + loc.y + ")");
            }
        }


        /// <summary>
        /// Set only by Init from the first row's length, which is 7 for the sample grid.
        /// </summary>
        public int Width
        {
            get { return m_width; }
            private set { m_width = value; }
        }

        public int Height
        {
            get { return m_height; }
            private set { m_height = value; }
        }

        public int LocToIndex(Vector2 loc)
        {
            // Rounds each coordinate first: (3, 3) with Width 7 gives 24.
            return Mathf.RoundToInt(loc.y) * Width + Mathf.RoundToInt(loc.x);
        }

        public Vector2 IndexToLoc(int index)
        {
            // Inverse of LocToIndex for in-range indices; with Width 7, index 52 gives (3, 7).
            return new Vector2() { x = index % Width, y = index / Width };
        }

        public MapDataEnum GetDataAtIndex(int index)
        {
            if (IsOnMap(index))// if only testing for accepted points, this won't be used
            {
                return m_mapData[index];
            }
            // Indices off the map log an error and fall back to Open.
            Debug.LogError("Value off map.  Use IsOnMap() to test without errors reported.");
            return MapDataEnum.Open;
        }

        public MapDataEnum GetDataAtPoint(Vector2 loc)
        {
            return GetDataAtIndex(LocToIndex(loc));
        }

        public bool IsOnMap(int index)
        {
            if (index < 0)
            {
                return false; // negative indexes
            }
            else if (index >= m_mapData.Count)
            {
                return false; // larger than dictionary
            }
            else
            {
                return m_mapData.ContainsKey(index);// we haven't recorded a value at that index
            }
        }

        public int StartIndex
        {
            get { return m_startIndex; }
            private set { m_startIndex = value; }
        }

        public int EndIndex
        {
            get { return m_endIndex; }
            private set { m_endIndex = value; }
        }

        /// <summary>
        /// Off-map points return false rather than blocked; GetPath gets IsOnMap separately as its
        /// legality test.
        /// </summary>
        public bool IsBlocked(Vector2 point)
        {
            // this will only be used when determining if a path into a blocked square is allowed.
            if (IsOnMap(point))
            {
                return GetDataAtPoint(point) == MapDataEnum.Blocked;
            }
            else
            {
                return false;
            }
        }

        public bool IsOnMap(Vector2 loc)
        {
            if (loc.x < 0 || loc.y < 0)
            {
                return false; // location would be negative
            }
            else if (loc.x >= Width || loc.y >= Height)
            {
                return false; // location would be outside of map dimensions
            }
            else
            {
                return m_mapData.ContainsKey(LocToIndex(loc));
            }
        }

        /// <summary>
        /// Straight-line distance between the two cells' board positions, not a step count.
        /// </summary>
        public float MapDistanceFunc(Vector2 startPt, Vector2 endPt)
        {
            Vector2 boardStartPos = GetBoardPosition(startPt);
            Vector2 boardEndPos = GetBoardPosition(endPt);

            return Vector2.Distance(boardStartPos, boardEndPos);
        }

        private Vector2 GetBoardPosition(Vector2 mapLocation)
        {
            float radius = 0.5f;
            float x, y;

            // Height and Radius are the same
            float height = radius;
            // This local height is the hex radius, not the Height property.
            float yOffset = height;
            float xOffset;

            // For (3, 3): column 3 is odd so xOffset is 1.0, x = 1.0 + 3 * 1.0 = 4.0, and y = -0.5
            // - 3 * 0.866 = -3.098.
            if (mapLocation.x % 2 == 0)
            {
                xOffset = radius;
            }
            else
            {
                xOffset = radius * 2;
            }

            x = xOffset + mapLocation.y * height * 2f;
            float hexSlope = Mathf.Sqrt(3f * (radius * radius));
            y = -yOffset - mapLocation.x * hexSlope;

            return new Vector2(x, y);
        }

        /// <summary>
        /// Returns six offsets relative to the point, picked by row parity. Even rows reach
        /// diagonally to column -1, odd rows to column +1, and every row keeps the four straight
        /// neighbours (±1, 0) and (0, ±1).
        /// </summary>
        public Vector2[] GetNeightbors(Vector2 point)
        {
            List<Vector2> neighbors = new List<Vector2>();
            if (point.y % 2 == 0)
            {
                neighbors.Add(new Vector2(-1, -1));
                neighbors.Add(new Vector2(0, -1));
                neighbors.Add(new Vector2(1, 0));
                neighbors.Add(new Vector2(0, 1));
                neighbors.Add(new Vector2(-1, 1));
                neighbors.Add(new Vector2(-1, 0));
            }
            else
            {
                neighbors.Add(new Vector2(0, -1));
                neighbors.Add(new Vector2(1, -1));
                neighbors.Add(new Vector2(1, 0));
                neighbors.Add(new Vector2(1, 1));
                neighbors.Add(new Vector2(0, 1));
                neighbors.Add(new Vector2(-1, 0));
            }
            return neighbors.ToArray();
        }
    }
}
