using UnityEngine;

/// <summary>
/// The grater's food. A press on its collider picks it up; it follows the pointer until the
/// button is let go.
/// </summary>
public class GrateFood : MonoBehaviour
{
    public bool isDragging;

    private Collider2D myCollider;
    private Vector3 dragOffset;

    // Start is called before the first frame update
    void Start()
    {
        myCollider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && myCollider.OverlapPoint(mousePos))
        {
            isDragging = true;
            // Keeps the point that was pressed under the pointer.
            dragOffset = transform.position - mousePos;
        }
        else if (!Input.GetMouseButton(0))
        {
            isDragging = false;
        }

        if (isDragging)
        {
            transform.position = mousePos + dragOffset;
        }
    }
}
