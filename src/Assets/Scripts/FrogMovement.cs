/*
 * Drives a frog enemy that patrols by jumping between two bounds around its spawn point, hurts the
 * player on trigger contact, and takes damage with knockback, stun and death. While the frog is
 * grounded and unhurt, Update runs a cycle: croak after croakDelay, stop croaking
 * croakAnimationTime later, then jump after jumpDelay. A jump clears isGrounded, and a delayed
 * overlap check sets it again, restarting the cycle with new random delays. TakeDamage sets the
 * stun and death state that Update reads, and Start scales HP and damage from the GameManager's
 * IncreaseMobStats.
 */
using UnityEngine;

public class FrogMovement : MonoBehaviour
{
    public Rigidbody2D frog;
    public float patrolRange = 5;
    private float leftBound;
    private float rightBound;
    public float jumpHeight = 50; //jump up pe y
    public float jumpLength = 100; //jump on x
    private float gravity = -5;
    public int damage = 1;
    public int currHP;
    public int maxHP = 3;
    public Animator animator;

    private bool isGrounded = true;
    private float groundedLength = 1.15f;
    private float groundedHeight = 0.01f;
    private float delayUntilGroundCheck = 0.2f;

    public SpriteRenderer frogSprite;
    [Range(0, 1)]
    public float redTintIntensity = 0.5f;
    public float stunDuration = 1;
    private bool isStunned;
    private float timeTakeDamage;
    private bool isDead;
    public float deathAnimationDuration = 0.4f;
    public float knockbackForce = 20;
    public float airThrowForce = 150;
    private bool lookingRight;
    private Vector2 oldVelocity;
    public LayerMask whatIsGround;
    public Transform groundCheck;
    private float currTime;
    private float animationTime;
    private float croakDelay;
    private float jumpDelay;
    private float croakAnimationTime = 0.6f;
    public AudioSource croakSound;
    public AudioSource jumpSound;
    public AudioSource deathSound;
    public AudioSource takeDamageSound;
    public int cherriesOnKill = 5;
    private bool needsTurnAround;


    // Start is called before the first frame update
    private void Start()
    {
        // The bonuses are read only here, so a bonus increase reaches only frogs that start after
        // it.
        IncreaseMobStats enemyBonusStats = GameObject.Find("GameManager").GetComponent<IncreaseMobStats>();

        if (enemyBonusStats != null)
        {
            maxHP += enemyBonusStats.bonusHP;
            damage += enemyBonusStats.bonusDamage;
        }

        // The first child is used as the ground probe, replacing any value assigned in the
        // Inspector.
        groundCheck = transform.GetChild(0);
        Debug.Log(groundCheck.name);
        isGrounded = true;
        lookingRight = false;
        isDead = false;
        isStunned = false;
        currHP = maxHP;

        // Bounds come from the spawn point: a frog starting at x = 10 with patrolRange 5 patrols
        // between 5 and 15.
        leftBound = gameObject.transform.localPosition.x - patrolRange;
        rightBound = gameObject.transform.localPosition.x + patrolRange;

        Collider2D[] colliders = gameObject.GetComponents<BoxCollider2D>();

        foreach (Collider2D collider in colliders)
        {
            if (collider.isTrigger == false)
            {
                // The frog's solid colliders ignore the player's box collider so the two pass
                // through each other; contact damage comes from the trigger callbacks instead.
                Physics2D.IgnoreCollision(collider, GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider2D>());
            }
        }

        animationTime = Time.time;
        croakDelay = Random.Range(0.5f, 1);
        jumpDelay = Random.Range(0.5f, 1);
    }

