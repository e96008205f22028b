// Stand-in for the Unity engine: 2D colliders as boxes around their objects, and bodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every collider here is a box of its size, centred on its object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public bool OverlapPoint(Vector2 point)
        {
            return gameObject.activeInHierarchy && Overlap(transform.position, size, point, new Vector2(0, 0));
        }

        public bool IsTouching(Collider2D other)
        {
            return gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && Overlap(transform.position, size, other.transform.position, other.size);
        }

        internal static bool Overlap(Vector2 a, Vector2 sizeA, Vector2 b, Vector2 sizeB)
        {
            return System.Math.Abs(a.x - b.x) <= (sizeA.x + sizeB.x) / 2 && System.Math.Abs(a.y - b.y) <= (sizeA.y + sizeB.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        internal Vector3? lastPosition;

        /// <summary>The body's displacement over the last physics step, divided by the step.</summary>
        public Vector2 velocity { get; internal set; }
    }

    internal static class Physics2D
    {
        private static readonly Dictionary<Collider2D, Vector3> lastPositions = new Dictionary<Collider2D, Vector3>();

        /// <summary>
        /// A collider without a body that moved since the last step carries the bodies it was
        /// touching by the same offset; then each body's velocity is taken.
        /// </summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().ToList();
            var bodies = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            foreach (var mover in colliders.Except(bodies))
            {
                if (lastPositions.TryGetValue(mover, out var last) && last != mover.transform.position)
                {
                    var offset = mover.transform.position - last;
                    foreach (var body in bodies.Where(b => Collider2D.Overlap(last, mover.size, b.transform.position, b.size)))
                    {
                        body.transform.position += offset;
                    }
                }
            }
            foreach (var body in bodies.Select(c => c.GetComponent<Rigidbody2D>()))
            {
                var position = body.transform.position;
                body.velocity = (Vector2)(position - (body.lastPosition ?? position)) / Time.fixedDeltaTime;
                body.lastPosition = position;
            }
            lastPositions.Clear();
            foreach (var collider in colliders)
            {
                lastPositions[collider] = collider.transform.position;
            }
        }
    }
}
