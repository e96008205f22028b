/*
 * Turns each typed line into pointer moves, button presses, script calls, dropdown choices or
 * typed text, then runs frames of PlayerLoop so the scripts react before the screen is printed.
 * Run picks the action from the first word. Glide, Press and Frames set the pointer and button in
 * Input and step the loop, whose clock advances Time.fixedDeltaTime each frame. Screen rebuilds a
 * character grid for each active Graphic, from its TextMeshPro mesh or from a plain Text's lines,
 * and prints it with each row's world y.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the host's part: the player's pointer and button from typed commands, the frames that
/// pass, and what the screen shows.
/// </summary>
public static class Commands
{
    public const string Help = "commands: mouse X Y [S] | click | down | up | wait S | send OBJECT METHOD | select OBJECT N | type NAME TEXT";

    public static void Run(string line)
    {
        // RemoveEmptyEntries lets any run of spaces separate words. A command short of arguments,
        // such as "mouse 5", throws when it reads the missing word, and the host reports the
        // error.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "mouse":
                // "mouse 10 5 0.1" glides from the current pointer to (10, 5) over round(0.1 /
                // 0.02) = 5 frames. With no third word the seconds are 0 and the pointer arrives
                // in one frame.
                Glide(new Vector3(Number(words[1]), Number(words[2]), 0), words.Length > 3 ? Number(words[3]) : 0);
                break;
            case "click":
                // Two frames: GetMouseButtonDown is true on the first, and GetMouseButton is false
                // again on the second.
                Press(true);
                Press(false);
                break;
            case "down":
                Press(true);
                break;
            case "up":
                Press(false);
                break;
            case "wait":
                Frames(Number(words[1]));
                break;
            case "send":
                // As a UI button calls a public method of the object's scripts.
                foreach (var script in GameObject.Find(words[1]).GetComponents<MonoBehaviour>())
                {
                    // GetMethod with no parameter types matches only a public method that takes no
                    // arguments. Scripts without such a method are skipped by the null check.
                    script.GetType().GetMethod(words[2], System.Type.EmptyTypes)?.Invoke(script, null);
                }
                // One frame lets the scripts react to the call before the screen is read.
                PlayerLoop.RunFrame();
                break;
            case "select":
                GameObject.Find(words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                PlayerLoop.RunFrame();
                break;
            case "type":
                // The text is every word after the name, joined again with single spaces, so
                // repeated spaces in the input collapse to one.
                Type(words[1], string.Join(" ", words.Skip(2)));
                break;
            default:
                throw new ArgumentException(Help);
        }
    }

    /// <summary>Every active text: its object's name, where it sits, and its rows as drawn.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (UnityEngine.UI.Graphic graphic in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Graphic)))
        {
            // Cells are keyed by column and row, with rows counting downward; a later character in
            // the same cell replaces the earlier one.
            var cells = new Dictionary<(int column, int row), char>();
            if (graphic is TMP_Text text)
            {
                var vertices = text.mesh.vertices;
                var characters = text.textInfo.characterInfo;
                for (int i = 0; i < characters.Length && i < text.maxVisibleCharacters; i++)
                {
                    var bottomLeft = vertices[characters[i].vertexIndex];
                    var topRight = vertices[characters[i].vertexIndex + 2];
                    // vertexIndex is read as the glyph's bottom-left corner and vertexIndex + 2 as
                    // its top-right. The cell is their midpoint, rounded half to even, with y
                    // negated so rows count downward. A glyph from x 3 to 4 and y -1 to 0 lands in
                    // column 4 (3.5 rounds to 4) and row 0 (0.5 rounds to 0).
                    var cell = ((int)Math.Round((bottomLeft.x + topRight.x) / 2), (int)Math.Round(-(bottomLeft.y + topRight.y) / 2));
                    if (!char.IsControl(characters[i].character))
                    {
                        cells[cell] = characters[i].character;
                    }
                }
            }
            else if (graphic is UnityEngine.UI.Text plain)
            {
                var rows = plain.text.Split('\n');
                for (int row = 0; row < rows.Length; row++)
                {
                    for (int column = 0; column < rows[row].Length; column++)
                    {
                        cells[(column, row)] = rows[row][column];
                    }
                }
            }

            var position = graphic.transform.position;
            // left is the smallest column, or 0 when no column is negative or there are no cells.
            // Rows are shifted right by -left, and the header's x is moved by left to match.
            int left = Math.Min(0, cells.Keys.Select(c => c.column).DefaultIfEmpty().Min());
            screen.AppendLine(FormattableString.Invariant($"{graphic.gameObject.name} at ({position.x + left:0.##}, {position.y:0.##})"));
            foreach (var row in cells.Keys.Select(c => c.row).Distinct().OrderBy(r => r))
            {
                var shown = cells.Where(c => c.Key.row == row).ToList();
                var rowText = new char[shown.Max(c => c.Key.column) - left + 1];
                Array.Fill(rowText, ' ');
                shown.ForEach(c => rowText[c.Key.column - left] = c.Value);
                // The label is the row's world y, position.y - row, right-aligned in six places: a
                // text at y 30 prints its third row as 28.
                screen.AppendLine(FormattableString.Invariant($"{position.y - row,6:0.##} | {new string(rowText).TrimEnd()}"));
            }
        }
        return screen.ToString();
    }

    private static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs the frames of that many seconds.</summary>
    private static void Frames(float seconds)
    {
        // "wait 1" runs round(1 / 0.02) = 50 frames; "wait 0" runs none.
        for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>Moves the pointer in a straight line over the seconds, one frame without them.</summary>
    private static void Glide(Vector3 target, float seconds)
    {
        var start = Input.mousePosition;
        int frames = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
        for (int i = 1; i <= frames; i++)
        {
            var t = (float)i / frames;
            Input.SetPointer(new Vector3(start.x + (target.x - start.x) * t, start.y + (target.y - start.y) * t, 0));
            PlayerLoop.RunFrame();
        }
    }

    private static void Press(bool pressed)
    {
        // Each press gets its own frame, and Input.EndFrame clears the down edge at the end of it.
        Input.SetButton(pressed);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Feeds the text a character at a time through the field's validator, as an input field does:
    /// the validator appends to the field's text and moves the caret.
    /// </summary>
    private static void Type(string name, string typed)
    {
        var field = GameObject.Find(name).GetComponent<TMP_Text>();
        var text = field.text;
        // The caret starts after the existing text.
        var caret = text.Length;
        foreach (var ch in typed)
        {
            // A name missing from Scene.Validators throws KeyNotFoundException. Each character
            // goes in with the running text and caret, and the validator decides what is kept.
            Scene.Validators[name].Validate(ref text, ref caret, ch);
        }
        field.text = text;
        PlayerLoop.RunFrame();
    }
}
