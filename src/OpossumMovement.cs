/*
 * Runs a patrolling enemy that walks left from its start, turns at patrolRange on either side, and
 * damages the player on every trigger enter and stay. TakeDamage lowers health, freezes and tints
 * the enemy through StopMovement, and then pushes it away from the player. A killing hit instead
 * awards gems, disables its box colliders and marks it dead. timeTakeDamage drives both timers in
 * Update: ResumeMovement after stunDuration and Destroy after deathAnimationDuration.
 */
using UnityEngine;

public class OpossumMovement : MonoBehaviour
{
    public Rigidbody2D opossum;
    public float patrolRange = 5f;
    public float moveSpeed = 50f;
    public int damage = 1;
    public int maxHP = 3;
    [Range(0, 1)]
    public float redTintIntensity = 0.5f;
    public float stunDuration = 1f;
    public float deathAnimationDuration = 1f;
    public float knockbackForce = 20f;
    public float airThrowForce = 150f;
    private float gravity = -5f;
    private float leftBound;
    private float rightBound;
    private bool lookingRight;
    public int currHP;
    public Animator animator;
    public SpriteRenderer opossumSprite;
    private bool isStunned;
    private float timeTakeDamage;
    private bool isDead;
    public int gemsOnKill = 5;
    private Vector2 currVelocity;
    public AudioSource walkSound;
    public AudioSource deathSound;
    public AudioSource takeDamageSound;

    void Start()
    {
        // Needs an object named GameManager in the scene, and the null check only covers one
        // without IncreaseMobStats. The bonuses add to the inspector values, so maxHP 3 with
        // bonusHP 2 starts the enemy at 5 HP.
        IncreaseMobStats increaseStats = GameObject.Find("GameManager").GetComponent<IncreaseMobStats>();
        if (increaseStats != null)
        {
            maxHP += increaseStats.bonusHP;
            damage += increaseStats.bonusDamage;
        }
        isStunned = false;
        isDead = false;
        currHP = maxHP;
        Collider2D[] colliders = gameObject.GetComponents<BoxCollider2D>();
        
        foreach (Collider2D collider in colliders)
        {
            if (!collider.isTrigger)
            {
                // Each solid box collider ignores the player's BoxCollider2D, so the bodies pass
                // through each other and contact damage comes through the trigger callbacks.
                Physics2D.IgnoreCollision(collider, GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider2D>());
            }
        }
        
        // Patrol limits are fixed once from the start x. Starting at x = 10 with patrolRange 5
        // gives limits of 5 and 15.
        leftBound = gameObject.transform.localPosition.x - patrolRange;
        rightBound = gameObject.transform.localPosition.x + patrolRange;
        opossum.velocity = new Vector2(-moveSpeed, gravity);
        currVelocity = new Vector2(-moveSpeed, gravity);
        // maintain current velocity for the opossum, we don't stop it in X direction
        lookingRight = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (!isStunned && !isDead)
        {
            // Only vertical speed is taken from physics. x is forced back to the stored patrol
            // speed each frame, so outside a stun, pushes cannot change horizontal motion.
            currVelocity.y = opossum.velocity.y;
            opossum.velocity = currVelocity;
            // The lookingRight test stops a second turn while the enemy is still past the limit
            // just after turning.
            if (transform.localPosition.x < leftBound && !lookingRight)
            {
                TurnAround();
            }
            if (transform.localPosition.x > rightBound && lookingRight)
            {
                TurnAround();
            }
        }   
        // destroy once enough time has passed for the death animation
        if (currHP <= 0 && Time.time > timeTakeDamage + deathAnimationDuration)
        {
            // Removal waits deathAnimationDuration after the killing hit, while the isDead
            // animation plays.
            Destroy(gameObject);
        }
        // Each new hit resets timeTakeDamage, so repeated hits extend the stun.
        if (!isDead && isStunned && Time.time > timeTakeDamage + stunDuration)
        {
            ResumeMovement();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Anything not tagged Spell or Player reverses the enemy on entry.
        if (collision.gameObject.tag != "Spell" && collision.gameObject.tag != "Player")
        {
            TurnAround();
        }
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerStats>().TakeDamage(damage);
        }
        
    }
    /// <summary>
    /// On every physics step of overlap, the player-tagged object's PlayerStats.TakeDamage is
    /// called again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Spell" && collision.gameObject.tag != "Player")
        {
            TurnAround();
        }
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerStats>().TakeDamage(damage);
        }
    }
    void TurnAround()
    {
        //turn 180 degrees around, reverse direction
        gameObject.transform.Rotate(new Vector3(0, 180, 0));
        // The new x speed has the opposite sign at full moveSpeed. An x speed of exactly 0 gives
        // Mathf.Sign 1, so the enemy heads left.
        float newX = Mathf.Sign(opossum.velocity.x) * -1 * moveSpeed;
        float newY = opossum.velocity.y;
        lookingRight = !lookingRight;
        opossum.velocity = new Vector2(newX, newY);
        currVelocity = new Vector2(newX, newY);
    }

    /// <summary>
    /// Update skips the patrol write while isStunned, so forces added after this call still move
    /// the body. With redTintIntensity 0.5 the colour becomes (1, 0.5, 0.5) and alpha is unchanged.
    /// </summary>
    public void StopMovement()
    {
        isStunned = true;
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        animator.speed = 0f;
        Color currColor = opossumSprite.color;
        currColor.r = 1.0f;
        currColor.g = redTintIntensity;
        currColor.b = redTintIntensity;
        opossumSprite.color = currColor;
    }
    /// <summary>
    /// Sets the patrol speed from lookingRight with y at 0 and clears the tint. Update rewrites
    /// velocity from currVelocity again on the next frame.
    /// </summary>
    public void ResumeMovement()
    {
        if (lookingRight)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveSpeed, 0);
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, 0);
        }
        isStunned = false;
        animator.speed = 1f;
        opossumSprite.color = Color.white;
    }
    /// <summary>
    /// StopMovement runs before any knockback force is added, so the push acts on a body whose
    /// velocity has just been zeroed.
    /// </summary>
    public void TakeDamage(int damage)
    {
        currHP -= damage;
        StopMovement();
        timeTakeDamage = Time.time;
        float playerX = GameObject.FindGameObjectWithTag("Player").transform.localPosition.x;
        if (currHP <= 0)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>().AddGems(gemsOnKill);
            // A killing hit disables every box collider so no further triggers reach it. It sets
            // gravityScale to 0 so the body stays in place, and isDead blocks ResumeMovement.
            Collider2D[] colliders = gameObject.GetComponents<BoxCollider2D>();
            foreach (Collider2D collider in colliders)
            {
                collider.enabled = false;
            }
            animator.SetBool("isDead", true);
            opossumSprite.color = Color.white;
            animator.speed = 1f;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            isDead = true;
        }
        else
        {
            takeDamageSound.PlayOneShot(takeDamageSound.clip, 0.2f);
            Vector2 force;
            force.y = airThrowForce;
            // The push goes up and away from the player. With knockbackForce 20 and airThrowForce
            // 150, a player to the left or at the same x gives a force of (20, 150).
            if (playerX <= transform.localPosition.x)
            {
                //if player on left, push right
                force.x = knockbackForce;
            }
            else
            {
                //push left
                force.x = -knockbackForce;
            }
            gameObject.GetComponent<Rigidbody2D>().AddForce(force);
        }        
    }

    public void PlayWalkSound()
    {
        walkSound.PlayOneShot(walkSound.clip, 0.3f);
    }

    public void PlayDeathSound()
    {
        deathSound.PlayOneShot(deathSound.clip, 0.2f);
    }
}
