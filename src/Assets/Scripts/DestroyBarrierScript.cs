/*
 * Removes the barrier and plays the destroy sound once all three cranks report isCrankOn.
 * isBarrierDestroyed keeps this from repeating on later frames.
 */
using UnityEngine;

public class DestroyBarrierScript : MonoBehaviour
{
    public GameObject crank1;
    public GameObject crank2;
    public GameObject crank3;
    public GameObject barrier;
    public AudioSource barrierDestroySound;

    private bool isBarrierDestroyed;

    // Update is called once per frame
    void Update()
    {
        if(crank1.GetComponent<TurnCrankOn>().isCrankOn && crank2.GetComponent<TurnCrankOn>().isCrankOn && crank3.GetComponent<TurnCrankOn>().isCrankOn && isBarrierDestroyed == false)
        {
            isBarrierDestroyed = true;
            barrierDestroySound.PlayOneShot(barrierDestroySound.clip, 1.0f);
            Destroy(barrier);
        }
    }
}
