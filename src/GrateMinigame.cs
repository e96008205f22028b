/*
 * Runs a grating minigame on the food label that Cook fills with the uppercased word. While the
 * food is dragged, the cursor over the left detector lowercases the label's first letter, and the
 * cursor over the right detector strips that lowered letter off as a spawned grated letter.
 * Emptying the label sets win, reports success and clears the spawned letters; win then blocks
 * further hits until the next Cook. Cook and reset use references found in Start, so Start must
 * run first.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GrateMinigame : Minigame {
    public GameObject GratedLetter;

    private Collider2D leftDetector;
    private Collider2D rightDetector;
    private GameObject gratedLetterSpawn;

    private GrateFood grateFood;
    private Vector3 grateFoodStartPos;
    private TextMeshPro grateFoodTMP;

    private GameObject winText;

    private List<GameObject> gratedLetters = new List<GameObject>();

    private bool win;
    
    /// <summary>
    /// Each side's flag is set when that side fires and cleared when the other side fires, so
    /// repeated passes over one detector count only once until the other detector is reached.
    /// </summary>
    private bool leftCooldown;
    private bool rightCooldown;

    // Start is called before the first frame update
    void Start() {
        leftDetector = transform.Find("LeftDetector").GetComponent<Collider2D>();
        rightDetector = transform.Find("RightDetector").GetComponent<Collider2D>();
        grateFood = transform.Find("GrateFood").GetComponent<GrateFood>();
        grateFoodStartPos = grateFood.transform.position;
        grateFoodTMP = transform.Find("GrateFood").Find("GrateFoodTMP").GetComponent<TextMeshPro>();
        gratedLetterSpawn = transform.Find("GratedLetterSpawn").gameObject;
        winText = transform.Find("Canvas").transform.Find("WinText").gameObject;
    }

    // Update is called once per frame
    void Update() {
        // This runs before the early return, so the win text keeps following win: it shows from
        // the frame after a win and hides once Cook clears the flag.
        winText.SetActive(win);

        if (win) {
            return;
        }

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (!leftCooldown && grateFood.isDragging && leftDetector.OverlapPoint(mousePos)) {
            Debug.Log("left");

            leftCooldown = true;
            rightCooldown = false;
            hitLeft();
        }

        if (!rightCooldown && grateFood.isDragging && rightDetector.OverlapPoint(mousePos)) {
            Debug.Log("right");

            rightCooldown = true;
            leftCooldown = false;
            hitRight();
        }
    }

    void spawnGratedLetter(string letter) {
        Vector3 offset = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0);
        GameObject gratedLetterObj = Instantiate(GratedLetter, gratedLetterSpawn.transform.position + offset, Quaternion.identity);
        gratedLetterObj.GetComponent<TextMeshPro>().text = letter;
        gratedLetters.Add(gratedLetterObj);
    }

    void hitLeft() {
        if (win || grateFoodTMP.text.Length == 0) {
            return;
        }

        string firstLetter = grateFoodTMP.text.Substring(0, 1);
        // Only the case of the first letter changes, e.g. "CHEESE" becomes "cHEESE".
        grateFoodTMP.text = firstLetter.ToLower() + grateFoodTMP.text.Substring(1);
    }

    void hitRight() {
        if (win || grateFoodTMP.text.Length == 0) {
            return;
        }

        string firstLetter = grateFoodTMP.text.Substring(0, 1);
        // A right hit only counts after a left hit has lowered the first letter: "cHEESE" spawns
        // "c" and leaves "HEESE", while "HEESE" is ignored.
        if (firstLetter != firstLetter.ToLower()) {
            return;
        }

        spawnGratedLetter(firstLetter);

        string rest = grateFoodTMP.text.Substring(1);

        grateFoodTMP.text = rest;

        if (grateFoodTMP.text.Length == 0) {
            win = true;
            ReturnTransformedIngredient(true);
            reset();
        }
    }

    public override void Cook(string word, System.Action<string, bool> callback) {
        win = false;
        reset();
        base.Cook(word, callback);
        grateFoodTMP.text = startingIngredient;
    }

    private void reset() {
        leftCooldown = false;
        rightCooldown = false;
        foreach (GameObject letter in gratedLetters) {
            Destroy(letter);
        }
        gratedLetters = new List<GameObject>();
        grateFood.transform.position = grateFoodStartPos;
    }
}
