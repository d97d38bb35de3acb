/*
 * Sets up the Player-tagged object for a named scene and then loads it. It re-enables the player's
 * audio listener and inputs, stores the spawn coordinates and checkpoint in PlayerStats with
 * needsTeleporting set, and switches the background music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelByName2 : MonoBehaviour
{
    public float nextLevelX;
    public float nextLevelY;

    //loads a level by parameter name instead of scene index number
    public void LoadLevel(string nameOfLevelToLoad)
    {
        
        AudioListener audioListener = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioListener>();
        audioListener.enabled = true;

        PlayerStats ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
        ps.EnableAllInputs();
        ps.needsTeleporting = true;
        ps.teleportX = nextLevelX;
        ps.teleportY = nextLevelY;
        ps.checkPoint = new Vector2(nextLevelX, nextLevelY);
        ps.nextLevelName = nameOfLevelToLoad;

        var cbs = GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeBackgroundSound>();
        cbs.ChangeBackgroundSoundCreepyToHappy();
        cbs.StartBackgroundMusic();

        // timeScale is reset to 1 before loading, so the new scene does not inherit a frozen or
        // slowed clock.
        Time.timeScale = 1f;
        SceneManager.LoadScene(nameOfLevelToLoad);
    }
    
    
}
