using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Melee attack driven by the animator's "isAttacking" flag. DoBoxCast does the actual hit test.
/// </summary>
public class Attack : MonoBehaviour
{
    public Animator animator;
    public Rigidbody2D player;
    public float animationDuration = 0.3f;
    private float currTime;
    public float attackLength = 0.5f;
    public float attackHeight = 1f;
    public LayerMask enemyLayers;
    public Transform attackPoint;
    public int attackDamage = 1;
    public AudioSource attackSound;
    // Start is called before the first frame update
    void Start()
    {
        currTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // if we are attacking for longer than the animation duration, stop attacking
        if (animator.GetBool("isAttacking") && currTime + animationDuration < Time.time)
        {
            // The timeout runs before the freeze below. On the frame the attack expires, that
            // block then sees isAttacking false and does not disable input again.
            animator.SetBool("isAttacking", false);
            GetComponent<CharacterInputMovement>().enabled = true;
            GetComponent<CharacterInputMovement>().crouch = false;
        }

        // stop the player from sliding when attacking
        if (animator.GetBool("isAttacking") && GetComponent<CharacterMovement>().m_Grounded)
        {
            // While attacking on the ground, input stays off every frame. It comes back only
            // through the timeout above.
            player.velocity = new Vector3(0, 0, 0);
            GetComponent<CharacterInputMovement>().enabled = false;
        }
        // Mouse input
        // if we are pressing mouse 1 and we are not attacking/dashing/casting, then play the attack sound, attack
        //      and take note of current time
        if (Input.GetButtonDown("Fire1") && !animator.GetBool("isDashing") && !animator.GetBool("isAttacking") && !animator.GetBool("isCasting") && EventSystem.current.currentSelectedGameObject == null)
        {
            // Clicks land only while no UI element is selected, so pressing a button does not also
            // swing.
            Debug.Log("Attack");
            attackSound.pitch = Random.Range(0.95f, 1.05f);
            attackSound.PlayOneShot(attackSound.clip, 0.4f);
            // Marks the swing start. With animationDuration 0.3, a swing at t=5 ends after t=5.3.
            currTime = Time.time;
            animator.SetBool("isAttacking", true);
        }
    }
    /// <summary>
    /// Checks an unrotated attackLength × attackHeight box (0.5 × 1 by default) at attackPoint.
    /// Only non-trigger colliders tagged Mob get TakeDamage.
    /// </summary>
    private void DoBoxCast()
    {   
        Collider2D[] colliders = Physics2D.OverlapBoxAll(attackPoint.position, new Vector2(attackLength, attackHeight), 0f, enemyLayers);
        foreach (Collider2D collider in colliders)
        {
            if (!collider.isTrigger)
            {
                Debug.Log("hit: " + collider.name);
                if (collider.gameObject.tag == "Mob")
                {
                    Debug.Log("hit mob");
                    collider.SendMessage("TakeDamage", attackDamage);

                }
            }
        }
    }
}
