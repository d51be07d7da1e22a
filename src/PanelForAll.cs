using UnityEngine;

/// <summary>
/// Placeholder: Start and Update are empty, so attaching it changes nothing.
/// </summary>
public class PanelForAll : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
