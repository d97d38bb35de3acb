/*
 * Dashes on LeftCtrl while the player moves horizontally with near-zero vertical speed and the
 * cooldown has passed. Update reads the input and sets isDashing. FixedUpdate then adds one force
 * in the current x direction, starts the dash timer and sets the animator flag, which Update
 * clears after dashDuration.
 */
using UnityEngine;

public class PlayerDash : MonoBehaviour
{
    private bool isDashing;
    public float dashSpeed = 1000f;
    public Rigidbody2D playerRb;
    public float dashDuration = 0.3f;
    public float abilityCooldown = 1.5f;
    public Animator animator;
    private float currTime;
    private float cooldownTime;
    public AudioSource dashSound;
    // Start is called before the first frame update
    void Start()
    {
        isDashing = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (animator.GetBool("isDashing") && currTime + dashDuration < Time.time)
        {
            animator.SetBool("isDashing", false);
        }
        
        // cooldownTime starts at 0, so the first dash is possible once Time.time exceeds
        // abilityCooldown, which is 1.5 seconds by default.
        if (Mathf.Abs(playerRb.velocity.x) > 0.01 && Mathf.Abs(playerRb.velocity.y) < 0.01 && Time.time > cooldownTime + abilityCooldown) {
            if (Input.GetButtonDown("LeftCtrl")) {
                cooldownTime = Time.time;
                isDashing = true;
                dashSound.PlayOneShot(dashSound.clip, 0.2f);
            }
        }
    }
    private void FixedUpdate() {
        if (isDashing) {
            Debug.Log("Dash");
            playerRb.AddForce(new Vector3(Mathf.Sign(playerRb.velocity.x) * dashSpeed, 0, 0));

            currTime = Time.time;
            animator.SetBool("isDashing", true);
            isDashing = false;
        }
    }
}
