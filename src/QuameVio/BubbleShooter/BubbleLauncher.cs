using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Aims with the mouse or a touch while it is held and, on release, shoots the queue's loaded
	/// bubble from the launcher's position. The bubble flies at shootingSpeed, bounces off the side
	/// walls (the board's outer cell centres) and stops when it touches a board bubble (one whose
	/// collider is on) or reaches row 0: it then lands in the free cell nearest to it next to what
	/// it hit. Input is read only while inputEnabled (set by the shooter), the queue has a bubble
	/// and no shot is flying.
	/// </summary>
	public class BubbleLauncher : MonoBehaviour
	{
		public enum AimLineMode
		{
			basic,
			infinite,
		}

		/// <summary>
		/// A bubble was shot (it has left the queue).
		/// </summary>
		public event Action<IBubble> BubbleThrownEvent;
		/// <summary>
		/// The shot bubble has been set on the board (after the board's BubbleAddedEvent).
		/// </summary>
		public event Action<IBubble> BubbleLandedEvent;
		/// <summary>
		/// A shot that does not land on the board (IDontLandOnBoard, IFlyToTouchLocation, or popped
		/// by the launcher) ended its flight.
		/// </summary>
		public event Action<IBubble> BubbleStoppedEvent;

		[SerializeField]
		private Board m_board;
		[SerializeField]
		private BubbleQueue m_bubbleQueue;
		[SerializeField]
		private float m_shootingSpeed = 20f;
		[SerializeField]
		private float m_minAngle = 10f;
		[SerializeField]
		private float m_maxAngle = 170f;
		[SerializeField]
		private float m_basicAimLength = 4f;
		[SerializeField]
		private AimLineMode m_aimLineMode = AimLineMode.basic;

		private float m_angle = 90f;
		private bool m_isAiming;
		private IBubble m_flyingBubble;
		private Vector2 m_direction;
		private Vector3 m_touchPoint;
		private List<Vector2> m_aimPoints = new List<Vector2>();

		public Board board { get { return m_board; } }
		public BubbleQueue bubbleQueue { get { return m_bubbleQueue; } }

		public AimLineMode aimLineMode
		{
			get { return m_aimLineMode; }
			set { m_aimLineMode = value; }
		}

		public float shootingSpeed
		{
			get { return m_shootingSpeed; }
			set { m_shootingSpeed = value; }
		}

		/// <summary>
		/// Aim in degrees: 90 straight up, more to the left, less to the right.
		/// </summary>
		public float angle { get { return m_angle; } }

		/// <summary>
		/// Throwing is allowed; the shooter sets it with its own inputEnabled.
		/// </summary>
		public bool inputEnabled { get; set; }

		public bool isAiming { get { return m_isAiming; } }
		public IBubble flyingBubble { get { return m_flyingBubble; } }

		/// <summary>
		/// The aimed path from the launcher, with its wall bounces, up to what it would hit; cut
		/// to a short line in basic mode.
		/// </summary>
		public List<Vector2> aimPoints { get { return m_aimPoints; } }

		protected virtual Camera aimCamera { get { return Camera.main; } }

		protected virtual bool canShoot
		{
			get { return inputEnabled && m_flyingBubble == null && m_bubbleQueue.activeBubble != null; }
		}

		/// <summary>
		/// The shot flies on through the bubbles it touches (OnHit is told of each) up to the
		/// ceiling.
		/// </summary>
		protected virtual bool passesThrough
		{
			get { return false; }
		}

		protected virtual void Update()
		{
			if (m_flyingBubble != null)
			{
				Fly(Time.deltaTime);
				return;
			}
			if (!canShoot)
			{
				m_isAiming = false;
				return;
			}

			Vector3 touchPoint;
			bool pressed;
			bool released;
			ReadInput(out touchPoint, out pressed, out released);
			if (pressed)
			{
				Aim(touchPoint);
			}
			else if (released && m_isAiming)
			{
				Aim(touchPoint);
				Shoot();
			}
		}

		private void ReadInput(out Vector3 touchPoint, out bool pressed, out bool released)
		{
			touchPoint = Vector3.zero;
			pressed = false;
			released = false;
			if (Input.mousePresent)
			{
				touchPoint = aimCamera.ScreenToWorldPoint(Input.mousePosition);
				pressed = Input.GetMouseButton(0);
				released = Input.GetMouseButtonUp(0);
			}
			else if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				touchPoint = aimCamera.ScreenToWorldPoint(touch.position);
				released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
				pressed = !released;
			}
		}

		/// <summary>
		/// Points the launcher at a world point, within the angle limits, and lays out the aim line.
		/// </summary>
		public void Aim(Vector3 worldPoint)
		{
			m_isAiming = true;
			m_touchPoint = worldPoint;
			Vector3 origin = transform.position;
			float degrees = MathF.Atan2(worldPoint.y - origin.y, worldPoint.x - origin.x) * 180f / MathF.PI;
			if (degrees < 0f)
			{
				// Aiming below the launcher keeps the nearer side's limit.
				degrees = degrees < -90f ? m_maxAngle : m_minAngle;
			}
			m_angle = Mathf.Clamp(degrees, m_minAngle, m_maxAngle);
			TraceAimLine();
		}

		/// <summary>
		/// Shoots the loaded bubble at the current angle.
		/// </summary>
		public void Shoot()
		{
			m_isAiming = false;
			m_aimPoints.Clear();
			IBubble bubble = m_bubbleQueue.TakeActiveBubble();
			m_flyingBubble = bubble;
			m_direction = Direction();
			bubble.gameObject.transform.SetParent(m_board.bubbleContainer);
			bubble.gameObject.transform.position = transform.position;

			IFlyToTouchLocation flyTo = bubble as IFlyToTouchLocation;
			if (flyTo != null)
			{
				flyTo.EndPosition = m_touchPoint;
			}
			if (BubbleThrownEvent != null)
			{
				BubbleThrownEvent(bubble);
			}
		}

		private Vector2 Direction()
		{
			float radians = m_angle * MathF.PI / 180f;
			return new Vector2(MathF.Cos(radians), MathF.Sin(radians));
		}

		/// <summary>
		/// Moves the shot in steps of a quarter bubble, so it cannot pass through a bubble.
		/// </summary>
		private void Fly(float deltaTime)
		{
			Transform t = m_flyingBubble.gameObject.transform;
			Vector2 position = t.position;
			float distance = m_shootingSpeed * deltaTime;
			float step = m_board.cellSize * 0.25f;
			IFlyToTouchLocation flyTo = m_flyingBubble as IFlyToTouchLocation;

			while (distance > 0f && m_flyingBubble != null)
			{
				float move = Math.Min(step, distance);
				distance -= move;
				if (flyTo != null)
				{
					Vector2 toEnd = new Vector2(flyTo.EndPosition.x - position.x, flyTo.EndPosition.y - position.y);
					float left = MathF.Sqrt(toEnd.x * toEnd.x + toEnd.y * toEnd.y);
					if (left <= move)
					{
						t.position = flyTo.EndPosition;
						Stop();
						return;
					}
					position = position + toEnd * (move / left);
					t.position = new Vector3(position.x, position.y, t.position.z);
					continue;
				}

				Vector2 before = position;
				Vector2 direction = m_direction;
				position = position + m_direction * move;
				bool bounced = Bounce(ref position, ref m_direction);
				if (bounced)
				{
					OnWallBounce(direction.x < 0f);
				}

				GridPosition hit;
				if (FindHit(position, out hit) && !bounced && !passesThrough)
				{
					position = before + direction * FirstTouch(before, direction, move);
					FindHit(position, out hit);
				}
				t.position = new Vector3(position.x, position.y, t.position.z);
				if (hit != null || position.y >= m_board.bubbleContainer.position.y)
				{
					OnHit(m_flyingBubble, hit, position);
				}
			}
		}

		/// <summary>
		/// How far along the step the shot first touches something, within a few hundredths of a
		/// bubble.
		/// </summary>
		private float FirstTouch(Vector2 from, Vector2 direction, float step)
		{
			float touched = step;
			float free = 0f;
			GridPosition hit;
			for (int i = 0; i < 6; i++)
			{
				float middle = (touched + free) * 0.5f;
				if (FindHit(from + direction * middle, out hit))
				{
					touched = middle;
				}
				else
				{
					free = middle;
				}
			}
			return touched;
		}

		/// <summary>
		/// Keeps the point between the walls (the outer cell centres), turning the direction back
		/// where it crossed one; true on a bounce.
		/// </summary>
		private bool Bounce(ref Vector2 position, ref Vector2 direction)
		{
			float left = m_board.GetWorldPosition(new GridPosition(0, 0)).x;
			float right = m_board.GetWorldPosition(new GridPosition(m_board.colCount - 1, 0)).x;
			if (position.x >= left && position.x <= right)
			{
				return false;
			}
			float wall = position.x < left ? left : right;
			position.x = 2f * wall - position.x;
			direction.x = -direction.x;
			return true;
		}

		/// <summary>
		/// The shot bounced off a side wall.
		/// </summary>
		protected virtual void OnWallBounce(bool leftWall)
		{
		}

		/// <summary>
		/// The nearest board bubble the point touches (centres closer than 0.8 of a bubble), or the
		/// ceiling once the point reaches row 0; hit is null for the ceiling.
		/// </summary>
		private bool FindHit(Vector2 position, out GridPosition hit)
		{
			hit = null;
			float reach = m_board.cellSize * 0.8f;
			float best = reach * reach;
			GridPosition under = m_board.GetIndexFromWorldPoint(position);
			GridPosition[] around = new GridPosition[6];
			m_board.GetNeighborIndices(under, around);
			List<GridPosition> near = new List<GridPosition>(around);
			near.Add(under);
			foreach (GridPosition cell in near)
			{
				foreach (IBubble bubble in m_board.GetCells(cell))
				{
					if (bubble.collider2d != null && !bubble.collider2d.enabled)
					{
						continue;
					}
					Vector3 centre = m_board.GetWorldPosition(cell);
					float dx = centre.x - position.x;
					float dy = centre.y - position.y;
					if (dx * dx + dy * dy < best)
					{
						best = dx * dx + dy * dy;
						hit = cell;
					}
				}
			}
			return hit != null || position.y >= m_board.bubbleContainer.position.y;
		}

		/// <summary>
		/// The shot touched a board bubble (hit) or the ceiling (hit null): it lands, or stops if it
		/// does not land on the board.
		/// </summary>
		protected virtual void OnHit(IBubble bubble, GridPosition hit, Vector2 position)
		{
			if (bubble is IDontLandOnBoard)
			{
				Stop();
				return;
			}
			Land(bubble, LandingCell(hit, position));
		}

		/// <summary>
		/// The free cell nearest the point next to the hit cell, or on row 0 under the ceiling.
		/// </summary>
		public GridPosition LandingCell(GridPosition hit, Vector2 position)
		{
			List<GridPosition> candidates = new List<GridPosition>();
			if (hit == null)
			{
				GridPosition top = m_board.GetIndexFromWorldPoint(new Vector2(position.x, m_board.bubbleContainer.position.y));
				candidates.Add(top);
				hit = top;
			}
			GridPosition[] around = new GridPosition[6];
			m_board.GetNeighborIndices(hit, around);
			candidates.AddRange(around);

			GridPosition best = null;
			float bestDistance = float.MaxValue;
			foreach (GridPosition cell in candidates)
			{
				if (!m_board.IsOnBoard(cell.col, cell.row) || m_board.GetCell(cell) != null)
				{
					continue;
				}
				Vector3 centre = m_board.GetWorldPosition(cell);
				float dx = centre.x - position.x;
				float dy = centre.y - position.y;
				if (dx * dx + dy * dy < bestDistance)
				{
					bestDistance = dx * dx + dy * dy;
					best = cell;
				}
			}
			return best != null ? best : m_board.GetIndexFromWorldPoint(position);
		}

		private void Land(IBubble bubble, GridPosition cell)
		{
			m_flyingBubble = null;
			m_board.SetCell(cell, bubble);
			if (BubbleLandedEvent != null)
			{
				BubbleLandedEvent(bubble);
			}
		}

		/// <summary>
		/// Ends the flight of a shot that does not land on the board.
		/// </summary>
		protected void Stop()
		{
			IBubble bubble = m_flyingBubble;
			m_flyingBubble = null;
			if (BubbleStoppedEvent != null)
			{
				BubbleStoppedEvent(bubble);
			}
		}

		/// <summary>
		/// The aimed path: from the launcher, bouncing off the walls, to the first bubble or the
		/// ceiling; basic mode keeps its first m_basicAimLength units.
		/// </summary>
		private void TraceAimLine()
		{
			m_aimPoints.Clear();
			Vector2 position = transform.position;
			Vector2 direction = Direction();
			float step = m_board.cellSize * 0.25f;
			float maxLength = m_aimLineMode == AimLineMode.basic ? m_basicAimLength : 100f;
			GridPosition hit;
			m_aimPoints.Add(position);
			for (float length = 0f; length < maxLength && !FindHit(position, out hit); length += step)
			{
				position = position + direction * step;
				if (Bounce(ref position, ref direction))
				{
					m_aimPoints.Add(position);
				}
			}
			m_aimPoints.Add(position);
		}
	}
}
