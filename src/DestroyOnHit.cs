/*
 * Controls a spawned projectile. It is destroyed if it spawns overlapping anything tagged Ground,
 * after lifeSpan seconds, or when it touches a non-trigger collider not tagged Pickup. Mob-tagged
 * targets receive TakeDamage first.
 */
using UnityEngine;

public class DestroyOnHit : MonoBehaviour
{   
    public float lifeSpan = 5f;
    public float damage = 1f;
    private float spawnTime;
    public AudioSource fireballSound;
    void Start()
    {

        // The 0.2 radius check runs on all layers, so a projectile created inside ground is
        // removed before it travels.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.2f);
        foreach (Collider2D collider in colliders)
        {
            Debug.Log("jahdsg");
            if (collider.tag == "Ground")
            {
                Destroy(gameObject);
            }
        }
        spawnTime = Time.time;
        fireballSound.PlayOneShot(fireballSound.clip, 0.2f);
    }

    public void Update()
    {
        if (Time.time > spawnTime + lifeSpan)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Pickup")
        {
            if (collision.gameObject.tag == "Mob" && !collision.isTrigger)
            {
                Debug.Log("fireball opossum");
                // damage is a float truncated to int here, so a value of 1.5 deals 1.
                collision.gameObject.SendMessage("TakeDamage", (int)damage);
            }
            if (!collision.isTrigger)
            {
                Destroy(gameObject);
            }
        }
    }

}
