// Stand-in for the Unity engine: UI texts and the event system's raycast over them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        /// <summary>
        /// The rectangle the scene gives a UI text: from its position's cell, size.x cells to the
        /// right and size.y cells down.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            var local = point - (Vector2)transform.position;
            return local.x >= -0.5f && local.x <= size.x - 0.5f && local.y <= 0.5f && local.y >= 0.5f - size.y;
        }
    }

    /// <summary>A plain UI text, one row a line.</summary>
    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The active UI texts whose rectangle holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (UI.Graphic graphic in Object.FindObjectsOfType(typeof(UI.Graphic)))
            {
                if ((graphic is TMPro.TextMeshProUGUI || graphic is UI.Text) && graphic.Holds(eventData.position))
                {
                    raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Nothing here is called; the scripts only name the namespace.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>Nothing here is called; the scripts only name the namespace.</summary>
    public class FormerlySerializedAsAttribute : System.Attribute
    {
    }
}
