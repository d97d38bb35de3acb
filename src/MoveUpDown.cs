/*
 * Moves the object up and down around its starting height on a sine wave while keeping its current
 * x. With amplitude 1, y swings between originalY - 1 and originalY + 1.
 */
using UnityEngine;

public class MoveUpDown : MonoBehaviour
{
    public float amplitude = 1f;
    public float speed = 1f;

    private float originalY;
    private float currTime;

    // Use this for initialization
    void Start()
    {
        originalY = transform.position.y;
        currTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        float currX = this.transform.position.x;
        transform.position = new Vector2(currX, originalY + amplitude * Mathf.Sin(currTime * speed));
        currTime += Time.deltaTime;
    }
}
