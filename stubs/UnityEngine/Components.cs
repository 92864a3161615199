// Stand-in for the Unity engine (not rebuilt here): the components the game uses. There is no
// rendering, animation or sound device: each keeps the state the game sets on it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        // The trigger last set, for the host to show.
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name) => lastTrigger = name;

        // No animation plays here, so a bool parameter drives nothing.
        public void SetBool(string name, bool value)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        // A disabled source plays nothing.
        public void Play() => isPlaying = enabled;
    }

    public class Camera : Behaviour
    {
        public float aspect { get; set; }

        // The active camera tagged "MainCamera".
        public static Camera main =>
            Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Screen units are world units.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    // A 2D box trigger centred on its object's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool isActive => enabled && gameObject.activeInHierarchy;

        internal bool Contains(Vector2 point) =>
            System.Math.Abs(point.x - transform.position.x) <= size.x / 2 && System.Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(Collider2D other) =>
            System.Math.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2
            && System.Math.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;

        internal static IEnumerable<Collider2D> active =>
            Host.objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null && c.isActive).ToList();
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // The active collider that holds the ray's origin point; none is a false hit.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
            new RaycastHit2D { collider = Collider2D.active.FirstOrDefault(c => c.Contains(origin)) };
    }
}
