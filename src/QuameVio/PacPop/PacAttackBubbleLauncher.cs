using System;
using System.Collections;
using System.Collections.Generic;
using QuameVio.BubbleShooter;
using UnityEngine;

namespace QuameVio.PacPop
{

	/// <summary>
	/// Turns a held press into an aim line and a release into a shot along the last legal
	/// trajectory; input is read only while allowBubblesToBeThrown is set.
	/// </summary>
	public class PacAttackBubbleLauncher : MonoBehaviour
	{
		public event Action<IBubble> BubbleShotEvent;
		public event Action<IBubble> BubbleWaypointEndEvent;

		[SerializeField] AimLine m_aimLine = null;
		[SerializeField] GameObject m_pacAttackBubble = null;
		[SerializeField] Transform m_spawnPoint = null;

		public bool allowBubblesToBeThrown = false;

		List<Vector2> points = new List<Vector2>();

		Vector2[] trajectory = new Vector2[0];
		RaycastHit2D[] hits = new RaycastHit2D[2];
		private const float LAG_COMPENSATION = 0.066f;
		private float aimLineOffset;

		private void Start()
		{
			m_aimLine.SetColorMask( BubbleColorMask.blue );
		}

		private void Update()
		{
			if( !allowBubblesToBeThrown )
				return;

			Vector3 touchLocation = Vector3.zero;
			bool buttonUp = false;
			bool buttonPressed = false;
			// Without a main camera the location stays at the world origin and neither press nor
			// release is reported.
			if( Camera.main )
			{
				if( Input.mousePresent )
				{
					touchLocation = Camera.main.ScreenToWorldPoint( Input.mousePosition );
					buttonPressed = Input.GetMouseButton( 0 );
					buttonUp = Input.GetMouseButtonUp( 0 );
				}
				else if( Input.touchCount > 0 )
				{
					var touch = Input.GetTouch( 0 );
					touchLocation = Camera.main.ScreenToWorldPoint( touch.position );
					// Only the first touch is read; a lifted or cancelled touch counts as a
					// release, not a hold.
					buttonPressed = Input.touchCount > 0 && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
					buttonUp = Input.touchCount > 0 && ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled );
				}
				else
				{
					buttonPressed = false;
					buttonUp = false;
				}
			}

			// A refused location also wipes the aim line, so the line never lingers over an area
			// where no throw is allowed.
			if( !IsLocationLegal( touchLocation) )
			{
				buttonPressed = false;
				buttonUp = false;
				m_aimLine.Clear();
				return;
			}
			
			if( buttonPressed )
			{
				bool success = GetTrajectory(m_spawnPoint.position, touchLocation - m_spawnPoint.position, out points);
				if( success)
				{
					// The shot path is copied before the display points are nudged and trimmed, so
					// the bubble follows the true waypoints, not the drawn ones.
					trajectory = points.ToArray();
					
					//This is just a trick to prevent the aim-line from overlapping the bubble it comes from.
					Vector2 direction = (points[1] - points[0]).normalized;
					points[0] += direction * aimLineOffset;
					// Stretches the line end half a unit past the final waypoint along the last
					// segment.
					points[points.Count - 1] += ( points[points.Count - 1] - points[points.Count - 2] ).normalized * 0.5f;
					if( points.Count >= 3 ) 
					{
						if (points.Count > 3)
						{
							//This removes points past the third waypoint.
							//We only ever want a max of three points.
							points.RemoveRange(3, points.Count - 3);
						}

						//This can be tweaked, but it breaks apart the line in two segments so that
						//the aim-line can have two materials blended together at the switch. The solid material
						//is meant to show where the attack bubble will move, and the transparent material is meant to
						//aid the player in visualizing the path of objects that bounce off a wall.
						float distance = 1.3f;
						// Only a second segment longer than one unit is cut back, and then to 1.3
						// units, so short segments can be slightly shorter than the cut length.
						if ((points[2] - points[1]).magnitude > 1f)
						{
							points[2] = points[1] + (points[2] - points[1]).normalized * distance;
						}
					}
					m_aimLine.SetWorldSpacePoints( points.ToArray() );
				}
				else
				{
				// An invalid aim clears the stored path, so releasing afterwards fires nothing.
				trajectory = new Vector2[0];
				m_aimLine.Clear();
				}
			}//~ if mouse button held



			if( buttonUp )
			{
				// A path needs at least a start and one waypoint to be fired.
				if( trajectory.Length > 1 )
				{
					IBubble bubble = PoolManager.GetInstance( m_pacAttackBubble ).GetComponent<IBubble>();
					// The handler returns the bubble to the pool once it finishes popping and
					// unsubscribes itself.
					bubble.PopEndEvent += HandleBubblePopEnd;
					StartCoroutine( ShootBubbleCoroutine( bubble, trajectory, 30f ) );
					trajectory = new Vector2[0];
				}
				m_aimLine.Clear();
			}
		}//~func

		//Allows derived launchers to decide from the touch location whether a throw is allowed,
		//rather than depend exclusively on the angle limits.
		protected virtual bool IsLocationLegal(Vector3 touchLocation)
		{
			return true;
		}

