using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    // Start is called before the first frame update
    public float cameraSpeed = 1f;
    void Start()
    {
        // Set once at Start. Nothing here keeps the velocity at cameraSpeed afterwards.
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(cameraSpeed, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
