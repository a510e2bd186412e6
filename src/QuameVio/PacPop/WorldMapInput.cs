/*
 * Turns single-pointer input into vertical map scrolling and flick momentum on a MapCamera. Each
 * frame, Update reads the first touch from PacMapInputHelper. It sends Moved phases to OnDrag and
 * Began/Ended phases to OnPress, and it does nothing while the camera reports it cannot move.
 * OnDrag turns the screen delta into a world-space move, which Update applies to the camera at the
 * end of the same frame, and it records one drag sample per call. On release, OnPress sums the
 * most recent same-direction samples into a flick speed and passes it to MoveWithMomentum. All
 * touch bookkeeping shares one dictionary key, -1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QuameVio.PacPop
{
	public class WorldMapInput : MonoBehaviour
	{
		#region Nested Types
		/// <summary>
		/// One drag sample: seconds since the previous sample, screen-pixel Y change since it, and
		/// the frame it was recorded on.
		/// </summary>
		public class DragPointInfo
		{
			public DragPointInfo(float dragTime, float dragYDelta, int dragFrameCount)
			{
				this.DragTime = dragTime;
				this.DragYDelta = dragYDelta;
				this.DragFrameCount = dragFrameCount;
			}
			
			public float DragTime
			{
				get;
				private set;
			}
			public float DragYDelta
			{
				get;
				private set;
			}
			public int DragFrameCount
			{
				get;
				private set;
			}
			
			public override string ToString()
			{
				return string.Format("[DragPointInfo: DragTime={0}, DragYDelta={1}, DragFrameCount={2}]", this.DragTime, this.DragYDelta, this.DragFrameCount);
			}
		}
		#endregion
		#region Instance Constants
		/// <summary>
		/// Minimum absolute flick speed, in screen heights per second after the ratio divide, that
		/// starts momentum.
		/// </summary>
		const float DRAG_MIN_DISTANCE = 0.1f;
		/// <summary>
		/// A release counts as a flick only if the last drag sample is at most this many frames
		/// old.
		/// </summary>
		const int DRAG_BUFFER_FRAMES = 2;
		const float FLICK_FULL_SCREEN_MOVEMENT = 1.0f;
		const float FLICK_OFFSET_RATIO = 1.25f;
		/// <summary>
		/// Fraction of Screen.height that an older sample must exceed to be summed; for example, a
		/// 1080 px screen gives 8.64 px.
		/// </summary>
		const float DRAG_MIN_MOVE_PERCENT = 0.008f;
		const float SCROLLING_SPEED = 1.2f;
		#endregion
		#region Instance Fields
		[SerializeField]
		private MapCamera m_mapCameraScript;
		Camera m_mapCamera;
		List<UnityEngine.Touch> touchesList = new List<UnityEngine.Touch>();
		/// <summary>
		/// Reset to these sentinels on each press so that the first drag move overwrites both.
		/// </summary>
		float m_minMove = 100.0f;
		float m_maxMove = -100.0f;
		Vector2 m_lastPosition = new Vector2(0f,0f);
		/// <summary>
		/// Keyed by finger index, but every caller uses -1, so it holds at most one entry.
		/// </summary>
		Dictionary<int, TouchInfo> m_touches = new Dictionary<int, TouchInfo>();
		List<DragPointInfo> m_dragList = new List<DragPointInfo>();
		float m_dragStartTime;
		float m_dragLastY;
		/// <summary>
		/// Pending camera move set by OnDrag, applied and zeroed at the end of Update.
		/// </summary>
		Vector2 m_cameraMoveValue = new Vector2(0.0f, 0.0f);
		#endregion
		#region Instance Methods
		/// <summary>
		/// Handles press (true) and release (false). It reads touchesList[0], so it relies on
		/// Update having filled the list with at least one touch.
		/// </summary>
		private void OnPress(bool isDown)
		{
			// the map is being modified. Clear any outstanding movement
			m_mapCameraScript.StopMomentum();

			int fingerIndex = -1;
			Vector2 touchPosition = this.touchesList[0].position;
			TouchInfo touchInfo;

			if (isDown) {
				// A press reuses the existing -1 entry by updating its position, or else adds one.
				if (m_touches.TryGetValue (fingerIndex, out touchInfo)) {
					m_touches [fingerIndex].currentPosition = touchPosition;
				} else {
					touchInfo = new TouchInfo (touchPosition);
					m_touches.Add (fingerIndex, touchInfo);
				}
				
				// Used for flicking to keep track of how long we've been dragging
				m_dragStartTime = Time.time;
				m_dragLastY = touchPosition.y;
				// Each press starts an empty sample history and resets the min/max sentinels.
				m_dragList.Clear ();
				m_minMove = 100f;
				m_maxMove = -100f;
            }
            else 
            {
				if (m_touches.TryGetValue (fingerIndex, out touchInfo)) {
                    m_touches.Remove (fingerIndex);
                }
                else {
					touchInfo = new TouchInfo (touchPosition);
                }

				if (touchInfo.isDrag) {
					// Flick only if the last sample is recent; for example, a last drag on frame
					// 500 qualifies at release on frame 502 but not on frame 503.
					if (m_dragList.Count > 0 && Time.frameCount - m_dragList [m_dragList.Count - 1].DragFrameCount <= DRAG_BUFFER_FRAMES) {
                        // To implement flicking zoom, we need to know how much total movement was
                        // made in a short amount of time. We keep track of drag events that occur
                        // each frame and determine how far was dragged and over what amount of
                        // time. The last couple frames are summed from the current drag based on
                        // time of last drag.
						float totalYDrag = 0.0f;
						float totalTime = 0.0f;

						// Direction comes from the newest nonzero sample met while walking
						// backwards.
						int dragSign = 0;
						float min_move = Screen.height * DRAG_MIN_MOVE_PERCENT ;

						for( int i = m_dragList.Count - 1; i >= 0; i-- ) {
							if( dragSign == 0 && m_dragList[i].DragYDelta != 0.0f  ) {
								if( m_dragList[i].DragYDelta > 0.0f ) {
									dragSign = 1;
								}
								else {
									dragSign = -1;
								}
							}
                            
                            // The first drag must be greater than DRAG_MIN_MOVE_PERCENT of the screen
							if( i != m_dragList.Count - 1 && Mathf.Abs( m_dragList[i].DragYDelta ) <= min_move ) {
								i = -1;
							}
							else if (dragSign > 0 && m_dragList[i].DragYDelta > 0.0f) {
								totalYDrag += m_dragList [i].DragYDelta;
								totalTime += m_dragList [i].DragTime;
							}
							else if (dragSign < 0 && m_dragList [i].DragYDelta < 0.0f) {
								totalYDrag += m_dragList [i].DragYDelta;
								totalTime += m_dragList [i].DragTime;
							}
							else if (dragSign != 0){
								i = -1;
							}
                        }
                        
						// Pixels per second, normalised to screen heights and divided by 1.25; for
						// example, 300 px over 0.1 s on a 1080 px screen gives 3000/1080/1.25 ≈
						// 2.22, well above DRAG_MIN_DISTANCE.
						float flickSpeed = totalYDrag / totalTime / Screen.height / FLICK_OFFSET_RATIO;
						if( Mathf.Abs( flickSpeed ) >= DRAG_MIN_DISTANCE ) {
							m_mapCameraScript.MoveWithMomentum( flickSpeed * FLICK_FULL_SCREEN_MOVEMENT );
						}
					}
					// Cleared whether or not a flick fired, so the next drag starts with no
					// history.
					m_dragList.Clear(); //reset
					m_dragStartTime = 0;
                }
            }
        }
        
        /// <summary>
        /// Projects two screen points through the map camera to turn delta.y pixels into a world
        /// distance, scales that by SCROLLING_SPEED, marks the -1 entry as a drag, and appends a
        /// flick sample.
        /// </summary>
        private void OnDrag(Vector2 delta) 
		{	
			// We only move the map on the vertical axis
			delta.x = 0;

			Vector3 previousMapCameraPoint = m_mapCameraScript.GetCamera.ScreenToWorldPoint(new Vector3(0,delta.y,0));
			Vector3 currentMapCameraPoint = m_mapCameraScript.GetCamera.ScreenToWorldPoint(new Vector3(0,0,0));
			// The difference of the two projections is the world-space length of delta.y at the
			// camera's current settings.
			Vector3 delta3D = previousMapCameraPoint - currentMapCameraPoint;
			float speedAdjustedMove = delta3D.y * SCROLLING_SPEED;
			// keep track of the minimum/maximum drag movement for this drag.
			float currentMove = speedAdjustedMove;

			m_mapCameraScript.StopMomentum();

			int fingerIndex = -1;
			Vector2 touchPosition = this.touchesList[0].position;
			TouchInfo touchInfo;

            if (m_touches.TryGetValue(fingerIndex, out touchInfo)) 
            {
				touchInfo.currentPosition = touchPosition;
				touchInfo.isDrag = true;
            }
            else 
            {
				touchInfo = new TouchInfo (touchPosition);
				touchInfo.isDrag = true;
				m_touches.Add (fingerIndex, touchInfo);
            }
			
            // flicking related
			m_dragList.Add (new DragPointInfo (Time.time - m_dragStartTime, touchPosition.y - m_dragLastY, Time.frameCount));
			// Moves the baselines to this sample so the next one measures only its own interval;
			// the first sample after a press measures from the press.
			m_dragStartTime = Time.time;
			m_dragLastY = touchPosition.y;

            // map related
            {
                delta.x = 0;

                // update the max and min move for this drag
                if (delta.y != 0)
                {
                    if (currentMove < m_minMove)
                        m_minMove = currentMove;
                    if (currentMove > m_maxMove)
                        m_maxMove = currentMove;

					// Stored negated for Update to pass to Move; only the last OnDrag call in a
					// frame takes effect.
					m_cameraMoveValue = new Vector2(0,-currentMove);
                }
            }

        }
       
#region MonoBehaviour's methods

        private void Update() 
		{		

			// Only move the map when drag speed zoom is complete
			if (!m_mapCameraScript.CanMove) {
				return;
			}

			// Input is polled when touches exist or a mouse is present, and PacMapInputHelper
			// builds the touch list either way.
			if (UnityEngine.Input.touchCount > 0 || UnityEngine.Input.mousePresent) {
				this.touchesList = PacMapInputHelper.GetTouches ();

				if (touchesList.Count > 0) {
					UnityEngine.Touch touch = touchesList [0];
					if (touch.phase == TouchPhase.Moved) {
						// The delta is measured from the position stored at Began or at the last
						// Moved.
						this.OnDrag (touch.position - m_lastPosition);
						this.m_lastPosition = touch.position;
					}
					
					if (touch.phase == TouchPhase.Began) {
						this.OnPress (true);
						this.m_lastPosition = touch.position;
					}
					
					if (touch.phase == TouchPhase.Ended) {
						this.OnPress (false);
					}
				}
			}

			// Applies at most one pending move per frame, then clears it so it is not applied
			// again.
			if( m_cameraMoveValue.y != 0 ) {
				m_mapCameraScript.Move( m_cameraMoveValue );
				m_cameraMoveValue = new Vector2(0.0f, 0.0f);
			}

		}
        
        /// <summary>
        /// Scales deltaPosition by frame time over touch time; for example, 0.016/0.032 halves it.
        /// A zero touch.deltaTime gives NaN or infinity, which falls back to 1, leaving the delta
        /// unscaled.
        /// </summary>
        public Vector2 FixTouchDelta(UnityEngine.Touch touch) {
			float factorChange = Time.deltaTime / touch.deltaTime;

			if( float.IsNaN(factorChange) || float.IsInfinity( factorChange ) ) {
				factorChange = 1.0f;
			}

			return touch.deltaPosition * factorChange;
        }
#endregion
		#endregion
	}
}