    // Update is called once per frame
    private void Update()
    {
        if (isDead)
        {
            frog.velocity = new Vector2(0, 0);
        }

        // Stun lasts stunDuration seconds from the last hit, after which the red tint is removed.
        if (isStunned && Time.time > timeTakeDamage + stunDuration)
        {
            isStunned = false;
            animator.speed = 1;
            frogSprite.color = Color.white;
        }

        // The check waits delayUntilGroundCheck after a jump so the ground just left is not
        // detected at once. Any hit other than the frog itself counts as landing.
        if (!isGrounded && Time.time > currTime + delayUntilGroundCheck && !isStunned && !isDead)
        {
            Collider2D[] colliders = Physics2D.OverlapBoxAll(groundCheck.position, new Vector2(groundedLength, groundedHeight), 0, whatIsGround);

            foreach (Collider2D collider in colliders)
            {
                if (collider.gameObject != gameObject)
                {
                    isGrounded = true;
                    animator.SetBool("isGrounded", isGrounded);
                    animationTime = Time.time;
                    // Example: croakDelay 0.7 and jumpDelay 0.8 give a croak from 0.7 s to 1.3 s
                    // after landing and a jump at 2.1 s.
                    croakDelay = Random.Range(0.5f, 1);
                    jumpDelay = Random.Range(0.5f, 1);
                }
            }
        }

        animator.SetFloat("jumpVelocity", frog.velocity.y);

        if (!isStunned && !isDead && isGrounded)
        {

            if (Time.time >= animationTime + croakDelay)
            {
                animator.SetBool("isCroaking", true);
            }

            if (Time.time >= animationTime + croakDelay + croakAnimationTime)
            {
                animator.SetBool("isCroaking", false);
            }

            if (Time.time >= animationTime + croakDelay + croakAnimationTime + jumpDelay)
            {
                FrogJump();
            }

            // Turning only while facing outward stops the frog from flipping back and forth every
            // frame while it is past a bound.
            if (transform.localPosition.x < leftBound && !lookingRight)
            {
                TurnAround();
            }

            if (transform.localPosition.x > rightBound && lookingRight)
            {
                TurnAround();
            }
        }

        // Turns requested by triggers wait until the frog is grounded and neither stunned nor
        // dead.
        if(needsTurnAround && isGrounded&& !isStunned && !isDead)
        {
            needsTurnAround = false;
            TurnAround();
        }


        // The object is destroyed deathAnimationDuration after the killing hit, which leaves time
        // for the death animation.
        if (currHP <= 0 && Time.time > timeTakeDamage + deathAnimationDuration)
        {
            Destroy(gameObject);
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Landing on ground zeroes horizontal velocity so the frog does not slide after a jump.
        if (collision.gameObject.tag == "Ground")
        {
            oldVelocity = frog.velocity;
            oldVelocity.x = 0;
            frog.velocity = oldVelocity;
        }


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering any trigger other than a Spell or the player makes the frog turn around.
        if (collision.gameObject.tag != "Spell" && collision.gameObject.tag != "Player")
        {
            needsTurnAround = true;
        }

        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerStats>().TakeDamage(damage);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Damage is sent on every physics step the player stays inside the trigger, not just on
        // entry.
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerStats>().TakeDamage(damage);
        }
    }

    public void FrogJump()
    {
        PlayJumpSound();
        currTime = Time.time;
        isGrounded = false;
        animator.SetBool("isGrounded", isGrounded);
        if (lookingRight)
        {
            // Each jump is a single force toward the facing side: jumpLength horizontally and
            // jumpHeight upward.
            frog.AddForce(new Vector2(jumpLength, jumpHeight));
        }
        else
        {
            frog.AddForce(new Vector2(-jumpLength, jumpHeight));
        }


    }

    public void TurnAround()
    {
        // A 180 degree turn about Y mirrors the sprite, and lookingRight tracks the new facing.
        gameObject.transform.Rotate(new Vector3(0, 180, 0));
        lookingRight = !lookingRight;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(groundCheck.position, new Vector2(groundedLength, groundedHeight));
    }

    public void TakeDamage(int damage)
    {
        Color frogTint = frogSprite.color;
        frogTint.r = 1;
        // With redTintIntensity 0.5 the sprite colour becomes (1, 0.5, 0.5), a red tint.
        frogTint.g = redTintIntensity;
        frogTint.b = redTintIntensity;
        frogSprite.color = frogTint;
        currHP -= damage;
        isStunned = true;
        timeTakeDamage = Time.time;
        float playerX = GameObject.FindGameObjectWithTag("Player").transform.localPosition.x;


        // On death, the cherry reward is paid and the colliders are disabled so the body no longer
        // touches anything. Movement and gravity also stop, so the body stays put during the death
        // animation.
        if (currHP <= 0)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>().AddCherries(cherriesOnKill);
            Collider2D[] colliders = gameObject.GetComponents<BoxCollider2D>();

            foreach (Collider2D collider in colliders)
            {
                collider.enabled = false;
            }

            animator.SetBool("isDead", true);
            frogSprite.color = Color.white;
            animator.speed = 1;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            isDead = true;

            return;
        }

        takeDamageSound.PlayOneShot(takeDamageSound.clip, 0.2f);

        Vector2 knockbackTranslation;
        knockbackTranslation.y = airThrowForce;
        // Knockback pushes away from the player. A player at or left of the frog gives
        // +knockbackForce in x, and airThrowForce always pushes upward.
        if (playerX <= gameObject.transform.localPosition.x)
        {
            knockbackTranslation.x = knockbackForce;
        }
        else
        {
            knockbackTranslation.x = -knockbackForce;
        }

        gameObject.GetComponent<Rigidbody2D>().AddForce(knockbackTranslation);

    }

    public void PlayJumpSound()
    {
        jumpSound.PlayOneShot(jumpSound.clip, 0.2f);
    }

    public void PlayCroakSound()
    {
        croakSound.PlayOneShot(croakSound.clip, 0.2f);
    }

    public void PlayDeathSound()
    {
        deathSound.PlayOneShot(deathSound.clip, 0.2f);

    }


}
