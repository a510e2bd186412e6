/*
 * Checks whether the board leaves an open route from a given location to a fixed point below the
 * bottom row. HasOpenPath turns the board into text rows of 0, 1, S and E. Init parses those rows
 * into m_mapData, keyed by row-major index. PathFinding.GetPath then searches that grid through
 * four methods of this instance: IsOnMap, IsBlocked, GetNeightbors and MapDistanceFunc. Init sets
 * Width and Height, which the index, bounds and distance helpers all read, so it has to run before
 * GetPath; grid x is the column and grid y the row.
 */
using System.Collections.Generic;
using UnityEngine;
using AStar;
using QuameVio.BubbleShooter;

namespace AStar
{
    public class AStarPacPop
    {
        private int m_width;
        private int m_height;
        private int m_startIndex;
        private int m_endIndex;

        /// <summary>
        /// Cell kind per row-major index; filled only by Init and read by the lookup helpers.
        /// </summary>
        private Dictionary<int, MapDataEnum> m_mapData = new Dictionary<int, MapDataEnum>();

        public bool HasOpenPath(Board activeBoard, Vector2 bossLocation)
        {
            // The target is column 5, two rows past the last board row. Init builds rows 0 through
            // this y, so the grid reaches three rows beyond the board.
            Vector2 playerEndPoint = new Vector2(5, activeBoard.rowCount + 2);

            Init(activeBoard, bossLocation, playerEndPoint);

            PathFinding pathFinder = new PathFinding();
            List<Vector2> mapListPath = pathFinder.GetPath(bossLocation,
                                                playerEndPoint, Height, Width,
                                                new IsLegalPointFunc(IsOnMap),
                                                new IsBlockedAtFunc(IsBlocked),
                                                new GetNeightborsFunc(GetNeightbors),
                                                new DistanceFunc(MapDistanceFunc));

            // An empty result and a one-point result both count as no open path; only a route of
            // two or more points returns true.
            if (mapListPath.Count <= 1)
            {
                return false;
            }

            return true;
        }

