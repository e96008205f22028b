/*
 * Runs a sauté minigame: Cook lays out one SauteeLetter per non-space character of the uppercased
 * word. Each frame, Update loses once any letter's overdoneness reaches FailOverdoneness, or wins
 * once every letter has reached WinDoneness and WinSeconds of scaled game time have passed since
 * Cook. Either result reports once through the base class and destroys the letters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SauteeMinigame : Minigame {
    public SauteeLetter SauteeLetterPrefab;

    public float CHAR_WIDTH = 2.5f;

    public float FailOverdoneness = 0.5f;

    public float WinDoneness = 0.9f;
    public float WinSeconds = 6;

    private List<SauteeLetter> letters = new List<SauteeLetter>();
    private Vector3 cursorPos;

    private bool win;

    private bool lose;

    private bool initialized;

    private GameObject winText;
    private GameObject loseText;

    private float ingredientAddedTime;

    // Start is called before the first frame update
    void Start() {
        cursorPos = transform.Find("CursorStart").position;
        winText = transform.Find("Canvas").transform.Find("WinText").gameObject;
        loseText = transform.Find("Canvas").transform.Find("LoseText").gameObject;
    }

    // Update is called once per frame
    void Update() {
        // reset leaves win and lose set, so making these calls before the early return keeps the
        // result text shown until Cook clears both flags.
        winText.SetActive(win);
        loseText.SetActive(lose);

        if (win || lose || !initialized) {
            return;
        }

        float maxOverdoneness = 0;
        float minDoneness = 1;
        foreach (SauteeLetter letter in letters) {
            maxOverdoneness = Mathf.Max(maxOverdoneness, letter.Overdoneness);
            minDoneness = Mathf.Min(minDoneness, letter.Doneness);
        }

        Debug.Log(minDoneness.ToString() + $" {Time.time - ingredientAddedTime}");

        lose = !win && maxOverdoneness >= FailOverdoneness;
        // Time.time follows Time.timeScale, so the WinSeconds wait stretches when the game is
        // slowed. With the defaults, letters that are done at 2 s still wait until 6 s.
        win = !lose && minDoneness >= WinDoneness && Time.time - ingredientAddedTime >= WinSeconds;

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
        // The flags are cleared here because reset does not touch them, and Update would otherwise
        // keep returning early.
        win = false;
        lose = false;
        reset();
        base.Cook(word, callback);
        initialized = true;
        ingredientAddedTime = Time.time;
        foreach (char letter in startingIngredient) {
            if (char.IsWhiteSpace(letter)) {
                // Don't generate space characters
            }
            else {
                SauteeLetter spawnedLetter = Instantiate(SauteeLetterPrefab, cursorPos, Quaternion.identity, transform);
                spawnedLetter.GetComponent<TMPro.TMP_Text>().text = letter.ToString();
                letters.Add(spawnedLetter);
            }

            // Whitespace still advances the cursor, leaving a gap of one CHAR_WIDTH.
            cursorPos.x += CHAR_WIDTH;
        }
    }

    private void reset() {
        initialized = false;
        cursorPos = transform.Find("CursorStart").position;
        foreach (SauteeLetter letter in letters) {
            Destroy(letter.gameObject);
        }
        letters = new List<SauteeLetter>();
    }
}
