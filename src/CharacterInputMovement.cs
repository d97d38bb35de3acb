/*
 * Turns player input into movement requests. Update reads horizontal speed, a jump request and a
 * crouch flag each frame, and FixedUpdate passes them to CharacterMovement.Move unless PlayerStats
 * reports a stun. OnLanding and OnCrouching keep the animator's isJumping and isCrouching flags in
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInputMovement : MonoBehaviour {
    public float runSpeed = 40f;
    public CharacterMovement controller;
    public Animator animator;
    public Rigidbody2D rb;
    
    float horizontalMove = 0f;
    bool jump = false;
    public bool crouch = false;
    public AudioSource runSound;

    void Update()
    {
        // With keys held, GetAxisRaw gives -1, 0 or 1, so with runSpeed 40 the value is -40, 0 or
        // 40.
        horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed;

        animator.SetFloat("Speed", Mathf.Abs(horizontalMove));

        if (Input.GetButtonDown("Jump"))
        {
            jump = true;
        }
        if (Mathf.Abs(rb.velocity.y) > 0.01)
        {
            animator.SetBool("isJumping", true);
        }
        if (Input.GetButtonDown("Crouch") && !animator.GetBool("isJumping") && !animator.GetBool("isDashing"))
        {
            crouch = true;
        }
        else if (Input.GetButtonUp("Crouch"))
        {
            crouch = false;
        }
    }

    public void OnLanding()
    {
        animator.SetBool("isJumping", false);
    }

    public void OnCrouching(bool isCrouching)
    {
        animator.SetBool("isCrouching", isCrouching);
    }

    void FixedUpdate ()
    {
        // Move our character
        // make sure we can't move while stunned
        if (!gameObject.GetComponent<PlayerStats>().isStunned)
        {
            controller.Move(horizontalMove * Time.fixedDeltaTime, crouch, jump);
        }
        // The jump request is cleared on every physics step, even while stunned, so a press made
        // during a stun is dropped and not carried over.
        jump = false;

    }

    void PlayRunSound()
    {
        runSound.PlayOneShot(runSound.clip, 0.2f);
    }
}
