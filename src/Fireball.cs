/*
 * Casts a fireball on Fire2 only when no cast, dash or attack is active and the cooldown has run
 * out, reading the shared animator flags. Each cast spawns the prefab at firePoint moving in the
 * facing direction and sets isCasting. While the cast lasts, a grounded player is held still by
 * zeroing velocity and disabling CharacterInputMovement. After animationDuration, isCasting is
 * cleared and input is restored.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public Rigidbody2D player;
    public Animator animator;
    public float attackCooldown = 3f;
    public float animationDuration = 0.3f;
    private float currTime;
    private float cooldownTime;
    public GameObject fireballPrefab;
    public Transform firePoint;
    public float fireballSpeed = 100f;


    private bool isActiveFireball;
    public AudioSource fireballCastSound;

    private void Start()
    {
        isActiveFireball = false;
        currTime = Time.time;
        // Starting cooldownTime one cooldown in the past allows the first cast almost at once.
        // With attackCooldown 3, Time.time > cooldownTime + 3 holds as soon as time advances past
        // Start.
        cooldownTime = Time.time - attackCooldown;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActiveFireball)
        {
            // if we are casting for longer than the animation duration, stop casting
            if (animator.GetBool("isCasting") && currTime + animationDuration < Time.time)
            {
                animator.SetBool("isCasting", false);
                GetComponent<CharacterInputMovement>().enabled = true;
                GetComponent<CharacterInputMovement>().crouch = false;
                isActiveFireball = false;
            }

            // stop the player from sliding when casting
            if (animator.GetBool("isCasting") && GetComponent<CharacterMovement>().m_Grounded)
            {
                player.velocity = new Vector3(0, 0, 0);
                GetComponent<CharacterInputMovement>().enabled = false;
            }

        }
        // Keyboard fireball
        // if we are pressing the fire button, not attacking/dashing/casting and the cooldown is over,
        //      call the fireball casting function, and set animator
        if (!animator.GetBool("isCasting") && Input.GetButtonDown("Fire2") && !animator.GetBool("isDashing") && !animator.GetBool("isAttacking") &&
            Time.time > cooldownTime+attackCooldown)
        {
            LaunchFireball();
            fireballCastSound.PlayOneShot(fireballCastSound.clip, 0.1f);
            isActiveFireball = true;
            Debug.Log("Fireball");
            animator.SetBool("isCasting", true);
            currTime = Time.time;
            cooldownTime = Time.time;

        }

    }

    private void LaunchFireball()
    {
        int rotation;
        int velDirection;
        // Facing comes from the sign of localScale.x, which CharacterMovement.Flip negates. Facing
        // left turns the fireball 180 degrees about y and sends it at -fireballSpeed, so the
        // default is -100.
        if (Mathf.Sign(gameObject.transform.localScale.x) == 1)
        {
            rotation = 0;
            velDirection = 1;
        }
        else
        {
            rotation = 180;
            velDirection = -1;
        }
        GameObject fireball = Instantiate(fireballPrefab);
        fireball.transform.eulerAngles = new Vector3(0, rotation, 0);
        fireball.transform.position = firePoint.position;
        fireball.GetComponent<Rigidbody2D>().velocity = new Vector2(velDirection * fireballSpeed, 0);
    }
}
