/*
 * Heals the player by healAmount on contact and removes the pickup.
 */
using UnityEngine;

public class HealOnPickup : MonoBehaviour
{
    public int healAmount = 2;
    public AudioSource pickupSound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            // PlayClipAtPoint plays on a temporary source, so the sound keeps playing after this
            // object is destroyed just below.
            AudioSource.PlayClipAtPoint(pickupSound.clip, gameObject.transform.position, 0.2f);
            collision.gameObject.GetComponent<PlayerStats>().AddHealth(healAmount);
            Destroy(gameObject);
        }
    }
}
