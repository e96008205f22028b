/*
 * Lets the player click a TextMeshPro link and drag its characters with the mouse. Each frame,
 * Update asks GetClickedWord for a link under a fresh left click. A hit stores the link's first
 * character index, its text and the mouse position, and while the drag lasts SetWordOffset shifts
 * those characters by the mouse delta. A second click ends the drag, and ResetGeometry then
 * restores the mesh.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TMP_Text))]
public class TMP_DemoTest : MonoBehaviour
{
    /// <summary>
    /// -1 means no word is held; Update sets it back to -1 on every frame without a drag.
    /// </summary>
    private int currentCharIndex = -1;
    private string currentWord = "";
    private TMP_Text textObject;
    private bool dragEnabled = false;

    private Vector3 dragStartLocation;
    private List<Vector3> verticesOrigin;

    private void Start()
    {
        textObject = GetComponent<TMP_Text>();
    }

    private void Update()
    {
        string clickedWord;
        int startCharIndex;

        // Returns true only on the frame the left button goes down, so holding the button does not
        // re-pick.
        bool hitWord = GetClickedWord(out clickedWord, out startCharIndex);

        // A click during a drag only ends it; the word is still held then, so the same click
        // cannot start a new drag.
        if (Input.GetMouseButtonDown(0) && dragEnabled)
        {
            dragEnabled = false;
        }
        else if (currentCharIndex == -1 & hitWord)
        {
            // The offset is measured from this press position for the rest of the drag.
            dragEnabled = true;
            currentCharIndex = startCharIndex;
            currentWord = clickedWord;
            dragStartLocation = Input.mousePosition;
            Debug.LogFormat("Clicked on '{0}' (char index: {1})", clickedWord, currentCharIndex);
        }

        if(dragEnabled && currentCharIndex != -1)
        {
            Vector3 currentPos = Input.mousePosition;
            // For example, a press at (100,50) with the mouse now at (130,40) moves every vertex
            // of the word by (30,-10,0).
            Vector3 offset = currentPos - dragStartLocation;
            SetWordOffset(textObject, currentCharIndex, currentWord.Length, offset);
        }

        if(!dragEnabled)
        {
            // This runs on every idle frame, so the mesh is rebuilt even when nothing moved.
            currentCharIndex = -1;
            currentWord = "";
            ResetGeometry(textObject);
        }
    }

    private void ResetGeometry(TMP_Text textObject)
    {
        // ForceMeshUpdate regenerates textInfo and the mesh from the text, which drops vertex
        // edits; the loop first copies each material's meshInfo vertices onto the main mesh.
        TMP_TextInfo textInfo = textObject.textInfo;
        for (int i = 0; i < textInfo.meshInfo.Length; i++)
        {
            Vector3[] origVertices = textInfo.meshInfo[i].vertices;
            textObject.mesh.vertices = origVertices;
        }
        textObject.ForceMeshUpdate();
    }

    private void SetCharacterLocation(TMP_Text textObject, int charIndex, Vector3[] vertices)
    {
        // Each character owns four vertices starting at vertexIndex in its material's mesh, and
        // they are overwritten in place, so vertices needs at least four entries.
        int vertexIndex = textObject.textInfo.characterInfo[charIndex].vertexIndex;
        int materialIndex = textObject.textInfo.characterInfo[charIndex].materialReferenceIndex;

        for (int i = 0; i < 4; i++)
        {
            textObject.textInfo.meshInfo[materialIndex].vertices[vertexIndex + i] = vertices[i];
        }
    }

    private void SetWordOffset(TMP_Text textObject, int startCharIndex, int charLength, Vector3 offset)
    {
        // Reset the vertex positions to the original position.
        ResetGeometry(textObject);

        // Loop through each of the characters in the word and assign for new vertex positions based on the provided offset.
        for (int i = 0; i < charLength; i++)
        {
            // This assumes the link's characters sit consecutively in characterInfo from the
            // link's first index, for the length of the link text.
            int charIndex = startCharIndex + i;

            int vertexIndex = textObject.textInfo.characterInfo[charIndex].vertexIndex;
            int materialIndex = textObject.textInfo.characterInfo[charIndex].materialReferenceIndex;

            Vector3[] charVertices = new Vector3[4];
            for (int j = 0; j < 4; j++)
            {
                Vector3 origPos = textObject.textInfo.meshInfo[materialIndex].vertices[vertexIndex + j];
                // Adding the offset to freshly reset positions keeps the move absolute: each frame
                // places the word at its origin plus the current delta instead of stacking deltas.
                charVertices[j] = origPos + offset;
            }

            SetCharacterLocation(textObject, charIndex, charVertices);
        }

        // Pushes the edited meshInfo vertices to the rendered mesh; without this call the changes
        // stay only in textInfo.
        textObject.UpdateVertexData(TMP_VertexDataUpdateFlags.All);
    }

    bool GetClickedWord(out string clickedWord, out int charIndex)
    {
        charIndex = -1; 
        clickedWord = string.Empty;

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Input.mousePosition;

            // Returns -1 when the mouse hits no link.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(textObject, mousePos, null);

            if (linkIndex >= 0)
            {
                TMP_LinkInfo linkInfo = textObject.textInfo.linkInfo[linkIndex];

                // The link's first character index and visible text become the word that Update
                // drags.
                charIndex = linkInfo.linkTextfirstCharacterIndex;
                clickedWord = linkInfo.GetLinkText();
            }

            return linkIndex != -1;
        }

        return false;
    }

    IEnumerator RevealText(TMP_Text text, float charRevealDelay = 0.05f)
    {

        if (text != null)
        {
            // The count is read once, so text that changes during the reveal keeps the old total.
            int totalCharCount = text.textInfo.characterCount;
            int revealedCount = 0;

            // Because of <=, the loop ends with every character shown: for 3 characters it sets 0,
            // 1, 2 and 3, waiting charRevealDelay after each, about 0.2 s in total.
            while (revealedCount <= totalCharCount)
            {
                // Reveal Characters.
                text.maxVisibleCharacters = revealedCount;

                // Increment the amount of visible characters.
                revealedCount += 1;

                yield return new WaitForSeconds(charRevealDelay);
            }
        }
    }

    IEnumerator RepeatRevealText()
    {
        // Yielding the nested IEnumerator waits for the whole reveal to finish before the pause
        // starts.
        yield return RevealText(textObject, 0.05f);
        yield return new WaitForSeconds(2.0f);
        // Instead of looping, this starts a fresh coroutine, so each cycle is a reveal, a 2 s
        // pause, then a restart until the object's coroutines stop.
        StartCoroutine(RepeatRevealText());
    }
}
