using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using TMPro;

/// <summary>
/// Event args passed to event methods on TextClickedEvent
/// </summary>
public class InteractiveTextClickEventArgs
{
    public InteractiveTextController Controller { get; private set; }
    public TMP_LinkInfo ClickedWord { get; private set; }
    public string LinkId
    {
        get
        {
            return ClickedWord.GetLinkID();
        }
    }

    public string Text
    {
        get
        {
            return ClickedWord.GetLinkText();
        }
    }

    public int CharIndex
    {
        get
        {
            return ClickedWord.linkTextfirstCharacterIndex;
        }
    }

    public InteractiveTextClickEventArgs(InteractiveTextController controller, TMP_LinkInfo clickedWord)
    {
        Controller = controller;
        ClickedWord = clickedWord;
    }
}

/// <summary>
/// Handles a single clickable textObject component, e.g. "{1} Black Pepper in bucket"
/// </summary>
[RequireComponent(typeof(TMP_Text))]
public class InteractiveTextController : MonoBehaviour
{
    /// <summary>
    /// -1 means no word is being dragged.
    /// </summary>
    private int currentCharIndex = -1;
    private int currentCharLength = 0;
	public bool IsDragging { get; private set; }

    private TMP_Text textObject;
    private WelvavelGameController gameController;

    private Vector3 dragStartLocation;

    public delegate void InteractiveTextClickedEventHandler(object sender, InteractiveTextClickEventArgs e);
    public event InteractiveTextClickedEventHandler TextClickedEvent;

    public event System.EventHandler TextDragEndedEvent;

    public TMP_LinkInfo LastClickedLink { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        textObject = GetComponent<TMP_Text>();
        gameController = WelvavelGameController.Instance;
        gameController.RegisterTextLink(this);
    }

    // Update is called once per frame
    void Update()
    {
        // During a drag, the next mouse press drops the word. That same frame can then also report
        // a link click.
        if (IsDragging && Input.GetMouseButtonDown(0))
        {
            EndDrag();
        }
        else if(IsDragging && currentCharIndex != -1)
        {
            var dragOffset = Input.mousePosition - dragStartLocation;
            SetWordOffset(textObject, currentCharIndex, currentCharLength, dragOffset);
        }

		// Runs after drag handling, so the click that ends a drag is seen as a new click only once
		// currentDragText is cleared.
		if (GetClickedLink(out var link))
		{
			LastClickedLink = link;
			var args = new InteractiveTextClickEventArgs(this, link);
			TextClickedEvent?.Invoke(this, args);
		}
	}

	private bool GetClickedLink(out TMP_LinkInfo link)
	{
		link = new TMP_LinkInfo();

		if (Input.GetMouseButtonDown(0))
		{
			var linkIndex = TMP_TextUtilities.FindIntersectingLink(textObject, Input.mousePosition, null);
			// Link info is copied out here, so LastClickedLink stays fixed as the text changes
			// later.
			link = linkIndex < 0 ? new TMP_LinkInfo() : textObject.textInfo.linkInfo[linkIndex];
			return linkIndex >= 0;
		}

		return false;
	}

	public void BeginDrag(int startCharIndex, int charLength)
    {
        IsDragging = true;
        currentCharIndex = startCharIndex;
        currentCharLength = charLength;
        dragStartLocation = Input.mousePosition;
    }

    public void EndDrag()
    {
        this.currentCharIndex = -1;
        this.currentCharLength = 0;
        IsDragging = false;

        // Geometry is restored before listeners run, so a handler that rerenders this text starts
        // from an unmoved mesh.
        ResetGeometry(textObject);

        TextDragEndedEvent?.Invoke(this, new System.EventArgs());
    }

