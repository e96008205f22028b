/*
 * Tracks how cooked one letter is. Each physics step adds doneness at the pan rate while touching
 * PanCollider and at the floating rate otherwise; once doneness reaches 1, further time goes into
 * overdoneness, capped at 1. Each frame, doneness fades the second material and widens both faces,
 * while overdoneness darkens the first material toward black.
 */
using UnityEngine;

public class ReduceLetter : MonoBehaviour {
    public float PanDonenessPerSecond = 0.5f;
    public float FloatingDonenessPerSecond = 0.05f;
    public float KineticVelocityThreshold = 0.4f;

    public float Doneness;
    public float Overdoneness;

    public Collider2D PanCollider;

    private Collider2D myCollider;
    
    // Start is called before the first frame update
    void Start() {
        myCollider = this.gameObject.GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void FixedUpdate() {
        float dPerSec = PanCollider != null && myCollider.IsTouching(PanCollider) ? PanDonenessPerSecond : FloatingDonenessPerSecond;

        // With the default pan rate and a 0.02 s step, delta is 0.01, so a letter kept on the pan
        // goes from 0 to done in about 100 steps, or 2 s.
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

        materials[0].SetFloat("_FaceDilate", Mathf.Lerp(0.0f, 0.6f, Doneness));
        materials[1].SetFloat("_FaceDilate", Mathf.Lerp(0.0f, 0.6f, Doneness));
    }
}
