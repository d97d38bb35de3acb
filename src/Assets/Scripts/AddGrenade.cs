using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no behaviour.
/// </summary>
public class AddGrenade : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
