/*
 * Destroys the player, loads the named scene and restores normal time after a pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelByName : MonoBehaviour
{
    public void LoadLevel(string nameOfLevelToLoad)
    {
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        SceneManager.LoadScene(nameOfLevelToLoad);
        Time.timeScale = 1f;
    }
}
