using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangePlayerMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        // Needs an object tagged Player that carries ChangeBackgroundSound when this scene starts.
        GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeBackgroundSound>().ChangeBackgroundHappyToCreepy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
