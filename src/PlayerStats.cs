/*
 * Keeps the player's health, stun and immunity timers, pickup counts and a pending teleport on an
 * object that survives scene loads. TakeDamage stamps one time for both timers, and Update clears
 * each flag once its duration has passed. While the player is immune, damage is ignored, and
 * health at zero or below sends the player back to the checkpoint taken in Start, with health
 * refilled. Each Update copies health and maxHealth into heartsHealth, which must be set before
 * the first frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    public int maxHealth = 3;
    public int health;
    public float stunDuration = 0.5f;
    public float immunityDuration = 1f;
    public bool isStunned;
    public bool isImmune;
    private float timeTakeDamage;
    public int cherriesCollected;
    public int gemsCollected;
    public Vector2 checkPoint;
    public bool needsTeleporting;
    public float teleportX;
    public float teleportY;
    public string nextLevelName;
    public HeartsHealth heartsHealth;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        health = maxHealth;
        checkPoint = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // With the defaults, damage at time 10 stuns until the first frame after 10.5 and grants
        // immunity until the first frame after 11.
        if (isStunned && Time.time > timeTakeDamage + stunDuration)
        {
            isStunned = false;
        }
        if (isImmune && Time.time > timeTakeDamage + immunityDuration)
        {
            isImmune = false;
        }

        // teleport once the level the player goes to is loaded
        if (needsTeleporting && SceneManager.GetActiveScene().name == nextLevelName)
        {
            transform.position = new Vector2(teleportX, teleportY);
            needsTeleporting = false;
        }

        heartsHealth.health = health;
        heartsHealth.nrHearts = maxHealth;
    }

    public void TakeDamage(int damage)
    {
        if (isImmune)
        {
            return;
        }
        health -= damage;
        isStunned = true;
        isImmune = true;
        timeTakeDamage = Time.time;

        // back to the checkpoint with full health
        if (health <= 0)
        {
            transform.position = checkPoint;
            health = maxHealth;
        }
    }

    public void AddHealth(int amount)
    {
        // Capped at maxHealth: with health 2 of 3, AddHealth(5) gives 3.
        health = Mathf.Min(health + amount, maxHealth);
    }

    public void AddCherries(int amount)
    {
        cherriesCollected += amount;
    }

    public void AddGems(int amount)
    {
        gemsCollected += amount;
    }

    public void PayCherries(int amount)
    {
        cherriesCollected -= amount;
    }

    public void PayGems(int amount)
    {
        gemsCollected -= amount;
    }

    public void StopAllInputs()
    {
        SetInputs(false);
    }

    public void EnableAllInputs()
    {
        SetInputs(true);
    }

    private void SetInputs(bool isEnabled)
    {
        // All five components must be on this object.
        GetComponent<CharacterInputMovement>().enabled = isEnabled;
        GetComponent<Attack>().enabled = isEnabled;
        GetComponent<Fireball>().enabled = isEnabled;
        GetComponent<Grenade>().enabled = isEnabled;
        GetComponent<PlayerDash>().enabled = isEnabled;
    }
}