		/// <summary>
		/// Builds the path from initialPoint as a list of waypoints: the start plus one point per
		/// cast, ending on a target hit or after maxChecks casts.
		/// </summary>
		protected virtual bool GetTrajectory( Vector2 initialPoint, Vector2 direction, out List<Vector2> points )
		{
			points = new List<Vector2>();
			//Toggle for a line that can reach the spawner. This gives a visual feedback to the player indicating
			//if the bubble will be shot from the correct point on the UI, or if it will be off screen and should be avoided.
			float stopRedrawingThreshold = 125f;
			// Angle measured from straight down, so 180 is straight up; anything under 125 degrees
			// is rejected.
			float aimAngle = Vector2.Angle(Vector2.down, direction);
			
			//Limit the firing angle so that the player cannot direct bubbles downwards, messing with the game's UI.
			if ( aimAngle < stopRedrawingThreshold )
			{
				return false;
			}
			
			Vector2 currentPoint = initialPoint;
			// Stays at Vector2.right until a side wall is hit, so a reflection before any wall hit
			// mirrors about the horizontal axis.
			Vector2 currentDirection = Vector2.right;
			points.Add( currentPoint );

			// Normalize direction
			direction = direction.normalized;

			// Circle cast parameters
			float bubbleRadius = 0.5f;
			
			//This should be the radius of the bullseye. Adjust it to make the shot as
			//"generous" as needed.
			float bullseyeRadius = 0.2f;
			int maxChecks = 4;
			int bounceCount = 0;

			// Layers
			int playerBubbleLayer = 8;
			int sideWallLayer = 11;
			int targetLayer = 12;

			// Bits 8, 11 and 12 select the player bubble, side wall and target layers named above.
			int layerMask = ( 1 << sideWallLayer ) | ( 1 << targetLayer ) | ( 1 << playerBubbleLayer );

			bool lastHit = false;
			while( !lastHit )
			{
				Vector2 hitPosition = Vector2.zero;
				
				//Cast Circle
				int hitCount = Physics2D.CircleCastNonAlloc( currentPoint + direction * 0.1f, bubbleRadius, direction, hits, Mathf.Infinity, layerMask);
				// hits holds only two results and only the first is read.
				if (hitCount > 0)
				{
					hitPosition = hits[0].centroid;
					if( hits[0].collider.gameObject.layer == sideWallLayer)
					{
						currentDirection = hits[0].normal;
					}
					else
					{
						//The next logic makes the hit position slightly less prone to betraying the player by fudging
						//a shot in a situation that would be very unnatural.
						
						//Fires another cast on the same mask as the player's shot, but it is very small in order to avoid getting into the
						//side walls.
						hitCount = Physics2D.CircleCastNonAlloc(currentPoint, bullseyeRadius, direction, hits, Mathf.Infinity, layerMask);
						if (hitCount > 0)
						{
							if (hits[0].collider.gameObject.layer == sideWallLayer)
							{
								//The side wall is blocking the bubble. Cast against the side walls only
								//and let the next circle cast bounce off that hit position.
								hitCount = Physics2D.CircleCastNonAlloc(currentPoint + direction * 0.1f, bubbleRadius, direction, hits, Mathf.Infinity, 1 << sideWallLayer);
								if (hitCount > 0 && hits[0].collider)
								{
									hitPosition = hits[0].centroid;
								}
							}
							else
							{
								//Reset the hit position to a much stricter threshold. Center to the center.
								hitPosition = hits[0].centroid + bullseyeRadius * direction - direction * bubbleRadius;
								lastHit = true;
							}
						}
					}
				}
				else
				{
					//The shot never connects;
					//We'll trigger here if you land anywhere outside of the aiming boundaries.
					return false;
				}

				// Add point
				points.Add( hitPosition );

				// Set current point to last added
				// This way we don't lose track of intersections with side walls
				currentPoint = points[points.Count - 1];

				//Reflect
				direction = Vector2.Reflect( direction, currentDirection );

				// Caps the loop at four casts; a path ended this way returns true even without a
				// target hit.
				if( ++bounceCount == maxChecks )
				{
					return true;
				}
			}//~while

			// Only reached after a target hit, which already adds a second point, so this guard
			// never fires with the current loop.
			if( points.Count < 2 )
			{
				points.Clear();
				return false;
			}

			return true;
		}//~func

		/// <summary>
		/// Moves the bubble at a fixed speed through each waypoint, stopping early if it pops; the
		/// frame step is capped at 0.066 s so a long frame cannot fling it past geometry.
		/// </summary>
		IEnumerator ShootBubbleCoroutine( IBubble bubble, Vector2[] waypoints, float speed )
		{
			if( BubbleShotEvent != null )
				BubbleShotEvent( bubble );

			Transform bubbleTransform = bubble.gameObject.transform;
			bubble.gameObject.transform.position = m_spawnPoint.position;
			// Switches the shot to layer 9 once it leaves the launcher.
			bubble.gameObject.layer = 9;
			for( int i = 1; i < waypoints.Length; ++i )
			{
				Vector2 currentWaypoint = waypoints[i];
				Vector2 direction = ( currentWaypoint - (Vector2)bubbleTransform.position ).normalized;
				bool reachedWaypoint = false;
				while( !reachedWaypoint && !bubble.isPopped )
				{
					float distance = ( (Vector2)bubbleTransform.position - currentWaypoint ).magnitude;
					Vector2 moveDelta = direction * speed * Math.Min( LAG_COMPENSATION, Time.deltaTime );
					// Clamping to the remaining distance lands the bubble exactly on the waypoint
					// before it turns toward the next one.
					if( moveDelta.magnitude > distance )
					{
						moveDelta = Vector2.ClampMagnitude( moveDelta, distance );
						reachedWaypoint = true;
					}
					bubbleTransform.position += (Vector3)moveDelta;
					yield return null;
				}
			}

			// Raised after the last waypoint or after popping on the way.
			if( BubbleWaypointEndEvent != null )
				BubbleWaypointEndEvent( bubble );
		}//~func

		void HandleBubblePopEnd( IBubble bubble )
		{
			bubble.PopEndEvent -= HandleBubblePopEnd;
			PoolManager.PoolObject( bubble.gameObject );
		}//~func
	}//~cls
}//~ns
