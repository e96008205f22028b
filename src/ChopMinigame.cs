/*
 * Runs a chopping minigame on a word. Cook loads the starting text into ChopText, and each Chop
 * call inserts one space into it. After the word's length minus one chops, it reports success
 * through ReturnTransformedIngredient and clears itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChopMinigame : Minigame
{
    public Text ChopText;
    private bool win;
    private bool lose;
    private GameObject winText;
    private GameObject loseText;

    private int chopIndex = 1;
    private int numChops = 0;
    /// <summary>
    /// While no word is loaded, int.MaxValue means Chop can never reach a win.
    /// </summary>
    private int winChops = int.MaxValue;
    private bool initialized = false;

    // Start is called before the first frame update
    void Start()
    {
        winText = transform.Find("Canvas").transform.Find("WinText").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        winText.SetActive(win);
    }

    public void Chop()
    {
        if (!initialized)
        {
            return;
        }

        // A space is inserted at chopIndex. The two increments then step past the new space and
        // the next letter, so "Egg" becomes "E gg" and then "E g g".
        string chopped = ChopText.text.Substring(0, chopIndex) + " " + ChopText.text.Substring(chopIndex);
        ChopText.text = chopped;
        chopIndex++;
        chopIndex++;
        numChops++;

        if (numChops >= winChops)
        {
            // win stays true after reset, so Update keeps the win text shown until the next Cook
            // clears it.
            win = true;
            ReturnTransformedIngredient(true);
            reset();
        }
    }

    private void reset()
    {
        initialized = false;
        ChopText.text = "";
        chopIndex = 1;
        numChops = 0;
        winChops = int.MaxValue;
    }

    public override void Cook(string word, System.Action<string, bool> callback)
    {
        win = false;
        reset();
        base.Cook(word, callback);
        ChopText.text = startingIngredient;

        // For "Egg" this is 2, so the second Chop wins.
        winChops = word.Length - 1;
        initialized = true;
    }
}
