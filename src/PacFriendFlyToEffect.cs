/*
 * Runs a pooled pop-and-fly effect. Init starts a coroutine that waits, sets the "Pop" animator
 * flag, moves the transform to the given world position, sets "Out", calls the caller's callback
 * and then hands the object back to PoolManager. Each step waits for the one before it, and the
 * object is pooled only after the callback has run.
 */
using QuameVio.BubbleShooter;
using System;
using System.Collections;
using QuameVio;
using UnityEngine;

public class PacFriendFlyToEffect : MonoBehaviour, IPoolable
{
    [SerializeField]
    Animator m_animator;

    [SerializeField]
    GameObject m_bubbleArt;

    [SerializeField]
    ParticleSystem m_popEffect;

    // Init(). Pop bubble, move the bubble, notify caller FriendBubble flew done.
    public void Init( Vector3 flyToLocation, Action doneCallback)
    {
        StartCoroutine(DoPopSequence(flyToLocation, doneCallback));
    }

    IEnumerator DoPopSequence(Vector3 flyToLocation, Action doneCallback)
    {
        yield return new WaitForSeconds(0.5f);
        m_animator.SetBool( "Pop", true );
        yield return new WaitForSeconds(0.5f);

        // Flight time is distance / 200, clamped to 0.1–0.8 seconds. For example, 100 units takes
        // 0.5 s, 10 units is raised to 0.1 s, and 400 units is capped at 0.8 s.
        float flySpeed = 200.0f;
        float distance = Vector3.Distance(transform.position, flyToLocation);

        yield return StartCoroutine( LerpAValueOverTime(transform.position, flyToLocation, Mathf.Clamp( distance/ flySpeed , 0.1f, 0.8f) , false ) );

        m_animator.SetBool("Out", true);
        yield return new WaitForSeconds(0.5f);

        if (doneCallback != null)
        {
            doneCallback();
        }

        // The callback runs before pooling, so it still sees the object active at its destination.
        PoolManager.PoolObject(gameObject);
    }

    /// <summary>
    /// Waits one frame before each step, so the first move happens a frame after the call. Clamping
    /// timer / duration to 1 makes the last frame land exactly on the end value, and the do-while
    /// makes at least one step even for a very short duration.
    /// </summary>
    IEnumerator LerpAValueOverTime( Vector3 startVec3, Vector3 endVec3, float duration, bool isScale )
    {
        var timer = 0.0f;
        do
        {
            yield return new WaitForEndOfFrame();

            timer += Time.deltaTime;

            var currentValue = Vector3.Lerp( startVec3, endVec3, Mathf.Clamp01( timer / duration ) );

            if( isScale )
            {
                transform.localScale = currentValue;

            }
            else
            {
                transform.position = currentValue;
            }
        } while( timer < duration);
    }

    #region IPoolable implementation

    public GameObject prefab { get; set; }

    GameObject IPoolable.gameObject
    {
        get { return this.gameObject; }
    }

    public virtual void OnSpawn()
    {
    }

    public virtual void OnDespawn()
    {
    }

    #endregion
}
