using UnityEngine;

public class PlayerCircle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Moves the circle to the pointer's world position once per physics step.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
