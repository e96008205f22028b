/*
 * Tracks one letter's cooking from its Rigidbody2D speed. Each physics step adds doneness at the
 * static rate below KineticVelocityThreshold and at the kinetic rate at or above it; once doneness
 * reaches 1, the time overflows into overdoneness, capped at 1. Each frame, doneness fades the
 * second material and overdoneness greys the first.
 */
using UnityEngine;

public class SauteeLetter : MonoBehaviour
{
    public float StaticDonenessPerSecond = 0.5f;
    public float KineticDonenessPerSecond = 0.05f;
    public float KineticVelocityThreshold = 0.4f;

    public float Doneness;
    public float Overdoneness;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // With the defaults, a letter moving at 0.4 or faster cooks ten times slower than one at
        // rest.
        float dPerSec = this.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude >= KineticVelocityThreshold ? KineticDonenessPerSecond : StaticDonenessPerSecond;

        float delta = dPerSec * Time.fixedDeltaTime;
        if (Doneness >= 1f) {
            Doneness = 1;
            Overdoneness += delta;

            if (Overdoneness > 1) {
                Overdoneness = 1;
                return;
            }
        }
        else {
            Doneness += delta;
        }
    }

    void Update() {
        Material[] materials = this.gameObject.GetComponent<MeshRenderer>().materials;
        Color color = materials[1].GetColor("_FaceColor");
        materials[1].SetColor("_FaceColor", new Color(color.r, color.g, color.b, 1 - Doneness));
        float greyScale = 1 - Overdoneness;
        color = materials[0].GetColor("_FaceColor");
        materials[0].SetColor("_FaceColor", new Color(greyScale, greyScale, greyScale));
    }
}
