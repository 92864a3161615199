// Stand-in for the Unity engine (not rebuilt here): what the host (the Unity player's part) drives.
// It gives the build list and builds scenes, sets the input, runs frames and reads the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        internal static long frame;
        internal static double now;
        internal static string sceneToLoad;

        // Scene names by build index, and what lays out a scene by name.
        public static string[] buildList;
        public static Action<string> buildScene;

        public static bool quitRequested { get; internal set; }

        // Every scene object, inactive ones and children too.
        public static IReadOnlyList<GameObject> sceneObjects => objects;
        public static IEnumerable<KeyValuePair<string, int>> prefs => PlayerPrefs.values;

        // Takes an object and its children out of the scene: their scripts don't run until a copy
        // is instantiated.
        public static void MakePrefab(GameObject obj)
        {
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void SetPointer(Vector3 position, bool pressed) => Input.SetPointer(position, pressed);
        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void LoadScene(int buildIndex)
        {
            Unload();
            buildScene(buildList[buildIndex]);
        }

        // One frame: Start, Update, coroutines, tweens, triggers, then destroys and a scene load.
        public static void Frame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                if (Runs(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started))
            {
                if (Runs(script))
                {
                    Send(script, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && !coroutine.ownerGone && coroutine.due)
                {
                    Guard(coroutine.Resume);
                }
            }
            coroutines.RemoveAll(c => c.done || c.ownerGone);
            DG.Tweening.Tweener.StepAll(deltaTime);
            CheckTriggers();
            foreach (var (obj, at) in doomed.Where(d => now >= d.at - 1e-4).ToList())
            {
                doomed.Remove((obj, at));
                DestroyNow(obj);
                obj.transform.parent?.children.Remove(obj.transform);
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                Unload();
                buildScene(name);
            }
            Input.EndFrame();
        }

        // Back to no objects, time 0, no input and empty PlayerPrefs.
        public static void Reset()
        {
            Unload();
            frame = 0;
            now = 0;
            Time.time = 0;
            Input.Reset();
            PlayerPrefs.values.Clear();
            quitRequested = false;
        }

        internal static void DestroyAfter(GameObject obj, float seconds) => doomed.Add((obj, now + seconds));

        static bool Runs(MonoBehaviour script) => script != null && script.enabled && script.gameObject.activeInHierarchy;

        // A pair of active colliders that overlaps now and did not last frame enters: both
        // objects' scripts hear of the other.
        static void CheckTriggers()
        {
            List<Collider2D> colliders = Collider2D.active.ToList();
            var overlapping = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.Overlaps(b) && overlapping.Add((a.id, b.id)) && !touching.Contains((a.id, b.id)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = overlapping;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>())
            {
                Send(script, "OnTriggerEnter2D", other);
            }
        }

        // Calls a message method the script declares, if any, as Unity does.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                Guard(() => method.Invoke(script, args));
            }
        }

        // An exception in one script is logged and the frame goes on.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("error: " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        static void DestroyNow(GameObject obj)
        {
            Destroyed(obj);
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                DestroyNow(child.gameObject);
            }
        }

        // The scripts that ran hear OnDestroy, as in Unity, then the object is gone.
        static void Destroyed(GameObject obj)
        {
            foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>().Where(s => s.started))
            {
                Send(script, "OnDestroy");
            }
            obj.isDestroyed = true;
        }

        // Every scene object goes, with its coroutines, tweens and pending destroys.
        static void Unload()
        {
            foreach (GameObject obj in objects.ToList())
            {
                Destroyed(obj);
            }
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            DG.Tweening.Tweener.KillAll();
        }
    }
}
