using UnityEngine;

/// <summary>
/// Behaviour for the title screen; both methods are empty.
/// </summary>
public class TitleScreenController : MonoBehaviour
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