        private void Init(Board activeBoard, Vector2 startPoint, Vector2 endPoint)
        {
            List<string> rows = new List<string>();

            // Rows 0..endPoint.y inclusive, columns 0..colCount - 1. Example: rowCount 10 and
            // colCount 10 give 13 rows of 10 cells.
            for (int rowIndex = 0; rowIndex <= (int)endPoint.y; ++rowIndex)
            {
                string rowChars = string.Empty;

                for (int colIndex = 0; colIndex < activeBoard.colCount; ++colIndex)
                {
                    // The start and end markers are checked before the board contents, so those
                    // two cells are never marked blocked, whatever bubbles sit there.
                    if (colIndex == (int)startPoint.x && rowIndex == (int)startPoint.y)
                    {
                        rowChars += "S";
                    }
                    else if (colIndex == (int)endPoint.x && rowIndex == (int)endPoint.y)
                    {
                        rowChars += "E";
                    }
                    else
                    {
                        // An odd row holds one cell fewer; the cell past its end is closed.
                        bool closed = colIndex >= activeBoard.GetRowLength(rowIndex);
                        List<IBubble> cell = activeBoard.GetCells(colIndex, rowIndex);

                        // When the cell holds any bubble, this result replaces the row-length
                        // test. So a cell past the row end that holds a BigGhostBubble counts as
                        // open.
                        if (cell.Count > 0)
                        {
                            bool bigGhost = false;

                            for (int cellIndex = 0; cellIndex < cell.Count; cellIndex++)
                            {
                                BigGhostBubble bubble = cell[cellIndex] as BigGhostBubble;
                                if (bubble != null)
                                {
                                    bigGhost = true;
                                }
                            }

                            // A cell of the board blocks only when it holds bubbles and none of
                            // them is a BigGhostBubble; empty cells stay open.
                            closed = !bigGhost;
                        }

                        if (closed)
                        {
                            rowChars += "1";
                        }
                        else
                        {
                            rowChars += "0";
                        }
                    }
                }

                rows.Add(rowChars);
            }

            string[] mapRows = rows.ToArray();

            if (mapRows.Length > 0)
            {
                // Starts at -1 so the first increment gives index 0.
                int mapIndex = -1;
                Height = mapRows.Length;
                // Every row built above has exactly colCount characters, so Width equals colCount.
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
                        // Row-major index matching LocToIndex: row r, column c gives r * Width +
                        // c. Example: Width 10 and (3, 2) give 23.
                        mapIndex++;

                        // check character at this location in the row
                        // 0 = open space in map
                        // 1 = closed space in map
                        // S = start point in map
                        // E = end point in map
                        switch (row[charIndex])
                        {
                            // Each case below adds one entry. The rows hold only 0, 1, S and E, so
                            // keys run without gaps from 0 to Width * Height - 1.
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
                                // StartIndex and EndIndex record the parsed positions, but GetPath
                                // is handed bossLocation and playerEndPoint directly.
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

                // A missing marker is only logged. This happens, for example, when colCount is 5
                // or less, so column 5 for E does not exist, or when bossLocation lies outside the
                // generated grid.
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

        private int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        private int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        private int LocToIndex(Vector2 loc)
        {
            // Both coordinates are rounded first: (2.4, 3.0) with Width 10 gives index 32.
            return Mathf.RoundToInt(loc.y) * Width + Mathf.RoundToInt(loc.x);
        }

        private MapDataEnum GetDataAtIndex(int index)
        {
            // Off-map indices log an error and fall back to Open, so callers should test IsOnMap
            // first, as IsBlocked does.
            if (IsOnMap(index))
            {
                return m_mapData[index];
            }
            Debug.LogError("Value off map.  Use IsOnMap() to test without errors reported.");
            return MapDataEnum.Open;
        }

        private MapDataEnum GetDataAtPoint(Vector2 loc)
        {
            return GetDataAtIndex(LocToIndex(loc));
        }

        private bool IsOnMap(int index)
        {
            // Init stores a key for every index from 0 upward, so this Count bound and ContainsKey
            // agree on which indices exist.
            if (index < 0)
            {
                return false;
            }
            else if (index >= m_mapData.Count)
            {
                return false;
            }
            else
            {
                return m_mapData.ContainsKey(index);
            }
        }

        private int StartIndex
        {
            get { return m_startIndex; }
            set { m_startIndex = value; }
        }

        private int EndIndex
        {
            get { return m_endIndex; }
            set { m_endIndex = value; }
        }

        /// <summary>
        /// Points outside the grid report not blocked; GetPath receives IsOnMap separately as its
        /// legality test.
        /// </summary>
        private bool IsBlocked(Vector2 point)
        {
            if (IsOnMap(point))
            {
                return GetDataAtPoint(point) == MapDataEnum.Blocked;
            }

            return false;
        }

        private bool IsOnMap(Vector2 loc)
        {
            if (loc.x < 0 || loc.y < 0)
            {
                return false; // location would be negative
            }
            else if (loc.x >= Width || loc.y >= Height)
            {
                return false; // location would be outside of map dimensions
            }

            return m_mapData.ContainsKey(LocToIndex(loc));
        }

        /// <summary>
        /// Measures straight-line distance between the two cells' board positions, not a count of
        /// grid steps.
        /// </summary>
        private float MapDistanceFunc(Vector2 startPt, Vector2 endPt)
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
            // The local height is the radius, not the Height property, which is the map row count.
            float yOffset = height;
            float xOffset;

            // The x offset follows column parity (0.5 for even, 1.0 for odd) while the row sets
            // the x position. For (2, 3): x = 0.5 + 3 * 0.5 * 2 = 3.5, and y = -0.5 - 2 * 0.866 =
            // -2.232.
            if (mapLocation.x % 2 == 0)
            {
                xOffset = radius;
            }
            else
            {
                xOffset = radius * 2;
            }

            x = xOffset + mapLocation.y * height * 2f;
            // sqrt(3 * 0.25) is about 0.866, the y step per column.
            float hexSlope = Mathf.Sqrt(3f * (radius * radius));
            y = -yOffset - mapLocation.x * hexSlope;

            return new Vector2(x, y);
        }

        /// <summary>
        /// Returns six offsets relative to the point, not absolute cells, chosen by row parity.
        /// Both sets share (1, 0), (-1, 0), (0, -1) and (0, 1). The other two reach column -1 on
        /// even rows and column +1 on odd rows.
        /// </summary>
        private Vector2[] GetNeightbors(Vector2 point)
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
