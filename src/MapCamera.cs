using UnityEngine;

/// <summary>
/// Scrolls the world map camera vertically, inside the map's bounds, by drags and by flick
/// momentum that fades over time.
/// </summary>
public class MapCamera : MonoBehaviour
{
	/// <summary>
	/// Below this speed (world units per second) the momentum stops.
	/// </summary>
	const float MIN_MOMENTUM_SPEED = 0.01f;

	[SerializeField]
	private Camera m_camera;

	/// <summary>
	/// World width of the map; the view is sized so this width fills the screen.
	/// </summary>
	[SerializeField]
	private float m_mapWidth = 6.4f;

	[SerializeField]
	private float m_minY = 0f;

	[SerializeField]
	private float m_maxY = 0f;

	/// <summary>
	/// How fast the flick momentum fades, per second.
	/// </summary>
	[SerializeField]
	private float m_momentumDamping = 4f;

	private float m_momentumSpeed;

	public bool CanMove { get; set; }

	/// <summary>
	/// The highest camera position: the last world's segment.
	/// </summary>
	public float maxY
	{
		get { return m_maxY; }
		set { m_maxY = value; }
	}

	public Camera GetCamera
	{
		get { return m_camera; }
	}

	/// <summary>
	/// Vertical speed in world units per second left by the last flick.
	/// </summary>
	public float momentumSpeed
	{
		get { return m_momentumSpeed; }
	}

	protected virtual void Awake()
	{
		CanMove = true;
		SetOrthoSize();
	}

	private void Update()
	{
		if (m_momentumSpeed == 0f)
		{
			return;
		}

		Move(new Vector2(0f, m_momentumSpeed * Time.deltaTime));
		m_momentumSpeed -= m_momentumSpeed * Mathf.Min(1f, m_momentumDamping * Time.deltaTime);

		if (Mathf.Abs(m_momentumSpeed) < MIN_MOMENTUM_SPEED)
		{
			m_momentumSpeed = 0f;
		}
	}

	/// <summary>
	/// Moves by a world-space delta, kept between the map's lowest and highest camera positions.
	/// </summary>
	public virtual void Move(Vector2 deltaPosition)
	{
		Vector3 position = transform.position;
		position.y = Mathf.Clamp(position.y + deltaPosition.y, m_minY, m_maxY);
		transform.position = position;
	}

	/// <summary>
	/// Speed is in screen heights per second in the direction the finger went; the camera goes the
	/// other way so the map keeps following the finger.
	/// </summary>
	public void MoveWithMomentum(float speed)
	{
		m_momentumSpeed = -speed * 2f * m_camera.orthographicSize;
	}

	public void StopMomentum()
	{
		m_momentumSpeed = 0f;
	}

	/// <summary>
	/// Fits the map's width to the screen: a 6.4 wide map on a 640x960 screen gives a half
	/// height of 4.8.
	/// </summary>
	public void SetOrthoSize()
	{
		m_camera.orthographicSize = m_mapWidth * 0.5f * Screen.height / Screen.width;
	}
}
