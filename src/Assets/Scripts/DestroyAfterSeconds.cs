/*
 * Runs a thrown grenade. It is removed at once if spawned overlapping ground; otherwise it
 * explodes when explosionTime has passed or when it touches a solid Mob collider. The explosion
 * coroutine freezes and enlarges the grenade and plays the animation and sound. It deals area
 * damage a quarter of the way through animationDuration and destroys the object at the end, while
 * isDead keeps the explosion from starting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{
    public float explosionTime = 3;
    public float animationDuration = 0.3f;
    public Vector3 animationOffset = new Vector3(0, 0.33f, 0);
    public float explosionAnimationSize = 2;
    public float explosionRadius = 2;
    public float damage = 1.0f;
    private float currTime;
    private float animationTime;
    public Animator animator;
    private bool isDead;
    public Rigidbody2D grenade;
    public LayerMask enemyMask;
    public LayerMask obstacles;
    private Vector3 explosionLocation;
    public AudioSource grenadeExplosion;


    // Start is called before the first frame update
    void Start()
    {
        // Any collider tagged Ground within 0.5 units of the spawn point destroys the grenade, so
        // one spawned inside a wall does not fly.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f);
        foreach (var collider in hitColliders)
        {
            if(collider.tag == "Ground")
            {
                Destroy(gameObject);
            }
        }

        isDead = false;
        currTime = Time.time;
        animationTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // After the explosion starts, the grenade is held still and upright for the rest of the
        // animation.
        if (isDead)
        {
            grenade.velocity = new Vector2(0,0);
            transform.rotation = Quaternion.identity;
            return;
        }

        if (Time.time >= currTime + explosionTime)
        {
            
            StartCoroutine(SetAnimationParameter());

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(isDead == false && collision.tag == "Mob" && collision.isTrigger == false)
        {
            StartCoroutine(SetAnimationParameter());
        }
    }

    IEnumerator SetAnimationParameter()
    {
        grenade.gravityScale = 0;
        transform.localScale *= explosionAnimationSize;
        explosionLocation = grenade.transform.position;
        // Lifts the sprite to line up the enlarged animation. With explosionAnimationSize 2 the
        // factor is -2 + 6 = 4, so the sprite moves by (0, 1.32, 0); explosionLocation is saved
        // first so damage uses the original point.
        grenade.transform.position += animationOffset*(-2 + explosionAnimationSize*3);
        animator.SetBool("isExploding", true);
        // This is set before the first yield, so the next Update returns early and the coroutine
        // starts only once.
        isDead = true;
        AudioSource.PlayClipAtPoint(grenadeExplosion.clip, gameObject.transform.position, 0.2f);

        // With animationDuration 0.3, damage lands after 0.075 s and the object is destroyed 0.225
        // s later.
        yield return new WaitForSeconds(animationDuration / 4);

        ExplodeGrenade();

        yield return new WaitForSeconds(3 * animationDuration / 4);
        Destroy(gameObject);
    }

    public void ExplodeGrenade()
    {
        Debug.Log("exploding");
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(explosionLocation, explosionRadius, enemyMask);
        Debug.DrawLine(explosionLocation, (transform.position + new Vector3(explosionRadius, 0, 0)), Color.red, 10);
        Debug.DrawLine(explosionLocation, (transform.position - new Vector3(explosionRadius, 0, 0)), Color.red, 10);
        Debug.DrawLine(explosionLocation, (transform.position + new Vector3(0, explosionRadius, 0)), Color.red, 10);
        Debug.DrawLine(explosionLocation, (transform.position - new Vector3(0, explosionRadius, 0)), Color.red, 10);
        Debug.Log(hitColliders.Length);
        foreach (var collider in hitColliders)
        {
            
            // A hit collider is damaged only if no obstacle lies on the line from the blast point
            // to it, and only through a non-trigger Mob collider. The (int) cast truncates, so a
            // damage of 1.5 deals 1.
            if (!Physics2D.Linecast(explosionLocation, collider.transform.position, obstacles) && collider.isTrigger == false && collider.tag == "Mob")
            {
                collider.gameObject.SendMessage("TakeDamage", (int)damage);
            }
        }

        Debug.Log("After explodsion");
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }
}
