/*
 * Drives one AudioSource for background music. Two methods swap between the happy and creepy clips
 * and restart playback; the others stop, start, pause or resume whatever clip is loaded.
 */
using UnityEngine;

public class ChangeBackgroundSound : MonoBehaviour
{
    public AudioSource backgroundSound;
    public AudioClip happyBackgroundSound;
    public AudioClip creepyBackgroundSound;
    GameObject distanceToObject;
    public float minDistance;
    public float maxDistance;
    public float minPitch;
    public float maxPitch;

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeBackgroundHappyToCreepy()
    {
        // Setting the clip and then calling Play starts the new clip from its beginning.
        backgroundSound.clip = creepyBackgroundSound;
        backgroundSound.Play();
    }

    public void ChangeBackgroundSoundCreepyToHappy()
    {
        backgroundSound.clip = happyBackgroundSound;
        backgroundSound.Play();
    }

    public void StopBackgroundMusic()
    {
        backgroundSound.Stop();
    }

    public void StartBackgroundMusic()
    {
        backgroundSound.Play();
    }

    public void PauseBackgroundSound()
    {
        // Pause keeps the playback position, so ResumeBackgroundSound continues where it left off,
        // unlike Stop.
        backgroundSound.Pause();
    }

    public void ResumeBackgroundSound()
    {
        backgroundSound.UnPause();
    }
}
