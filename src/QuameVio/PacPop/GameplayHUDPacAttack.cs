using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.PacPop
{
	/// <summary>
	/// HUD of the bonus round: the score and the pacman's run through the current wave.
	/// </summary>
	public class GameplayHUDPacAttack : MonoBehaviour
	{
		[SerializeField]
		private Text m_scoreText;
		[SerializeField]
		private Text m_waveText;

		public void Init(int score)
		{
			UpdateScore(score);
			m_waveText.text = "";
		}

		public void UpdatePacman(int waveCount, float progress)
		{
			m_waveText.text = "WAVE " + (waveCount + 1) + " " + Mathf.RoundToInt(progress * 100f) + "%";
		}

		public void UpdateScore(int score)
		{
			m_scoreText.text = score.ToString();
		}
	}
}
