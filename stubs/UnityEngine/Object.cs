// Stand-in for the Unity engine (not rebuilt here): Object, the base of scene objects and assets.
// A destroyed object compares equal to null, as in Unity.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;

        public string name { get; set; }

        internal virtual bool destroyed => false;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => id;

        // Copies a game object, its components with their field values and its children into the
        // scene, active, at the given position; the copy's name ends in "(Clone)".
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.SetActive(true);
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // The object goes at the end of the frame in which t seconds have passed.
        public static void Destroy(Object obj, float t) => Host.DestroyAfter((GameObject)obj, t);

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }
}
