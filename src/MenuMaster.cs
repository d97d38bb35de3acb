/*
 * Runs the main menu buttons: StartLevel loads Level1 and QuitGame exits the application.
 * ShowControls and HideControls swap the three main buttons against the controls panel and its
 * back button, so only one of the two sets is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMaster : MonoBehaviour
{
    public GameObject playButton;
    public GameObject controlsButton;
    public GameObject quitButton;
    public GameObject backButton;
    public GameObject controls;

    public void StartLevel()
    {
        SceneManager.LoadScene("Level1");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    //pop up controls and disable all buttons (except back) while active
    public void ShowControls()
    {
        playButton.SetActive(false);
        controlsButton.SetActive(false);
        quitButton.SetActive(false);
        controls.SetActive(true);
        backButton.SetActive(true);
    }

    //hide controls and enable all buttons
    public void HideControls()
    {
        playButton.SetActive(true);
        controlsButton.SetActive(true);
        quitButton.SetActive(true);
        controls.SetActive(false);
        backButton.SetActive(false);
    }
}
