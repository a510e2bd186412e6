/*
 * Tutorial popup that shows text at a settable local position. It creates a bone animation from a
 * prefab when the intro starts and destroys it when the outro ends, so the animation exists only
 * while the popup is shown.
 */
using SmoothMoves;
using QuameVio.BubbleShooter;
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextPopup : AnimatorPopup
{
	[SerializeField]
	private Text m_tutorialTextLabel;
	[SerializeField]
	private Transform m_boneAnimTransform;
	[SerializeField]
	private BoneAnimation m_boneAnimPrefab;
	[SerializeField]
	private GameObject m_rootObject;

	private BoneAnimation m_boneAnimInstance;

	public void SetText(string text)
	{
		m_tutorialTextLabel.text = text;
	}

	public void UpdatePosition(Vector3 pos)
	{
		m_rootObject.transform.localPosition = pos;
	}

	protected override void OnIntroStart()
	{
		CreateBoneAnimation();
		base.OnIntroStart();
	}

	protected override void OnOutroEnd()
	{
		DestroyBoneAnimation();
		base.OnOutroEnd();
	}

	private void DestroyBoneAnimation()
	{
		if(m_boneAnimInstance != null)
		{
			Destroy(m_boneAnimInstance.gameObject);
			m_boneAnimInstance = null;
		}
	}

	private void CreateBoneAnimation()
	{
		// Clearing any earlier instance first stops a repeated intro from leaving a second
		// animation behind.
		DestroyBoneAnimation();

		if(m_boneAnimInstance == null)
		{
			m_boneAnimInstance = Instantiate(m_boneAnimPrefab);
			m_boneAnimInstance.transform.ParentToAndReset(m_boneAnimTransform);
			// The copy takes its anchor's layer, so layer-based camera culling treats it like the
			// anchor.
			m_boneAnimInstance.gameObject.layer = m_boneAnimTransform.gameObject.layer;
		}
	}
}
