using UnityEngine;
using UnityEngine.SceneManagement;

public class MemoryLeakTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any frame with P held loads the MemoryLeak scene.
        if (Input.GetKey(KeyCode.P))
        {
            SceneManager.LoadScene("MemoryLeak");
        }
    }
}
