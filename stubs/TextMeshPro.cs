// Stand-in for TextMesh Pro: rich text laid out on a grid of one cell a character, with its links.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public enum TMP_VertexDataUpdateFlags
    {
        All = 255,
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int vertexIndex;
        public int materialReferenceIndex;
        internal int column;
        internal int row;
    }

    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
    }

    public struct TMP_LinkInfo
    {
        internal string linkId;
        internal string linkText;
        public int linkTextfirstCharacterIndex;

        public string GetLinkID() => linkId;
        public string GetLinkText() => linkText;
    }

    public class TMP_TextInfo
    {
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { vertices = new Vector3[0] } };
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        public int characterCount;
    }

    /// <summary>
    /// Vertices are local to the object's position: character c of row r is the cell centred on
    /// (c, -r), its corners bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        private string shownText = "";

        public string text
        {
            get => shownText;
            set
            {
                shownText = value ?? "";
                // Layout runs at once here, whereas TMP only marks the text dirty and fills
                // textInfo at its next mesh update.
                ForceMeshUpdate();
            }
        }

        public TMP_TextInfo textInfo { get; private set; } = new TMP_TextInfo();
        public Mesh mesh { get; private set; } = new Mesh();
        /// <summary>
        /// Stored but never applied in this stub; TMP hides the characters past this count.
        /// </summary>
        public int maxVisibleCharacters { get; set; } = 99999;

        /// <summary>
        /// Lays the text out afresh: every tag is left out, each other character takes a cell, a
        /// line break starts a new row and '\r' takes no room.
        /// </summary>
        public void ForceMeshUpdate()
        {
            var characters = new List<TMP_CharacterInfo>();
            var links = new List<TMP_LinkInfo>();
            var vertices = new List<Vector3>();
            int column = 0, row = 0;
            for (int i = 0; i < shownText.Length; i++)
            {
                int tagEnd = shownText[i] == '<' ? shownText.IndexOf('>', i) : -1;
                if (tagEnd > 0)
                {
                    string tag = shownText.Substring(i + 1, tagEnd - i - 1);
                    if (tag.StartsWith("link="))
                    {
                        links.Add(new TMP_LinkInfo { linkId = tag.Substring(5), linkText = "", linkTextfirstCharacterIndex = characters.Count });
                    }
                    else if (tag == "/link" && links.Count > 0)
                    {
                        var link = links[links.Count - 1];
                        var linkText = new char[characters.Count - link.linkTextfirstCharacterIndex];
                        for (int k = 0; k < linkText.Length; k++)
                        {
                            linkText[k] = characters[link.linkTextfirstCharacterIndex + k].character;
                        }
                        link.linkText = new string(linkText);
                        links[links.Count - 1] = link;
                    }
                    i = tagEnd;
                    continue;
                }

                characters.Add(new TMP_CharacterInfo { character = shownText[i], vertexIndex = vertices.Count, column = column, row = row });
                // Quads here are one-unit grid cells placed by column and row, not glyph boxes
                // sized from the font's metrics as in TMP.
                vertices.Add(new Vector3(column - 0.5f, -row - 0.5f, 0));
                vertices.Add(new Vector3(column - 0.5f, -row + 0.5f, 0));
                vertices.Add(new Vector3(column + 0.5f, -row + 0.5f, 0));
                vertices.Add(new Vector3(column + 0.5f, -row - 0.5f, 0));
                if (shownText[i] == '\n')
                {
                    row++;
                    column = 0;
                }
                else if (shownText[i] != '\r')
                {
                    column++;
                }
            }

            textInfo.characterInfo = characters.ToArray();
            textInfo.characterCount = characters.Count;
            textInfo.linkInfo = links.ToArray();
            textInfo.meshInfo[0].vertices = vertices.ToArray();
            mesh.vertices = textInfo.meshInfo[0].vertices;
        }

        /// <summary>Copies the text info's vertices into the mesh.</summary>
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
        {
            // The flags are ignored here; TMP uploads only the vertex data the flags name.
            mesh.vertices = textInfo.meshInfo[0].vertices;
        }

        internal override Component CloneFor(GameObject clone)
        {
            var copy = (TMP_Text)base.CloneFor(clone);
            copy.textInfo = new TMP_TextInfo();
            copy.mesh = new Mesh();
            copy.ForceMeshUpdate();
            return copy;
        }

        internal bool CellHolds(int characterIndex, Vector3 point)
        {
            var character = textInfo.characterInfo[characterIndex];
            var local = point - transform.position;
            return System.Math.Abs(local.x - character.column) <= 0.5f && System.Math.Abs(local.y + character.row) <= 0.5f;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public static class TMP_TextUtilities
    {
        /// <summary>The index of the link with a character cell under the point, else -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            // The camera is ignored and the position taken as a world point, whereas TMP converts
            // a screen position through the camera.
            for (int i = 0; i < text.textInfo.linkInfo.Length; i++)
            {
                var link = text.textInfo.linkInfo[i];
                for (int k = 0; k < link.GetLinkText().Length; k++)
                {
                    if (text.CellHolds(link.linkTextfirstCharacterIndex + k, position))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value { get; set; }
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
