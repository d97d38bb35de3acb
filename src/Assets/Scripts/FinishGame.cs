using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishGame : MonoBehaviour
{
    public void FinishGameFunction()
    {
        Destroy(GameObject.Find("GameManager"));
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        // Resets the time scale, which the win screen sets to zero, before the menu loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
