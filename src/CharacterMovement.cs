using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Physics-side movement: ground detection in FixedUpdate, and Move applying crouch, smoothed
/// horizontal velocity, facing and jump.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    [SerializeField] private float m_JumpForce = 400f;
    [Range(0, 1)] [SerializeField] private float m_CrouchSpeed = 0.36f;
    [Range(0, .3f)] [SerializeField] private float m_MovementSmoothing = 0.05f;
    [SerializeField] private bool m_AirControl;
    [SerializeField] private LayerMask m_WhatIsGround;
    [SerializeField] private Transform m_GroundCheck;
    [SerializeField] private Transform m_CeilingCheck;
    [SerializeField] private Collider2D m_CrouchDisableCollider;

    const float k_GroundedRadius = 0.25f;
    public bool m_Grounded;
    const float k_CeilingRadius = 0.2f;
    private float groundedLength = 0.592f;
    private float groundedHeight = 0.01f;
    private Rigidbody2D m_Rigidbody2D;
    public bool m_FacingRight = true;
    private Vector3 m_Velocity = Vector3.zero;
    public AudioSource jumpSound;

    [Header("Events")]
    [Space]

    public UnityEvent OnLandEvent;

    [System.Serializable]
    public class BoolEvent : UnityEvent<bool> { }

    public BoolEvent OnCrouchEvent;
    private bool m_wasCrouching;

    private void Awake()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();

        if (OnLandEvent == null)
            OnLandEvent = new UnityEvent();

        if (OnCrouchEvent == null)
            OnCrouchEvent = new BoolEvent();
    }

    private void FixedUpdate()
    {
        // m_Grounded is recomputed from scratch every physics step. wasGrounded only feeds the
        // landing log.
        bool wasGrounded = m_Grounded;
        m_Grounded = false;

        // the player is grounded if the box at the ground check hits anything designated as ground
        Collider2D[] colliders = Physics2D.OverlapBoxAll(m_GroundCheck.position, new Vector2(groundedLength, groundedHeight), 0f, m_WhatIsGround);
        foreach (Collider2D collider in colliders)
        {
            // The character's own collider is skipped so it never counts as its own ground.
            if (collider.gameObject != gameObject)
            {
                m_Grounded = true;
                if (!wasGrounded)
                {
                    Debug.Log("Landed");
                }
                // Fires every physics step and once per ground collider while grounded, not just
                // on touchdown. Listeners must tolerate repeats.
                OnLandEvent.Invoke();
            }
        }
    }

    public void Move(float move, bool crouch, bool jump)
    {
        // if crouching, check to see if the character can stand up
        if (!crouch && Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround))
        {
            // Ground overlapping the ceiling check (radius 0.2) forces crouch, so the character
            // cannot stand up under a low ceiling.
            crouch = true;
        }

        // only control the player if grounded or airControl is turned on
        if (m_Grounded || m_AirControl)
        {
            if (crouch)
            {
                // m_wasCrouching makes OnCrouchEvent fire only when the crouch state changes.
                if (!m_wasCrouching)
                {
                    m_wasCrouching = true;
                    OnCrouchEvent.Invoke(true);
                }

                // reduce the speed by the crouchSpeed multiplier
                move *= m_CrouchSpeed;

                // disable one of the colliders when crouching
                if (m_CrouchDisableCollider != null)
                    m_CrouchDisableCollider.enabled = false;
            }
            else
            {
                // enable the collider when not crouching
                if (m_CrouchDisableCollider != null)
                    m_CrouchDisableCollider.enabled = true;

                if (m_wasCrouching)
                {
                    m_wasCrouching = false;
                    OnCrouchEvent.Invoke(false);
                }
            }

            // move the character by finding the target velocity and smoothing it out
            Vector3 targetVelocity = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
            // Target x is move * 10, e.g. 0.8 becomes 8 units/s, or 2.88 when crouching (× 0.36).
            // Vertical velocity is kept so gravity and jumps are not smoothed away.
            m_Rigidbody2D.velocity = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, m_MovementSmoothing);

            // flip the player when moving against the direction they face
            if (move > 0 && !m_FacingRight)
            {
                Flip();
            }
            else if (move < 0 && m_FacingRight)
            {
                Flip();
            }
        }
        // if the player should jump
        if (m_Grounded && jump)
        {
            jumpSound.PlayOneShot(jumpSound.clip, 0.2f);
            // Cleared at once so another Move before the next ground check cannot add the jump
            // force again.
            m_Grounded = false;
            // Default ForceMode2D.Force, so the resulting jump height depends on the body's mass.
            m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
        }
    }

    /// <summary>
    /// Mirrors by negating localScale.x. Fireball aims by the sign of that scale, so scale and
    /// m_FacingRight must flip together.
    /// </summary>
    public void Flip()
    {
        m_FacingRight = !m_FacingRight;

        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(m_GroundCheck.position, new Vector3(groundedLength, groundedHeight, 1f));
    }
}
