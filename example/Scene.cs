/*
 * Creates the scene's objects in a fixed order after PlayerLoop.Reset has emptied the previous
 * scene; the loop wakes and updates scripts in that creation order. Make places a named object at
 * a world position under an optional parent. Text, Link, Box, Letter and Canvas build on Make to
 * add sized text, link controllers, box colliders, prefab letters and hidden result texts. Private
 * script fields are filled by reflection, and each input field's validator is kept in Validators
 * under the field's object name for Commands.Type. Several names repeat (IntroNavText,
 * IntroMainText, CursorStart, Canvas), and GameObject.Find returns the first active object of a
 * name, so which screens are active decides what a lookup finds.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the game's scene as Unity loads it: every object the scripts find by name, with the
/// components and fields they read. Screen and world are one plane, one cell a character.
/// </summary>
public static class Scene
{
    /// <summary>The validator of each input field, by the field's object name.</summary>
    public static readonly Dictionary<string, TMP_InputValidator> Validators = new Dictionary<string, TMP_InputValidator>();

    public static void Build()
    {
        // Reset clears every object and coroutine, the clock and the pointer. Validators entries
        // are overwritten below under the same keys.
        PlayerLoop.Reset();
        // Made first, so its scripts are woken and started before those of the screens.
        Make("GameController", null, 0, 0).AddComponent<WelvavelGameController>();

        var title = Make("TitleScreen", null, 0, 0);
        title.AddComponent<TitleScreenController>();
        Link("IntroNavText", title, 0, 30, 20, 3, "WELVAVEL\n\n<link=mainnav_intro>[ Begin ]</link>");

        // Each story screen gets its own IntroMainText and IntroNavText children, so these screens
        // share those names with the title's IntroNavText.
        StoryScreen<IntroScreenController>("IntroScreen", "<link=mainnav_main>[ Go to the kitchen ]</link>");

        var main = Make("MainGame", null, 0, 0);
        main.AddComponent<MainScreenController>();
        Link("MainNavText", main, 0, 40, 20, 1, "<link=mainnav_end>[ Taste the dish ]</link>");
        Link("NavRender", main, 0, 38, 26, 9, "");
        Link("PlayerInventoryRender", main, 0, 28, 30, 16, "");
        Link("RoomRender", main, 30, 38, 50, 28, "");

        StoryScreen<EndScreenController>("EndScreen", "<link=mainnav_title>[ Back to the title ]</link>");

        // Placed at x 200 and made inactive, so the letters under it are neither run by the loop
        // nor drawn by Commands.Screen.
        var prefabs = Make("Prefabs", null, 200, 0);
        prefabs.SetActive(false);
        var gratedLetter = Letter("GratedLetter", prefabs);
        var waterLetter = Letter("WaterLetter", prefabs);
        // The reduce and sautee letters are kept as their script components; Instantiate on a
        // component returns the matching component of the copy.
        var reduceLetter = Letter("ReduceLetter", prefabs).AddComponent<ReduceLetter>();
        var sauteeLetter = Letter("SauteeLetter", prefabs).AddComponent<SauteeLetter>();

        var chop = Make("ChopMinigame", null, 40, 30).AddComponent<ChopMinigame>();
        chop.ChopText = Make("ChopText", chop.gameObject, 40, 30).AddComponent<UnityEngine.UI.Text>();
        chop.ChopText.size = new Vector2(20, 1);
        Canvas(chop.gameObject, "Chopped!", null);

        var grate = Make("GrateMinigame", null, 40, 20).AddComponent<GrateMinigame>();
        grate.GratedLetter = gratedLetter;
        // Colliders are centred on their position. The 8 by 2 food at x 36 spans x 32 to 40, and
        // the detectors at 50 and 60 span 49 to 51 and 59 to 61.
        Box("LeftDetector", grate.gameObject, 50, 30, 2, 6);
        Box("RightDetector", grate.gameObject, 60, 30, 2, 6);
        var food = Box("GrateFood", grate.gameObject, 36, 30, 8, 2);
        food.AddComponent<GrateFood>();
        Make("GrateFoodTMP", food, 33, 30).AddComponent<TextMeshPro>();
        Make("GratedLetterSpawn", grate.gameObject, 55, 22);
        Canvas(grate.gameObject, "Grated!", null);

        var reduce = Make("ReduceMinigame", null, 40, 20).AddComponent<ReduceMinigame>();
        reduce.ReduceLetterPrefab = reduceLetter;
        reduce.WaterLetterPrefab = waterLetter;
        Make("CursorStart", reduce.gameObject, 36, 22);
        Make("WaterCursorStart", reduce.gameObject, 36, 28);
        // Positions are world coordinates: Walls sits at (40, 20) and Pan at (50, 21), which is
        // stored relative to Walls as (10, 1).
        Box("Pan", Make("Walls", reduce.gameObject, 40, 20), 50, 21, 40, 2);
        Box("WaterOutDetector", reduce.gameObject, 70, 28, 2, 4);
        Canvas(reduce.gameObject, "Reduced!", "Burnt!");

        var sautee = Make("SauteeMinigame", null, 40, 20).AddComponent<SauteeMinigame>();
        sautee.SauteeLetterPrefab = sauteeLetter;
        // Both minigames have a child named CursorStart, here at y 24 and under reduce at y 22;
        // Transform.Find on each minigame finds its own.
        Make("CursorStart", sautee.gameObject, 36, 24);
        Canvas(sautee.gameObject, "Sauteed!", "Burnt!");

        Box("PlayerCircle", null, 0, 0, 2, 2).AddComponent<PlayerCircle>();

        // The demo scripts, off to one side.
        Text("DemoText", null, 100, 38, 30, 1, "Drag <link=demo>this</link> word").gameObject.AddComponent<TMP_DemoTest>();
        var dropdownText = Text("DropdownSample", null, 100, 34, 30, 3, "Choose, then press the button");
        var dropdownSample = dropdownText.gameObject.AddComponent<DropdownSample>();
        // DropdownSample's references are private, so Serialize writes them by reflection, as a
        // loaded scene would.
        Serialize(dropdownSample, "text", dropdownText);
        Serialize(dropdownSample, "dropdownWithoutPlaceholder", Make("DropdownWithoutPlaceholder", null, 100, 30).AddComponent<TMP_Dropdown>());
        var withPlaceholder = Make("DropdownWithPlaceholder", null, 100, 29).AddComponent<TMP_Dropdown>();
        // -1 leaves no option chosen at start.
        withPlaceholder.value = -1;
        Serialize(dropdownSample, "dropdownWithPlaceholder", withPlaceholder);
        Text("DigitInput", null, 100, 26, 20, 1, "");
        Validators["DigitInput"] = new TMP_DigitValidator();
        Text("PhoneInput", null, 100, 24, 20, 1, "");
        Validators["PhoneInput"] = new TMP_PhoneNumberValidator();
    }

    /// <summary>A screen of story text, written by the game, and a nav link below it.</summary>
    private static void StoryScreen<T>(string name, string navText) where T : MonoBehaviour, new()
    {
        var screen = Make(name, null, 0, 0);
        screen.AddComponent<T>();
        Text("IntroMainText", screen, 0, 36, 160, 14, "");
        Link("IntroNavText", screen, 0, 4, 25, 1, navText);
    }

    private static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    private static TextMeshProUGUI Text(string name, GameObject parent, float x, float y, float width, float height, string text)
    {
        var textObject = Make(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        textObject.size = new Vector2(width, height);
        textObject.text = text;
        return textObject;
    }

    private static void Link(string name, GameObject parent, float x, float y, float width, float height, string text)
    {
        Text(name, parent, x, y, width, height, text).gameObject.AddComponent<InteractiveTextController>();
    }

    private static GameObject Box(string name, GameObject parent, float x, float y, float width, float height)
    {
        var box = Make(name, parent, x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    private static GameObject Letter(string name, GameObject prefabs)
    {
        var letter = Box(name, prefabs, 200, 0, 1, 1);
        letter.AddComponent<TextMeshPro>();
        letter.AddComponent<Rigidbody2D>();
        letter.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        return letter;
    }

    /// <summary>The minigame's Canvas with its WinText and LoseText, hidden until the game shows them.</summary>
    private static void Canvas(GameObject minigame, string winText, string loseText)
    {
        var canvas = Make("Canvas", minigame, 40, 16);
        // Inactive at start, so neither Find nor Commands.Screen sees them until something sets
        // them active.
        Text("WinText", canvas, 40, 16, 10, 1, winText).gameObject.SetActive(false);
        if (loseText != null)
        {
            Text("LoseText", canvas, 40, 15, 10, 1, loseText).gameObject.SetActive(false);
        }
    }

    /// <summary>Sets a private serialized field, as a scene does.</summary>
    private static void Serialize(object script, string field, object value)
    {
        // Only non-public instance fields match. An unknown name makes GetField return null, and
        // SetValue then throws NullReferenceException.
        script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
    }
}
