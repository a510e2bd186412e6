/*
 * Ping-pongs the colour of a sprite renderer and a UI image, whichever are assigned, between two
 * colours. Each leg takes m_duration seconds while Active is true, and Start sets both to the
 * start colour first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteColorAnimator : MonoBehaviour
{
    [SerializeField]
    Color m_startColor;

    [SerializeField]
    Color m_endColor;

    [SerializeField]
    SpriteRenderer m_activeSprite = null;

    [SerializeField]
    Image m_activeUIImage = null;

    [SerializeField]
    float m_duration;

    float m_timer;
    int m_direction = 1;

    bool m_active = true;
    public bool Active { get { return m_active; } set { m_active = value; } }

    void Start()
    {
        m_timer = 0;

        if (m_activeSprite != null)
        {
            m_activeSprite.color = m_startColor;
        }

        if( m_activeUIImage != null)
        {
            m_activeUIImage.color = m_startColor;
        }
    }

    void Update()
    {
        // Clearing Active freezes both the colour and the timer, so the fade resumes from the same
        // point.
        if (Active)
        {
            m_timer += Time.deltaTime;

            // With a zero duration, a positive timer divided by 0 is infinity, which clamps to 1,
            // so the direction flips every frame.
            float t = Mathf.Clamp01(m_timer / m_duration);
            Color col;
            if (m_direction > 0)
            {
                col = Color.Lerp(m_startColor, m_endColor, t);
            }
            else
            {
                col = Color.Lerp(m_endColor, m_startColor, t);
            }

            if (m_activeSprite != null)
            {
                m_activeSprite.color = col;
            }

            if( m_activeUIImage != null)
            {
                m_activeUIImage.color = col;
            }

            // At the end of a leg the timer restarts and the direction reverses, dropping any
            // overshoot. For example, with a 2 s duration the colour goes start to end over 2 s,
            // then end to start over the next 2 s.
            if (t >= 1)
            {
                m_timer = 0;
                m_direction *= -1;
            }
        }
    }
}
