/*
 * Lets the player throw grenades toward the mouse and buy more with cherries and gems. Update
 * starts a throw when the button is pressed, no cast, dash or attack is running, the cooldown has
 * passed and grenades remain. During the throw a grounded player is held still, with input
 * movement disabled, for animationDuration. grenadeNumber and its on-screen text are updated
 * together on each throw and purchase.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Grenade : MonoBehaviour
{
    public Rigidbody2D player;
    public float attackCooldown = 3;
    public float animationDuration = 0.3f;
    private Vector2 movement;
    public Animator animator;
    private float currTime;
    private float cooldownTime;
    public float grenadeSpeed = 100;
    public GameObject grenadePrefab;
    public Transform firePoint;
    public int grenadeNumber = 10;
    private bool isActiveGrenade;
    public int cherryPrice = 1;
    public int gemPrice = 1;
    public AudioSource grenadeCastSound;
    public GameObject nrGrenadesText;

    // Start is called before the first frame update
    private void Start()
    {
        isActiveGrenade = false;
        currTime = Time.time;
        // Backdating cooldownTime by attackCooldown lets the first throw happen right after start.
        cooldownTime = (Time.time - attackCooldown);
    }

    // Update is called once per frame
    private void Update()
    {
        if (isActiveGrenade)
        {
            if (animator.GetBool("isCasting") && (currTime + animationDuration < Time.time))
            {
                animator.SetBool("isCasting", false);
                gameObject.GetComponent<CharacterInputMovement>().enabled = true;
                gameObject.GetComponent<CharacterInputMovement>().crouch = false;
                isActiveGrenade = false;
            }

            // While casting on the ground, the player is stopped and movement input is disabled;
            // the block above re-enables input once animationDuration has passed.
            if (animator.GetBool("isCasting") && gameObject.GetComponent<CharacterMovement>().m_Grounded)
            {
                player.velocity = new Vector3(0, 0, 0);
                gameObject.GetComponent<CharacterInputMovement>().enabled = false;
            }

        }


        if (animator.GetBool("isCasting") == false && Input.GetButtonDown("LaunchGrenade") && animator.GetBool("isDashing") == false && animator.GetBool("isAttacking") == false
            && Time.time > cooldownTime + attackCooldown && grenadeNumber > 0)
        {
            LaunchGrenade();
            grenadeCastSound.PlayOneShot(grenadeCastSound.clip, 0.2f);
            isActiveGrenade = true;
            Debug.Log("Grenade");
            animator.SetBool("isCasting", true);
            currTime = Time.time;
            cooldownTime = Time.time;
            grenadeNumber -= 1;
            nrGrenadesText.GetComponent<Text>().text = grenadeNumber.ToString();
        }

    }

    private void LaunchGrenade()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = 0.0f;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Turns the world mouse point into a direction from the fire point, which decides both the
        // facing and the throw direction.
        mousePosition = mousePosition - firePoint.transform.position;

        // Flips the character to face the side the mouse is on so the throw does not go backwards.
        if (Mathf.Sign(mousePosition.x) == 1 && !gameObject.GetComponent<CharacterMovement>().m_FacingRight)
        {
            gameObject.GetComponent<CharacterMovement>().Flip();
        }

        if (Mathf.Sign(mousePosition.x) == -1 && gameObject.GetComponent<CharacterMovement>().m_FacingRight)
        {
            gameObject.GetComponent<CharacterMovement>().Flip();
        }
        GameObject clone = Instantiate(grenadePrefab);
        clone.transform.position = firePoint.position;
        // The force always has magnitude grenadeSpeed, whatever the mouse distance, because the
        // direction is normalized.
        clone.GetComponent<Rigidbody2D>().AddForce(mousePosition.normalized * grenadeSpeed);
    }

    public void AddGrenadeButton()
    {
        // Both prices must be affordable before either is paid, so a failed purchase takes
        // nothing.
        if(gameObject.GetComponent<PlayerStats>().cherriesCollected >= cherryPrice && gameObject.GetComponent<PlayerStats>().gemsCollected >= gemPrice)
        {
            gameObject.GetComponent<PlayerStats>().PayCherries(cherryPrice);
            gameObject.GetComponent<PlayerStats>().PayGems(gemPrice);
            grenadeNumber += 1;
            nrGrenadesText.GetComponent<Text>().text = grenadeNumber.ToString();
            // Clears the UI selection so the button does not stay selected.
            GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(null);
        }
    }
}
