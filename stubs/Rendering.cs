// Stand-in for the Unity engine: the camera, meshes and materials; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        /// <summary>Screen and world are one plane.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Gives the point back unchanged; Unity maps screen pixels into world space through
            // the camera.
            return position;
        }
    }

    public class Mesh
    {
        private Vector3[] meshVertices = new Vector3[0];

        /// <summary>Copied in and out, as Unity does.</summary>
        public Vector3[] vertices
        {
            get => (Vector3[])meshVertices.Clone();
            set => meshVertices = (Vector3[])value.Clone();
        }
    }

    public class Material
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        internal Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out var color) ? color : new Color(1, 1, 1);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Reads give back this same array, unlike Unity, which returns a fresh array of
        /// per-renderer material copies.
        /// </summary>
        public Material[] materials { get; set; } = new Material[0];

        /// <summary>Each clone gets its own materials.</summary>
        internal override Component CloneFor(GameObject clone)
        {
            var renderer = (MeshRenderer)base.CloneFor(clone);
            renderer.materials = materials.Select(m => new Material(m)).ToArray();
            return renderer;
        }
    }
}
