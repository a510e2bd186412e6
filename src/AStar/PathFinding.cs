using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AStar
{
	/// <summary>
	/// Path finding.
	/// The core code that implements the typical A star algorithm.  
	/// An array of nodes kept for visiting order.
	/// Actively removing items from open and reordering open nodes.
	/// </summary>
	public class PathFinding {
		private int m_width;								// map width (x)
		private int m_height;								// map height (y)
		private Vector2 m_startPoint = new Vector2(0, 0);	// start of the path
		private Vector2 m_endPoint = new Vector2(0, 0);		// end of the path
		private IsLegalPointFunc m_isLegalFunc;				// delegate function, if it is on the map
		private IsBlockedAtFunc m_isBlockFunc;				// delegate function if the point is blocked
		private GetNeightborsFunc m_getNeightborsAtFunc;	// delegate function that answers what are the neighbors
		private DistanceFunc m_distanceFuncActive;		// delegate function that answers what is the distance between two points.

		// Dictionary of nodes
		Dictionary<int, AStar.Node> m_nodeList = new Dictionary<int, AStar.Node>();

		/// <summary>
		/// The initial constructor
		/// </summary>
		public PathFinding() {
		}
			
		/// <summary>
		/// Gets the path.
		/// Run the pathfinder on a given input setup. 
		/// If a path is not possible, may return an empty list.
		/// </summary>
		/// <returns>The path.</returns>
		/// <param name="startPoint">Start point.</param>
		/// <param name="endPoint">End point.</param>
		/// <param name="height">Height.</param>
		/// <param name="width">Width.</param>
		/// <param name="isLegalFunc">Is legal func.</param>
		/// <param name="isBlockFunc">Is block func.</param>
		/// <param name="getNeightborsAtFunc">Get neightbors at func.</param>
		public List<Vector2> GetPath(Vector2 startPoint, 
									 Vector2 endPoint, 
									 int height, 
									 int width, 
									 IsLegalPointFunc isLegalFunc, 
									 IsBlockedAtFunc isBlockFunc, 
									 GetNeightborsFunc getNeightborsAtFunc,
									 DistanceFunc distanceFuncActive) {

			// Recorded but not read afterwards.
			float startTime = Time.realtimeSinceStartup;


			Height = height;
			Width = width;
			StartPoint = startPoint;						// used for default starting distance calcs
			EndPoint = endPoint;							// used for default starting distance calcs
			IsLegalFunc = isLegalFunc;						// save the func, just here. Because all the levels in a game often times are the same playing field
			IsBlockFunc = isBlockFunc;						// save the func, needed on every build() call
			GetNeightborsAtFunc = getNeightborsAtFunc;		// save the func, needed on every build() call
			DistanceFuncActive = distanceFuncActive;		// save the func, needed on every build() call

			m_nodeList.Clear ();							// clear out any old data

			Node startingNode;
			Node checkingNode;
			List<Node> activeNodes;

			bool pathSearch = true;

			// set up the initial node - done
			startingNode = new Node(DistanceFuncActive (startPoint, endPoint), 
									0, 
									NodeState.Closed, 
									startPoint, 
									LocToIndex (startPoint),
									null);

			m_nodeList.Add (startingNode.Index, startingNode);		// track it.

			// setup for the while loop
			checkingNode = startingNode;

			// The while loop - each time through the while loop finds the next step along the path to the destination
			do {
				// find new active nodes, which are open neighbors of the last active point.  Open here means no collision to traverse.
				activeNodes = GetActiveNodesTouching (checkingNode);
				// Marked Closed after its neighbours are gathered, so GetActiveNodesTouching can
				// still see it as open while that runs.
				checkingNode.State = NodeState.Closed;

				// if the node was already found update the state of the node
				m_nodeList [checkingNode.Index] = checkingNode;

				// setup the next node based on what was found, if valid, copy it
				if (activeNodes.Count == 0) {		// no new points found, a path could not be found from this point, back to the previous point and see if there are other paths there
					// No open node is left anywhere: step back through the parents, which find no
					// open neighbours either, to the start, where the search ends.
					if (checkingNode.ParentNode != null) {
						checkingNode = checkingNode.ParentNode;		// go to the previous node, since this one must have been a dud - could find no open nodes
					} else {		// if we don't have a previous node and we don't have good next options, we can't find a path, exit the while loop.
						// Back at the start with no options, so no path exists and the result is empty.
						checkingNode = null;
						pathSearch = false;
					}
				} else {
					// The open node with the lowest weight found so far is followed, so the path
					// found is the shortest.
					checkingNode = new Node (activeNodes [0]);	// most likely this node, copy it into checking node, vs just pointing at it.

					// Exact float comparison; it works because locations are built by adding
					// whole-number offsets.
					if (checkingNode.Loc == EndPoint) {			// found a path to the finish, exit the while loop
						pathSearch = false;
					}
				}

				// call the while loop again if we found a new node, otherwise, we can't find a node and the while loop, and we couldn't find a path - return an empty list!
			} while(pathSearch);

			// result nodes - takes the node we found a goes through the parent nodes to come up with a final list of nodes
			List<Vector2> nodeResults = new List<Vector2> ();

			// Null when no path was found, which leaves the list empty.
			if (checkingNode != null) {		// if there isn't a dupe...
				do {		// get the current point, add to the list of good spots to move, go to the parent spot, until there are no more parent spots.
					nodeResults.Add (checkingNode.Loc);
					checkingNode = checkingNode.ParentNode;
				} while(checkingNode != null);

				// The parents were walked from the end back to the start, so the list is reversed
				// to run from start to end.
				nodeResults.Reverse ();
			}
				
			return nodeResults;		// could be empty if no path was found
		}

		/// <summary>
		/// Gets the active nodes touching.
		/// The A star algorithm is memory hungry, we need all the nodes, yikes.
		/// </summary>
		/// <returns>The active nodes touching.</returns>
		/// <param name="activeNode">Active node.</param>
		private List<Node> GetActiveNodesTouching(Node activeNode) {

			List<Node> newNodes = new List<Node> ();

			// simple map with no obstacles, so always the same result.  Would be local to the pathfinding in a complex map
			Vector2[] neightborPts = GetNeightborsAtFunc (new Vector2( activeNode.Loc.x, activeNode.Loc.y));

			foreach (Vector2 directionPt in neightborPts) {

				Vector2 newPoint = new Vector2 (directionPt.x + activeNode.Loc.x, directionPt.y + activeNode.Loc.y);
				int newIndex = LocToIndex (newPoint);

				// if it is on the map and not blocked
				if (IsLegalFunc (newPoint) && !IsBlockFunc (newPoint)) {

					bool addLocToList = true;

					// Closed cells are skipped for good, which keeps backtracking from looping
					// between two cells.
					if (m_nodeList.ContainsKey (newIndex) && m_nodeList [newIndex].State == NodeState.Closed) {
						addLocToList = false;
					}

					if (addLocToList) {
						// create a new node, legal spot to go
						Node newNode = new Node(DistanceFuncActive (newPoint, EndPoint),           // heuristic - distance to target or final path
							activeNode.DistanceFromStart + DistanceFuncActive (newPoint, activeNode.Loc),			// path taken so far, will change in more complex maps
							NodeState.Open,														// this is an open node for exploration
							newPoint, 															// location on map
							newIndex,															// equally useful
							activeNode);														// backup to previous node

						// update already existing of add it for the first time.
						if (m_nodeList.ContainsKey (newNode.Index)) {
							// An open node that is found again takes the new parent and cost only
							// when the new cost is lower.
							if (newNode.DistanceFromStart < m_nodeList [newNode.Index].DistanceFromStart) {
								m_nodeList [newNode.Index] = newNode;
							}
						} else {
							m_nodeList.Add (newNode.Index, newNode);
						}

						// add it to the new node list
						newNodes.Add (newNode);
					}
				}
			}

			/*
			 * this is the A star algorithm as explained online.  
			 * For a range of open spots, the can be a complex method this uses - no need to go through a large sorting process, just do a modified insertion sort and remove achieved nodes
			 */
			// Every open node found so far is ordered, not only this node's neighbours; the node itself is still open here.
			newNodes = m_nodeList.Values.Where (node => node.State == NodeState.Open && node.Index != activeNode.Index).ToList ();
			List<Node> orderNodes = new List<Node> ();		// not the algorithm would make it really easy to modify for different types of nodes to visit, like sand, grass,  water etc.

			if (newNodes.Count > 0) {
				orderNodes.Add (newNodes [0]);				// even though we want to do an insertion sort, we still need the algorithm to work here.
				if (newNodes.Count > 1) {					// and use less compute cycles in the middle of the algorithm next.
					for (int i = 1; i < newNodes.Count; i++) {			// takes the first, since we have to, and adds it to the existing list, then 
						bool pushItem = false;							// inserts the second into the list, to find an ordering in the list.
						for (int j = 0; j < orderNodes.Count; j++) {		// This method assumes two things that seem good to me:
							// The strict less-than keeps equal weights in their arrival order, so
							// ties follow the neighbour order given by GetNeightbors.
							if (newNodes [i].NodeWeight < orderNodes [j].NodeWeight) {	// 1. The list of items will stay small for typical path solutions, not too many wrong paths
								orderNodes.Insert (j, newNodes [i]);		// 2. The list per run through this method probably shouldn't be too long.
								pushItem = true;
								// Pushing j past the count ends the inner loop right after the
								// insert; otherwise the list grows and the same node could be
								// inserted again.
								j = orderNodes.Count + 90;					// move it past the end, exit this loop and see if pushItem true, and then add to the end!
							}
						}

						if (!pushItem) {
							orderNodes.Add (newNodes [i]);							// add it to the end and move on.
						}
					}
				}
			}

			return orderNodes;		// return our newly order node list or list of nodes list, or 0 count.
		}

		/// <summary>
		/// Locs to index.
		/// Convert a map loc to index in a  one dimensional array
		/// </summary>
		/// <returns>The to index.</returns>
		/// <param name="loc">Location.</param>
		private int LocToIndex(Vector2 loc) {
			// Must match the map's own LocToIndex formula, or the node keys and the map indices
			// will disagree.
			return (Mathf.RoundToInt (loc.y) * Width) + Mathf.RoundToInt (loc.x);
		}

		/// <summary>
		/// Indexes to loc..
		/// Convert a one dimensional array value back into a 2d vector/point location on a map.
		/// </summary>
		/// <returns>The to location.</returns>
		/// <param name="index">Index.</param>
		private Vector2 IndexToLoc(int index) {
			return new Vector2 (x: index % Width, y: index / Width);
		}

		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		private int Width {
			get{ return m_width; }
			set{ m_width = value; }
		}

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		private int Height {
			get{ return m_height; }
			set{ m_height = value; }
		}

		/// <summary>
		/// Gets or sets the start point.
		/// </summary>
		/// <value>The start point.</value>
		private Vector2 StartPoint {
			get{ return m_startPoint; }
			set{ m_startPoint = new Vector2(value.x, value.y); }
		}

		/// <summary>
		/// Gets or sets the end point.
		/// </summary>
		/// <value>The end point.</value>
		private Vector2 EndPoint {
			get{ return m_endPoint; }
			set{ m_endPoint = new Vector2(value.x, value.y); }
		}

		/// <summary>
		/// Gets or sets the is legal func.
		/// </summary>
		/// <value>The is legal func.</value>
		private IsLegalPointFunc IsLegalFunc {
			get{ return m_isLegalFunc; }
			set{ m_isLegalFunc = value; }
		}

		/// <summary>
		/// Gets or sets the is block func.
		/// </summary>
		/// <value>The is block func.</value>
		private IsBlockedAtFunc IsBlockFunc {
			get{ return m_isBlockFunc; }
			set{ m_isBlockFunc = value; }
		}

		/// <summary>
		/// Gets or sets the get neightbors at func.
		/// </summary>
		/// <value>The get neightbors at func.</value>
		private GetNeightborsFunc GetNeightborsAtFunc {
			get{ return m_getNeightborsAtFunc; }
			set{ m_getNeightborsAtFunc = value; }
		}

		/// <summary>
		/// Gets or sets the distance func active.
		/// </summary>
		/// <value>The distance func active.</value>
		private DistanceFunc DistanceFuncActive {
			get{ return m_distanceFuncActive; }
			set{ m_distanceFuncActive = value; }
		}
	}
}
