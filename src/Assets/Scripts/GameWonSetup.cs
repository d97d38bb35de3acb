/*
 * Shows the game-over menu when the player presses E inside this trigger. It also stops player
 * input and music, moves audio listening to the main camera, pauses time and raises the enemy
 * bonuses for the next run.
 */
using UnityEngine;

public class GameWonSetup : MonoBehaviour
{
    bool isTouched;
    public GameObject gameOverMenu;

    // Start is called before the first frame update
    void Start()
    {
        isTouched = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isTouched && Input.GetKeyDown(KeyCode.E))
        {
            gameOverMenu.SetActive(true);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>().StopAllInputs();
            GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeBackgroundSound>().StopBackgroundMusic();
            GameObject.FindGameObjectWithTag("Player").GetComponent<AudioListener>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = true;
            IncreaseMobStats enemyBonusStats = GameObject.Find("GameManager").GetComponent<IncreaseMobStats>();

            enemyBonusStats.IncreaseBonusHP();

            // numberOfPrestiges is read before it is incremented. The first win (0 + 1 = 1) adds
            // only HP, and the second (1 + 1 = 2) also adds damage, so damage rises every second
            // win.
            if((enemyBonusStats.numberOfPrestiges + 1) % 2 == 0)
            {
                enemyBonusStats.IncreaseBonusDamage();
            }
            enemyBonusStats.numberOfPrestiges += 1;
                

            Time.timeScale = 0;
            // Clearing isTouched means another E press does nothing until the player enters the
            // trigger again.
            isTouched = false;

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isTouched = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isTouched = false;
        }
    }
}
