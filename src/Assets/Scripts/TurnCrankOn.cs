/*
 * Marks a crank as turned: isCrankOn becomes true when E goes down on a frame while a
 * Player-tagged collider is inside this object's trigger, and nothing here sets it back to false.
 */
using UnityEngine;

public class TurnCrankOn : MonoBehaviour
{
    bool isTouched;
    public bool isCrankOn;

    // Update is called once per frame
    void Update()
    {
        if (isTouched && Input.GetKeyDown(KeyCode.E))
        {
            isCrankOn = true;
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
