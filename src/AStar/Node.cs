using UnityEngine;

namespace AStar
{
	/// <summary>
	/// Data representation of a node in the A Star pathfinding algorithm
	/// </summary>
	public class Node {
		/// <summary>
		/// Heuristic part (h) of the node weight.
		/// </summary>
		private float m_distanceToTarget;				// estimate of the remaining distance to the target
		/// <summary>
		/// Accumulated cost (g) along the parent chain.
		/// </summary>
		private float m_distanceFromStart;				// coarse actual distance from the start to this point
		private NodeState m_state;						// open or closed - active or dead end 
		private Vector2 m_loc = new Vector2(0, 0);		// location of the node on a map
		private int m_index = -1;						// index of the node, maps can convert the input
		/// <summary>
		/// The chain of parents is what the final path is built from, so it must end in null at the
		/// start node.
		/// </summary>
		private Node m_parentNode;						// the parent node of the node - basically where it came from

		/*
		 * Constructor for a node
		 * This may have defaults used for the A* pathfinding algorithm
		 */
		public Node() {}

		/*
		 * Constructor with all values as parameters
		 */
		public Node(float distanceToTarget, float distanceFromStart, NodeState state, Vector2 loc, int index, Node parentNode) {
			DistanceToTarget = distanceToTarget;
			DistanceFromStart = distanceFromStart;
			State = state;
			Loc = loc;
			Index = index;
			ParentNode = parentNode;
		}

		/*
		 * Copy constructor
		 */
		public Node(Node myClone) : this(myClone.DistanceToTarget, myClone.DistanceFromStart, myClone.State, myClone.Loc, myClone.Index, myClone.ParentNode) {
		}


		/*
		 * A reasonable guess for the remaining distance to the destination.
		 */
		public float DistanceToTarget {
			get { return m_distanceToTarget; }
			set { m_distanceToTarget = value; }
		}

		/*
		 * Should always be updated for the distance travel on the node, so just allow setting
		 */ 
		public float DistanceFromStart {
			get { return m_distanceFromStart; }
			set { m_distanceFromStart = value; }
		}

		/*
		 * Node weight used for sorting opens nodes to determine the best path forward.
		 */
		public float NodeWeight {
			// The f = g + h value used to order candidate nodes; a lower value is tried first.
			get { return DistanceFromStart + DistanceToTarget; }
		}

		/*
		 * Open - is still to be evaluated.
		 * Closed - has been evaluated, needed only for tracing back at the end, but can be ignored in pathfinding
		 */
		public NodeState State {
			get { return m_state; }
			set { m_state = value; }
		}

		/*
		 * Location of the node on the map
		 */
		public Vector2 Loc {
			get { return m_loc; }
			// Vector2 is a struct, so assigning it already copies; the new Vector2 only repeats
			// that.
			set { m_loc = new Vector2(value.x, value.y); }		// this makes a copy
		}

		/*
		 * Only used for some checks, to see if this node is already part of the results, for instance
		 */
		public int Index {
			get { return m_index; }
			set { m_index = value; }
		}

		/*
		 * Needed to traceback the route to the start
		 */
		public Node ParentNode {
			get { return m_parentNode; }
			set { m_parentNode = value; }
		}


		public override string ToString ()
		{
			return string.Format ("[Node: DistanceToTarget={0}, DistanceFromStart={1}, NodeWeight={2}, State={3}, Loc={4}. Index={5}, ParentNode={6}]", DistanceToTarget, DistanceFromStart, NodeWeight, State, Loc, Index, ParentNode);
		}


	}
}
