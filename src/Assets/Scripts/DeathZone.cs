/*
 * Kills the player on contact by clearing its immunity flag and then dealing 999 damage.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerStats>().isImmune = false;
            collision.gameObject.GetComponent<PlayerStats>().TakeDamage(999);
        }
    }
}
