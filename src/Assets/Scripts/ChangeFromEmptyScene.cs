using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeFromEmptyScene : MonoBehaviour
{
    public string nameOfLevel;
    // Start is called before the first frame update
    void Start()
    {
        // Runs once on entry: frees unreferenced assets and forces a garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        Debug.Log("Unloaded Assets");
    }

    // Update is called once per frame
    void Update()
    {

        // GetKey is true on every frame the key is held, not only on the press.
        if (Input.GetKey(KeyCode.P))
        {
            SceneManager.LoadScene(nameOfLevel);
        }

        if(Input.GetKey(KeyCode.L))
        {
            SceneManager.LoadScene("MemoryLeak");
            Debug.Log("Loaded Mem Leak");
        }
    }
}
