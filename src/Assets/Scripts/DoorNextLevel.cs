/*
 * A door that loads another scene when the player presses E while inside its trigger; the enter
 * and exit handlers track this in isTouched. Before loading, it writes the arrival point,
 * checkpoint and scene name into the player's PlayerStats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorNextLevel : MonoBehaviour
{
    bool isTouched;
    public float nextLevelX;
    public float nextLevelY;
    public string nameOfLevelToLoad;

    // Start is called before the first frame update
    void Start()
    {
        isTouched = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (nameOfLevelToLoad == null)
        {
            Debug.LogError("Next Level Not Found on door " + gameObject.name);
        }

        if (isTouched && Input.GetKey(KeyCode.E))
        {
            PlayerStats playerStatsScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();

            // Leaving Level2 switches the background music to the creepy clip.
            if(SceneManager.GetActiveScene().name == "Level2")
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeBackgroundSound>().ChangeBackgroundHappyToCreepy();
            }

            // The teleport fields are filled in before LoadScene is called.
            playerStatsScript.needsTeleporting = true;
            playerStatsScript.teleportX = nextLevelX;
            playerStatsScript.teleportY = nextLevelY;
            playerStatsScript.checkPoint = new Vector2(nextLevelX, nextLevelY);
            playerStatsScript.nextLevelName = nameOfLevelToLoad;
            SceneManager.LoadScene(nameOfLevelToLoad);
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
