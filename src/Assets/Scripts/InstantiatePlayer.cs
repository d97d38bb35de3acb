/*
 * Spawns the player and the GameManager at startPoint only when neither exists yet, so entering a
 * scene does not duplicate them.
 */
using UnityEngine;

public class InstantiatePlayer : MonoBehaviour
{
    public Vector2 startPoint = new Vector2(-7.38f, 0.5f);
    public GameObject playerPrefab;
    public GameObject gameManagerPrefab;
    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            Debug.Log("Instantiated player");
            GameObject player = Instantiate(playerPrefab, startPoint, Quaternion.identity);
            player.name = "Player";
        }

        if (GameObject.Find("GameManager") == null)
        {
            Debug.Log("Instantiated GameManager");
            GameObject gameManager = Instantiate(gameManagerPrefab, startPoint, Quaternion.identity);
            // Renaming removes the (Clone) suffix that Instantiate adds, so lookups by the name
            // GameManager find this object.
            gameManager.name = "GameManager";
        }
    }
}
