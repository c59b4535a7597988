// Stand-in for Unity's engine, not Unity: the frame that Unity's player runs, and its scenes. The
// host (Juego/, tests/) registers a builder for each scene and calls RunFrame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building, inFrame;

        // One frame of Time.deltaTime: Starts, FixedUpdate, physics, Update, coroutines and Invokes,
        // then what was destroyed, then a scene load.
        public static void RunFrame()
        {
            inFrame = true;
            Time.frameCount++;
            Input.NextFrame();
            foreach (MonoBehaviour script in Running().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in Running().Where(s => s.started))
                script.Call("FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour script in Running().Where(s => s.started))
                script.Call("Update");
            foreach (Coroutine coroutine in coroutines.Where(c => c.resumeFrame <= Time.frameCount).ToList())
                if (coroutines.Contains(coroutine))
                    coroutine.Step();
            var due = invokes.Where(i => i.frame <= Time.frameCount).ToList();
            invokes.RemoveAll(i => i.frame <= Time.frameCount);
            foreach (var invoke in due.Where(i => i.owner != null))
                invoke.owner.Call(invoke.method);
            destroyQueue.ToList().ForEach(Object.DestroyImmediate);
            destroyQueue.Clear();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        // Enabled scripts of active objects, each checked as the loop reaches it.
        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (MonoBehaviour script in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
                if (!script.destroyed && script.enabled && script.gameObject.activeSelf)
                    yield return script;
        }

        internal static int Frames(float seconds) => Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001));

        // Coroutines stop when their object is deactivated or destroyed; Invokes when it is destroyed.
        internal static void Stop(GameObject go)
        {
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
            if (go.destroyed)
                invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, go));
        }

        internal static void Clear()
        {
            objects.ToList().ForEach(Object.DestroyImmediate);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics2D.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        // For the host: the builder makes the scene's objects, as Unity reads them from its file.
        public static void RegisterScene(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        // Takes effect at the end of the frame, or at once when called between frames.
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' has no builder");
                return;
            }
            pending = sceneName;
            if (!PlayerLoop.inFrame)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string sceneName = pending;
            pending = null;
            PlayerLoop.Clear();
            active.name = sceneName;
            PlayerLoop.building = true;
            builders[sceneName]();
            PlayerLoop.building = false;
            PlayerLoop.objects.ToList().ForEach(go => go.Activate());
        }
    }
}
