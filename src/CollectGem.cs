/*
 * When the player enters this trigger, the pickup clip plays at this spot on a separate temporary
 * source that outlives Destroy. One gem is added to PlayerStats and the pickup removes itself.
 */
using UnityEngine;

public class CollectGem : MonoBehaviour
{
    public AudioSource pickupSound;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        //set the score higher
        if (collision.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(pickupSound.clip, gameObject.transform.position, 0.2f);
            collision.GetComponent<PlayerStats>().AddGems(1);
            Destroy(gameObject);
        }
    }
}