    private void ResetGeometry(TMP_Text textObject)
    {
        var textInfo = textObject.textInfo;

        // Replace the expected meshInfo vertices since they were transformed earlier for geometric display
        // with the original texts vertices
        for (var i = 0; i < textInfo.meshInfo.Length; i++)
        {
            var vertices = textInfo.meshInfo[i].vertices;
            // Each pass overwrites the mesh vertices, so with more than one material only the last
            // material's vertices remain.
            textObject.mesh.vertices = vertices;
        }

        // Reforce the mesh to update before the following animation
        textObject.ForceMeshUpdate();
    }

    private void SetCharacterLocation(TMP_Text textObject, int charIndex, Vector3[] vertices)
    {
        // IMPORTANT: Sets each character individual because there is the risk that C# reads the wrong character when
        // first reading (and extracting) from the meshInfo (even if the charIndex and vertexIndex are set one at a time)

        var vertexIndex = textObject.textInfo.characterInfo[charIndex].vertexIndex;
        var materialIndex = textObject.textInfo.characterInfo[charIndex].materialReferenceIndex;

        // Every TMP character is a quad with four vertices from vertexIndex.
        for (int j = 0; j < 4; j++)
        {
            // Just set the value from the provided set (should've already been read before this is called
            // that is the safest way)
            textObject.textInfo.meshInfo[materialIndex].vertices[vertexIndex + j] = vertices[j];
        }
    }

    private void SetWordOffset(TMP_Text textObject, int startCharIndex, int charLength, Vector3 offset)
    {
        // Offsets are added to freshly reset vertices each frame, so the word moves with the total
        // distance from the drag start, not a running sum.
        ResetGeometry(textObject);

        // Pre-caches the target vertices to apply using a internal catch-all
        // that is shared over all characters in the word length
        for (int i = 0; i < charLength; i++)
        {
            // Indexes assume the link's characters are contiguous in characterInfo from
            // startCharIndex.
            var realCharIndex = startCharIndex + i;
            var vertexIndex = textObject.textInfo.characterInfo[realCharIndex].vertexIndex;
            var materialIndex = textObject.textInfo.characterInfo[realCharIndex].materialReferenceIndex;

            var vertices = new Vector3[4];
            for (int j = 0; j < 4; j++)
            {
                var orig = textObject.textInfo.meshInfo[materialIndex].vertices[vertexIndex + j];
                vertices[j] = orig + offset;
            }

            SetCharacterLocation(textObject, realCharIndex, vertices);
        }

        // Mark the mesh as changed
        textObject.UpdateVertexData(TMP_VertexDataUpdateFlags.All);
    }

    private bool GetClickedWord(out string clickedWord, out int startCharIndex)
    {
        startCharIndex = -1;
        clickedWord = string.Empty;
        if (Input.GetMouseButtonDown(0))
        {
            // Get the intersecting word, if one was actually clicked 
            var wordIndex = TMP_TextUtilities.FindIntersectingLink(textObject, Input.mousePosition, null);
            if (wordIndex >= 0)
            {
                var wordInfo = textObject.textInfo.linkInfo[wordIndex];

                startCharIndex = wordInfo.linkTextfirstCharacterIndex;
                clickedWord = wordInfo.GetLinkText(); 
            }

            // -1 means nothing was clicked
            return wordIndex != -1;
        }
        return false;
    }

    IEnumerator RevealText(TMP_Text text, float charRevealDelay = 0.05f)
    {
        if (text != null)
        {
            // Get the total amount of characters
            int totalCharCount = text.textInfo.characterCount;
            int revealedCount = 0;
            // The <= lets the last step show every character; the count is of the shown characters,
            // tags left out.
            while (revealedCount <= totalCharCount)
            {
                // Reveal another character
                text.maxVisibleCharacters = revealedCount;
                yield return new WaitForSeconds(charRevealDelay);
                revealedCount++;
            }
        }
    }

    IEnumerator RepeatRevealText()
    {
        yield return RevealText(textObject);
        yield return new WaitForSeconds(2.0f);

        // Starts a new coroutine each cycle, looping until this object is disabled or destroyed.
        StartCoroutine(RepeatRevealText());
    }
}
