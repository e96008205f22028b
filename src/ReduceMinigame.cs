/*
 * Runs a reduction minigame: Cook lays out one ReduceLetter per non-space character of the
 * uppercased word, each given the pan collider, plus five letters spelling WATER. Each frame,
 * Update hides water letters that touch the out detector. It loses once any letter's overdoneness
 * reaches FailOverdoneness, and wins once all water is out, every letter has reached WinDoneness
 * and WinSeconds of real time have passed. Either result reports once through the base class, and
 * reset destroys all spawned letters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReduceMinigame : Minigame {
    public ReduceLetter ReduceLetterPrefab;
    public GameObject WaterLetterPrefab;

    public float CHAR_WIDTH = 2.5f;

    public float FailOverdoneness = 0.5f;

    public float WinDoneness = 0.9f;
    public float WinSeconds = 6;

    private List<ReduceLetter> letters = new List<ReduceLetter>();
    private List<GameObject> waterLetters = new List<GameObject>();
    private Vector3 cursorPos;

    private bool win;

    private bool lose;

    private bool initialized;

    private float ingredientAddedTime;

    private GameObject winText;
    private GameObject loseText;

    private Collider2D panCollider;
    private Collider2D waterOutCollider;

    // Start is called before the first frame update
    void Start() {
        cursorPos = transform.Find("CursorStart").position;
        winText = transform.Find("Canvas").transform.Find("WinText").gameObject;
        loseText = transform.Find("Canvas").transform.Find("LoseText").gameObject;
        panCollider = transform.Find("Walls").transform.Find("Pan").GetComponent<Collider2D>();
        waterOutCollider = transform.Find("WaterOutDetector").GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update() {
        if (win || lose || !initialized) {
            return;
        }

        // With no letters the starting values stand, so a word of only spaces can never lose and
        // passes the doneness test at once.
        float maxOverdoneness = 0;
        float minDoneness = 1;
        foreach (ReduceLetter letter in letters) {
            maxOverdoneness = Mathf.Max(maxOverdoneness, letter.Overdoneness);
            minDoneness = Mathf.Min(minDoneness, letter.Doneness);
        }

        bool allWatersOut = true;
        foreach (GameObject waterLetter in waterLetters) {
            // A hidden water letter stays hidden, so each water letter only needs to touch the
            // detector once.
            if (waterLetter.GetComponent<BoxCollider2D>().IsTouching(waterOutCollider)) {
                waterLetter.SetActive(false);
            }
            
            if (allWatersOut && waterLetter.activeSelf) {
                allWatersOut = false;
            }
        }

        // realtimeSinceStartup ignores Time.timeScale, so the WinSeconds wait runs on wall time
        // even when timeScale is lowered.
        lose = !win && maxOverdoneness >= FailOverdoneness;
        // The time condition counts from Cook.
        win = !lose && allWatersOut && minDoneness >= WinDoneness && Time.realtimeSinceStartup - ingredientAddedTime >= WinSeconds;

        // reset clears win, lose and initialized, so later frames return before these calls, and
        // the result text stays shown until the first Update after the next Cook.
        winText.SetActive(win);
        loseText.SetActive(lose);

        if (win) {
            ReturnTransformedIngredient(true);
            reset();
        }

        if (lose) {
            ReturnTransformedIngredient(false);
            reset();
        }
    }

    public override void Cook(string word, System.Action<string, bool> callback) {
        reset();
        base.Cook(word, callback);
        ingredientAddedTime = Time.realtimeSinceStartup;
        
        foreach (char letter in startingIngredient) {
            if (char.IsWhiteSpace(letter)) {
                // Don't generate space characters
            }
            else {
                ReduceLetter spawnedLetter = Instantiate(ReduceLetterPrefab, cursorPos, Quaternion.identity, transform);
                spawnedLetter.PanCollider = panCollider;
                spawnedLetter.GetComponent<TMPro.TMP_Text>().text = letter.ToString();
                letters.Add(spawnedLetter);
            }

            // Whitespace still advances the cursor, so "HOT DOG" with CHAR_WIDTH 2.5 places D at
            // CursorStart x + 10 rather than 7.5.
            cursorPos.x += CHAR_WIDTH;
        }

        Vector3 waterCursor = transform.Find("WaterCursorStart").position;

        string water = "WATER";
        foreach (char letter in water) {
            GameObject spawnedLetter = Instantiate(WaterLetterPrefab, waterCursor, Quaternion.identity, transform);
            spawnedLetter.GetComponent<TMPro.TMP_Text>().text = letter.ToString();
            waterLetters.Add(spawnedLetter);
            waterCursor.x += CHAR_WIDTH;
        }

        initialized = true;
    }

    private void reset() {
        win = false;
        lose = false;
        initialized = false;
        cursorPos = transform.Find("CursorStart").position;
        foreach (GameObject letter in waterLetters) {
            Destroy(letter);
        }
        waterLetters = new List<GameObject>();
        foreach (ReduceLetter letter in letters) {
            Destroy(letter.gameObject);
        }
        letters = new List<ReduceLetter>();
    }
}
