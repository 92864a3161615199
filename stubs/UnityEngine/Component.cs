// Stand-in for the Unity engine (not rebuilt here): Component, Behaviour, MonoBehaviour with its
// coroutines, and Transform (position relative to the parent, scale, children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool destroyed => gameObject.isDestroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            return copy;
        }

        // Runs the routine to its first yield at once; the frames resume it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        /// <summary>
        /// Writes straight to the console instead of Unity's log.
        /// </summary>
        public static void print(object message) => System.Console.WriteLine(message);
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        double resumeAt;
        long yieldedIn;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Due from the frame after its yield, once the time it waits for has passed.
        internal bool due => Host.frame > yieldedIn && Host.now >= resumeAt - 1e-4;
        internal bool ownerGone => owner == null;

        internal void Resume()
        {
            // A routine that throws is over.
            done = true;
            done = !routine.MoveNext();
            if (!done)
            {
                yieldedIn = Host.frame;
                resumeAt = Host.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position is the parent's position plus the local one; the parent's scale and
            // rotation, which Unity applies, are ignored here.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }
}
