/*
 * Each frame the camera copies its target's local x and y at a fixed depth of cameraDistance, then
 * clamps x between leftBound and rightBound. When no target is assigned, Start uses the object
 * tagged Player.
 */
using UnityEngine;

public class CameraBounds : MonoBehaviour
{
    public Transform target;
    public float leftBound = -65f;
    public float rightBound = 1f;
    public float cameraDistance = -10f;
    private void Start()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (target != null)
            {
            Vector3 temp = target.transform.localPosition;
            temp.z = cameraDistance;
            gameObject.transform.localPosition = temp;
            // With the defaults, a target at x = -70 leaves the camera at x = -65 and a target at
            // x = 3 leaves it at x = 1, while y still follows the target.
            if (gameObject.transform.position.x < leftBound)
            {
                float currY = gameObject.transform.localPosition.y;
                gameObject.transform.localPosition = new Vector3(leftBound, currY, cameraDistance);
            }
            if (gameObject.transform.position.x > rightBound)
            {
                float currY = gameObject.transform.localPosition.y;
                gameObject.transform.localPosition = new Vector3(rightBound, currY, cameraDistance);
            }
        }
    }
}
