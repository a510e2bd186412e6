/*
 * Exposes switches for the board's scene pieces. Each property reads or sets the active state of
 * its serialized objects. The ceiling art is the exception: it toggles only its mesh renderer, so
 * its object stays active.
 */
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	public class PacBoard : Board
	{
		public bool GhostHouseVisible
		{
			get{ return m_ghostHouse.activeSelf; }
			// The first ghost house is paired with the kill line: setting it switches both, but
			// reading it checks only the house.
			set{ m_ghostHouse.SetActive( value ); m_ghostKillLine.SetActive( value ); }
		}

		public bool GhostHouseVisible2
		{
			get{ return m_ghostHouse2.activeSelf; }
			set{ m_ghostHouse2.SetActive( value ); }
		}

		public bool GhostHouseVisible3
		{
			get{ return m_ghostHouse3.activeSelf; }
			set{ m_ghostHouse3.SetActive( value ); }
		}

		public UnityEngine.Animator GhostKillLineAnimator
		{
			get{ return m_ghostKillLineAnimator; }
		}

		public bool WallsEnabled
		{
			get{ return m_walls.activeSelf; }
			set{ m_walls.SetActive( value ); }
		}

		public bool CeilingLineArtVisible
		{
			get{ return ActiveRenderer.enabled; }
			set{ ActiveRenderer.enabled = value; }
		}
		private MeshRenderer ActiveRenderer
		{
			get
			{
				// The renderer is looked up once on first use and then cached, and
				// GetComponentInChildren also searches the ceiling art object itself.
				if(m_activeRenderer == null)
                {
					m_activeRenderer = m_ceilingLineArt.GetComponentInChildren<MeshRenderer>();
                }
				return m_activeRenderer;
			}
		}
		[SerializeField] GameObject m_ghostHouse;
		[SerializeField] GameObject m_ghostHouse2;
		[SerializeField] GameObject m_ghostHouse3;
		[SerializeField] GameObject m_ghostKillLine;
		[SerializeField] UnityEngine.Animator m_ghostKillLineAnimator;
		[SerializeField] GameObject m_walls;
		[SerializeField] GameObject m_ceilingLineArt;


		MeshRenderer m_activeRenderer;

	}//~cls
}//~ns
