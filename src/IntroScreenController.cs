using UnityEngine;

/// <summary>
/// Behaviour for the intro screen; both methods are empty.
/// </summary>
public class IntroScreenController : MonoBehaviour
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
