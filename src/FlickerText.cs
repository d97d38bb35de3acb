using UnityEngine;

public class FlickerText : MonoBehaviour
{

    public float flickerSpeed = 2f;
    private bool isActive;
    private float currTime;
    // Start is called before the first frame update
    void Start()
    {
        isActive = true;
        currTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Toggles every flickerSpeed seconds: with 2, the text shows for 2 s, then hides for 2 s.
        if (Time.time > currTime + flickerSpeed)
        {
            currTime = Time.time;
            GetComponent<UnityEngine.UI.Text>().enabled = !isActive;
            isActive = !isActive;
        }
    }
}
