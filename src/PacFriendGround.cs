/*
 * Moves a freed pet from its bubble to a ground drop point. InitFreeBaby sets the pet up, shrinks
 * this object, flies it along a curve to the target transform, plays the bursts and removes the
 * float animation. It then reparents under the target and picks an idle or happy animation and a
 * light or dark texture from the target's name. MakeHappy may be called before landing; it plays
 * the win animation at once and again on arrival. MakeCry and SecondChancePetReset only forward to
 * the pet animation.
 */
using QuameVio.PacPop;
using System.Collections;
using UnityEngine;

public class PacFriendGround : MonoBehaviour
{
    [SerializeField] private AnimationCurve m_lerpCurve;
    [SerializeField] private ParticleSystem m_bubbleBurst;
    [SerializeField] private ParticleSystem m_popBurst;
    [SerializeField] private PacPetFreeAnimation m_petOnGround;
    [SerializeField] private PacFoodBubbleAnimation m_petFloatToGround;

    /// <summary>
    /// Set by MakeHappy and read only at landing, so a win reported mid-flight still ends in the
    /// happy animation. Nothing in this class sets it back to false.
    /// </summary>
    private bool m_forceToHappy = false;

    public void InitFreeBaby(Transform gotoLocation, System.Action doneCallback)
    {
        StartCoroutine(DoPopSequence(gotoLocation, doneCallback));
    }

    public void MakeCry()
    {
        m_petOnGround.PlayCryAnimationForLose();
    }

    public void MakeHappy()
    {
        m_forceToHappy = true;
        m_petOnGround.PlayHappyAnimationForWin(false);
    }

    public void SecondChancePetReset()
    {
        m_petOnGround.PlaySadToIdleAnimation();
    }

    IEnumerator DoPopSequence(Transform flyToLocation, System.Action doneCallback)
    {
        m_petOnGround.Setup();
        yield return new WaitForSeconds(0.5f);


        float elapsedTime = 0.0f;
        // Runs for about half a second of frames, rewriting the uniform scale from the elapsed
        // time before the flight begins.
        while (elapsedTime <= 0.5f)
        {
            elapsedTime += Time.deltaTime;
            transform.localScale = Vector3.one * Interpolate.Linear(1.0f, -.4f, elapsedTime, .5f);
            yield return null;
        }

        // Duration is distance / 0.05, clamped to 1.5–2.5 s, so any trip longer than 0.125 units
        // takes the full 2.5 s. For example, a 3-unit trip gives 60, which is capped to 2.5.
        float flySpeed = .05f;
        float distance = Vector3.Distance(transform.position, flyToLocation.position);

        yield return StartCoroutine(LerpAValueOverTime(transform.position, flyToLocation.position, Mathf.Clamp(distance / flySpeed, 1.5f, 2.5f), false));

        m_bubbleBurst.Play();
        m_popBurst.Play();
        m_petFloatToGround.DestroyAnimGameObject();
        yield return new WaitForSeconds(0.5f);

        // Reparenting makes the pet follow the drop location. SendMessage calls any Apply method
        // on that object's components and stays silent when there is none.
        transform.SetParent(flyToLocation);
        flyToLocation.SendMessage("Apply", SendMessageOptions.DontRequireReceiver);

        if (m_forceToHappy)
        {
            m_petOnGround.PlayHappyAnimationForWin(true);
        }
        else
        {
            m_petOnGround.PlayIdleAnimation();
        }

        // The texture is chosen by the exact GameObject name of the drop location. A renamed
        // location falls into the error branch and keeps whatever texture it already had.
        if (flyToLocation.name == "DropLocation1" || flyToLocation.name == "DropLocation2")
        {
            m_petOnGround.SetDarkTexture();
        }
        else if (flyToLocation.name == "DropLocation3" || flyToLocation.name == "DropLocation4")
        {
            m_petOnGround.SetLightTexture();
        }
        else if (flyToLocation.name == "DropLocation5" || flyToLocation.name == "DropLocation6" || flyToLocation.name == "DropLocation7")
        {
            // This is okay Backgrounds are mixed dark/light here
        }
        else
        {
            Debug.LogError("DoPopSequence() - (" + flyToLocation.name + ") is not found.  name was changed.  Click here to fix.");
        }

        // The callback runs only after landing, animation and texture are all settled.
        if (doneCallback != null)
        {
            doneCallback();
        }
    }

    IEnumerator LerpAValueOverTime(Vector3 startVec3, Vector3 endVec3, float duration, bool isScale)
    {
        var timer = 0.0f;
        do
        {
            yield return new WaitForEndOfFrame();

            timer += Time.deltaTime;

            // timer / duration is not clamped, so the last frame can evaluate the curve past 1; the
            // curve decides where that frame lands.
            var currentValue = Vector3.Lerp( startVec3, endVec3, m_lerpCurve.Evaluate(timer / duration) );

            if (isScale)
            {
                transform.localScale = currentValue;

            }
            else
            {
                transform.position = currentValue;
            }
        } while (timer < duration);
    }
}
