/*
 * Sets up the game and runs its screens. On Start it finds the three text panels, starts every
 * room, hooks up navigation links and shows the title screen. GoToScreen swaps screens and renders
 * the intro, main or end text. Clicks on ingredient links begin a drag. On drag end, a UI raycast
 * decides the result: dropping a room ingredient on the inventory adds it, and dropping an
 * inventory ingredient on the room starts that room's minigame. The minigame's callback then adds
 * the processed result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using TMPro;

/// <summary>
/// Handles the setting up of the game and core game functionality
/// </summary>
public class WelvavelGameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that each InteractiveTextController can find it from its own Start and
    /// register.
    /// </summary>
    public static WelvavelGameController Instance { get; private set; }

    private TMP_Text navRender;
    private TMP_Text playerInventoryRender;
    private TMP_Text roomRender;

    /// <summary>
    /// Compared with PlayerInventory to choose the ending.
    /// </summary>
    public Recipe TargetRecipe { get; set; } = new RicePorridge();

    private WelvavelGameTest gameTest = new WelvavelGameTest();

    /// <summary>
    /// Keyed by Ingredient equality, so the same ingredient with different qualifiers counts as
    /// separate entries.
    /// </summary>
    private Dictionary<Ingredient, int> PlayerInventory = new Dictionary<Ingredient, int>();


    /// <summary>
    /// Non-null while a drag is in progress. It holds the text being dragged and blocks new drags.
    /// </summary>
    private InteractiveTextController currentDragText;


    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only sees active objects, so these panels must be active when Start
        // runs.
        navRender = GameObject.Find("NavRender").GetComponent<TMP_Text>();
        playerInventoryRender = GameObject.Find("PlayerInventoryRender").GetComponent<TMP_Text>();
        roomRender = GameObject.Find("RoomRender").GetComponent<TMP_Text>();

        foreach (var room in gameTest.Rooms)
        {
            // Every room is started up front, not only the current one.
            room.Start();
        }

        // Runs before GoToScreen hides the other screens, since its GameObject.Find calls need
        // those screens active.
        RegisterMainNavLinks();

        GoToScreen(GameScreen.Title);

    }

    private void RenderMain()
    {
        navRender.text = gameTest.RenderNav();
        RenderPlayerInventory();
        roomRender.text = gameTest.RenderCurrentRoom();
    }

    private void RenderIntroScreen()
    {
        // FindObjectsOfTypeAll also returns inactive objects, which is needed because GoToScreen
        // may have hidden this screen.
        TMP_Text introText = ((IntroScreenController[])Resources.FindObjectsOfTypeAll(typeof(IntroScreenController)))[0].gameObject.transform.Find("IntroMainText").GetComponent<TMP_Text>();
        string fillinText = 
            "It’s been 6 months since Ba Ngoai passed ... " +
            "I miss her cooking. I miss her so much." +
            "\n\nLife is really tough right now. " +
            "If only I could have some of Ba Ngoai {0}." +
            "Maybe I can try to make it." +
            "\n\n{1}" + 
            "\n\nBut there are more ingredients missing...";

        // {0} gets the lowercased AltName, for example "rice porridge", and {1} gets the hint.
        introText.text = string.Format(fillinText, TargetRecipe.AltName.ToLower(), TargetRecipe.HintDescription);
    }

    private void RenderEndScreen()
    {
        var missingIngredients = TargetRecipe.GetMissingIngredients(PlayerInventory);
        // Success means no required ingredient is short.
        bool success = missingIngredients.Count <= 0;

        TMP_Text endText = ((EndScreenController[])Resources.FindObjectsOfTypeAll(typeof(EndScreenController)))[0].gameObject.transform.Find("IntroMainText").GetComponent<TMP_Text>();
        string doneText = 
            "I’m done cooking! Let’s give it a try." +
            "\n.\n.\n.\n";

        string failText = 
            "Hm... somehow, it tastes off." +
            "\n\n{1}"+
            "\nThis is not my grandmother’s {0}, but it’s kinda tasty?";

        string successText = 
            "{0}" +
            "\n\nI feel just a little bit closer to her now.";

        string missingIngredientText = "";
        // Each missing key must exist in the descriptions, otherwise the indexer throws
        // KeyNotFoundException.
        if (TargetRecipe.MissingIngredientDescriptions != null)
        {
            var stringIngredient = missingIngredients.Select(kvp => TargetRecipe.MissingIngredientDescriptions[kvp.Key]);
            missingIngredientText = "It seems to be " + string.Join(", ", stringIngredient.ToArray()) + ".\n";
        }
        else 
        {
            // Default if no additional text exists yet
            foreach(var kvp in missingIngredients)
            {
                // Fallback lines read like "Garlic (qualifier) 1", showing the shortfall count.
                missingIngredientText += $"{kvp.Key.ToString()} {kvp.Value}\n";
            }
        }

        // The failure text gets the lowercased AltName as {0} and the missing list as {1}.
        string endString = doneText + (success ? string.Format(successText, TargetRecipe.WinDescription) : string.Format(failText, TargetRecipe.AltName.ToLower(), missingIngredientText));
        endText.text = endString;
    }

    /// <summary>
    /// Handles clearing the current and switching to a new game screen
    /// </summary>
    /// <param name="screen"></param>
    public void GoToScreen(GameScreen screen)
    {
        // Uses FindObjectsOfTypeAll so that screens already hidden can still be found and shown
        // again.
        var titlescreen = ((TitleScreenController[])Resources.FindObjectsOfTypeAll(typeof(TitleScreenController)))[0].gameObject;
        var introscreen = ((IntroScreenController[])Resources.FindObjectsOfTypeAll(typeof(IntroScreenController)))[0].gameObject;
        var mainscreen = ((MainScreenController[])Resources.FindObjectsOfTypeAll(typeof(MainScreenController)))[0].gameObject;
        var endScreen = ((EndScreenController[])Resources.FindObjectsOfTypeAll(typeof(EndScreenController)))[0].gameObject;
        // Finds only active minigames, which are the only ones that need hiding.
        var minigames = FindObjectsOfType(typeof(Minigame));

        bool titleScreenActive = false;
        bool introScreenActive = false;
        bool mainScreenActive = false;
        bool endScreenActive = false;

        switch (screen)
        {
            case GameScreen.Title:
                {
                    titleScreenActive = true;
                    break;
                }
            case GameScreen.Intro:
                {
                    introScreenActive = true;
                    RenderIntroScreen();
                    break;
                }
            case GameScreen.End:
                {
                    endScreenActive = true;
                    RenderEndScreen();
                    break;
                }
            case GameScreen.Main:
                {
                    mainScreenActive = true;
                    // Entering the main screen always empties the inventory, so navigating back to
                    // it restarts the run.
                    PlayerInventory.Clear();
                    // Enters the room that was current before the switch, index 0 on the first
                    // visit.
                    gameTest.CurrentRoom.OnEnterRoom();
                    RenderMain();
                    break;
                }
            // Any unknown value falls back to the title screen.
            default:
                {
                    titleScreenActive = true;
                    break;
                }
        }

        // Disable all minigames
        foreach(Minigame minigame in minigames)
        {
            minigame.gameObject.SetActive(false);
        }

        // Enable target screen
        titlescreen.SetActive(titleScreenActive);
        introscreen.SetActive(introScreenActive);
        mainscreen.SetActive(mainScreenActive);
        endScreen.SetActive(endScreenActive);
    }

    /// <summary>
    /// Called by each InteractiveTextController from its Start, so every clickable text reports
    /// clicks and drag ends here.
    /// </summary>
    public void RegisterTextLink(InteractiveTextController textController)
    {
        textController.TextClickedEvent += HandleTextClickedEvent;
        textController.TextDragEndedEvent += HandleTextDragEndedEvent;
    }

    public void RegisterMainNavLinks()
    {
        // These nav texts also register through RegisterTextLink. Their "mainnav_" ids match
        // neither prefix in HandleTextClickedEvent, so only this handler acts on them.
        GameObject.Find("TitleScreen").transform.Find("IntroNavText").GetComponent<InteractiveTextController>().TextClickedEvent += HandleMainNavLinkClicked;
        GameObject.Find("IntroScreen").transform.Find("IntroNavText").GetComponent<InteractiveTextController>().TextClickedEvent += HandleMainNavLinkClicked;
        GameObject.Find("MainGame").transform.Find("MainNavText").GetComponent<InteractiveTextController>().TextClickedEvent += HandleMainNavLinkClicked;
        GameObject.Find("EndScreen").transform.Find("IntroNavText").GetComponent<InteractiveTextController>().TextClickedEvent += HandleMainNavLinkClicked;
    }

    private void HandleMainNavLinkClicked(object sender, InteractiveTextClickEventArgs e)
    {
        // Ids that do not match any case are ignored.
        switch (e.LinkId)
        {
            case "mainnav_title":
                {
                    GoToScreen(GameScreen.Title);
                    break;
                }
            case "mainnav_intro":
                {
                    GoToScreen(GameScreen.Intro);
                    break;
                }
            case "mainnav_main":
                {
                    GoToScreen(GameScreen.Main);
                    break;
                }
            case "mainnav_end":
                {
                    GoToScreen(GameScreen.End);
                    break;
                }        }
    }

    private void HandleTextClickedEvent(object sender, InteractiveTextClickEventArgs e)
    {
        // A click that arrives during a drag does not start a second one.
        if (currentDragText != null)
        {
            return;
        }
        if (e.LinkId.StartsWith(Ingredient.Delimiter))
        {

            // The drag moves the whole visible link text, from its first character for
            // e.Text.Length characters.
            currentDragText = e.Controller;
            currentDragText.BeginDrag(e.CharIndex, e.Text.Length);
        }
        if (e.LinkId.StartsWith("room_"))
        {
            // Drops the five characters of "room_"; GoToRoom then matches the rest regardless of
            // case.
            string roomname = e.LinkId.Substring(5);
            gameTest.GoToRoom(roomname);
            RenderMain();

            Debug.LogFormat("Navigate to '{0}'", e.Text);
        }
    }

    private void HandleTextDragEndedEvent(object sender, System.EventArgs e)
    {
        // The controller ends the drag before it reads the new click, so LastClickedLink still
        // holds the link that started the drag.
        Ingredient.LinkToIngredient(currentDragText.LastClickedLink.GetLinkID(), out var ingredient, out var amount);

        // A UI raycast at the release point finds which panels lie under the cursor.
        var pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = Input.mousePosition;

        var hitObjects = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, hitObjects);
        foreach (var result in hitObjects)
        {
            // Dragging into the player inventory, adding it
            if (result.gameObject == playerInventoryRender.gameObject && currentDragText.gameObject == roomRender.gameObject)
            {
                if (!PlayerInventory.ContainsKey(ingredient))
                {
                    PlayerInventory[ingredient] = 0;
                }

                PlayerInventory[ingredient] += amount;
                RenderPlayerInventory();
            }

            // Dragging into the room minigame, doing the minigame
            if (result.gameObject == roomRender.gameObject && currentDragText.gameObject == playerInventoryRender.gameObject)
            {
                gameTest.CurrentRoom.Minigame.Cook(ingredient.Name, (string ingredientString, bool success) => 
                {
                    // CurrentRoom is read when the callback runs, not at the time of the drop.
                    var processedIngredient = success ? ingredient.AddQualifier(gameTest.CurrentRoom.MinigameSuccessQualifier) : ingredient.AddQualifier(gameTest.CurrentRoom.MinigameFailQualifier);
                    
                    AddToPlayerInventory(processedIngredient, 1);
                });
            }
        }

        // Cleared after every drag end, whether or not anything was hit.
        currentDragText = null;
    }

    public void AddToPlayerInventory(Ingredient i, int amount)
    {
        if (!PlayerInventory.ContainsKey(i))
        {
            PlayerInventory[i] = 0;
        }

        PlayerInventory[i] += amount;
        RenderPlayerInventory();
    }

    public void RenderPlayerInventory()
    {
        // Each entry is written as a link carrying its count, so inventory items can be clicked
        // and dragged in turn.
        string rendStr = "I have:\n";
        foreach(var kvp in PlayerInventory)
        {
            rendStr += kvp.Key.Render(kvp.Value) + "\n";
        }

        playerInventoryRender.text = rendStr;
    }
}
