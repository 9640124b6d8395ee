/*
 * Unity engine stand-in: the frame loop, scenes by build index, time and keys. Engine is the
 * stand-in's own face to the start (host/): it registers the scenes, runs frames and presses keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame at time scale 1.</summary>
        public const float Step = 0.02f;
        internal const int KeptScene = -2;

        /// <summary>Layer names by number, set by the start; LayerMask.NameToLayer reads them.</summary>
        public static readonly string[] LayerNames = new string[32];

        /// <summary>Where saves, the data path and screenshots live.</summary>
        public static readonly string DataFolder = Environment.GetEnvironmentVariable("SNIPER_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".snipercity");

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly HashSet<string> KeysDown = new HashSet<string>();
        private static readonly Dictionary<int, (string Name, Action Build)> Scenes = new Dictionary<int, (string, Action)>();

        internal static int CurrentScene = -1;
        internal static int Frame;
        private static bool _building;
        private static int _pendingScene = -1;
        internal static AsyncOperation PendingLoad;

        public static string SceneName { get { return Scenes.TryGetValue(CurrentScene, out var s) ? s.Name : ""; } }

        public static void AddScene(int buildIndex, string name, Action build) { Scenes[buildIndex] = (name, build); }

        /// <summary>Marks a tree as a prefab: nothing finds, wakes or updates it; its copies are live.</summary>
        public static void MakePrefab(GameObject root) { root.IsPrefabRoot = true; }

        public static void PressKey(string key) { KeysDown.Add(key); }

        /// <summary>Loads the first scene, as the player does at start.</summary>
        public static void Start(int buildIndex)
        {
            Directory.CreateDirectory(Path.Combine(DataFolder, "screenshots"));
            Directory.CreateDirectory(Application.dataPath);
            LoadNow(buildIndex);
        }

        #region Frames

        public static void RunFrame()
        {
            Frame++;
            Time.Advance();
            ForEachLive(null);
            // FixedUpdate runs exactly once a frame, with the same deltaTime as Update, unlike
            // Unity, which runs it zero or more times a frame on its own fixed step.
            ForEachLive("FixedUpdate");
            ForEachLive("Update");
            foreach (Coroutine c in Coroutines.ToArray())
                if (c.StartFrame < Frame && Coroutines.Contains(c) && c.Owner && c.Owner.gameObject.activeInHierarchy && !c.Step())
                    Coroutines.Remove(c);
            ForEachLive("LateUpdate");
            EndFrame();
        }

        /// <summary>Sends the message to each live behaviour, starting it first if it has not started.</summary>
        private static void ForEachLive(string message)
        {
            foreach (Behaviour b in LiveObjects().SelectMany(g => g.Components).OfType<Behaviour>().ToArray())
            {
                if (b.Enabled && !b.destroyed && !b.Started)
                {
                    b.Started = true;
                    b.Send("Start");
                }
                if (message != null && b.Enabled && !b.destroyed) b.Send(message);
            }
        }

        private static void EndFrame()
        {
            KeysDown.Clear();
            while (DestroyQueue.Count > 0)
            {
                Object o = DestroyQueue[0];
                DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (PendingLoad != null)
            {
                if (PendingLoad.progress >= 0.9f)
                {
                    _pendingScene = PendingLoad.Scene;
                    PendingLoad.isDone = true;
                    PendingLoad = null;
                }
                else PendingLoad.progress = Mathf.Min(0.9f, PendingLoad.progress + 0.3f);
            }
            if (_pendingScene >= 0)
            {
                int scene = _pendingScene;
                _pendingScene = -1;
                LoadNow(scene);
            }
        }

        #endregion

        #region Scenes

        internal static void RequestScene(int buildIndex) { _pendingScene = buildIndex; }

        /// <summary>Swaps scenes: all but the kept objects go, the new scene is built, then woken.</summary>
        private static void LoadNow(int buildIndex)
        {
            foreach (GameObject go in Objects.ToArray())
                if (go.transform.parent == null && go.Scene != KeptScene && !go.destroyed) DestroyNow(go);
            CurrentScene = buildIndex;
            _building = true;
            Scenes[buildIndex].Build();
            _building = false;
            foreach (GameObject go in Objects.ToArray())
                if (go.transform.parent == null && go.Scene == buildIndex) Wake(go);
            SceneManagement.SceneManager.RaiseLoaded(new SceneManagement.Scene(Scenes[buildIndex].Name, buildIndex));
        }

        internal static IEnumerable<GameObject> LiveObjects() { return Objects.Where(g => !g.destroyed && !g.IsPrefab); }

        internal static void Wake(GameObject go) { Refresh(go.transform); }

        /// <summary>Sends Awake, OnEnable and OnDisable as the tree's activation now asks.</summary>
        internal static void Refresh(Transform t)
        {
            GameObject go = t.gameObject;
            if (_building || go.destroyed || go.IsPrefab) return;
            foreach (Behaviour b in go.Components.OfType<Behaviour>().ToArray())
            {
                if (!b.Awoken && go.activeInHierarchy)
                {
                    b.Awoken = true;
                    b.Send("Awake");
                }
                bool live = b.Awoken && b.enabled && go.activeInHierarchy && !b.destroyed;
                if (live && !b.Enabled)
                {
                    b.Enabled = true;
                    b.Send("OnEnable");
                }
                else if (!live && b.Enabled)
                {
                    b.Enabled = false;
                    if (!go.activeInHierarchy) Coroutines.RemoveAll(c => c.Owner == b);
                    b.Send("OnDisable");
                }
            }
            foreach (Transform child in t.Children.ToArray()) Refresh(child);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Tree().Reverse())
                {
                    foreach (Component c in t.gameObject.Components.ToArray()) DestroyNow(c);
                    t.gameObject.destroyed = true;
                    Objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.Children.Remove(go.transform);
                return;
            }
            if (o is Behaviour b && !o.destroyed)
            {
                b.destroyed = true;
                Coroutines.RemoveAll(c => c.Owner == b);
                if (b.Enabled) { b.Enabled = false; b.Send("OnDisable"); }
                if (b.Awoken) b.Send("OnDestroy");
            }
            o.destroyed = true;
            if (o is Component component && !(o is Transform)) component.gameObject.Components.Remove(component);
        }

        #endregion
    }

    public static class Time
    {
        private static float _timeScale = 1f;

        public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Fixed at Step however long the frame took, unlike Unity, which gives the real time since
        /// the last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return Engine.Step; } }
        public static float time { get; private set; }

        internal static void Advance()
        {
            // deltaTime is likewise Step times the time scale rather than measured frame time;
            // with timeScale 0.5 each frame adds 0.01 to time.
            deltaTime = Engine.Step * _timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        /// <summary>
        /// True only for keys given to Engine.PressKey before this frame ends, and no keyboard is
        /// read, unlike Unity.
        /// </summary>
        public static bool GetKeyDown(string name) { return Engine.KeysDown.Contains(name); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly int Scene;
        public float progress;
        public bool isDone;

        internal AsyncOperation(int scene) { Scene = scene; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The scene swaps at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        /// <summary>Progress rises over frames to 0.9, then the scene swaps.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // Progress here follows frames rather than real loading, as in Unity: each frame end
            // adds 0.3, capped at 0.9, giving 0.3, 0.6, 0.9, and the fourth frame end swaps the
            // scene and sets isDone. A later call replaces a load still pending.
            Engine.PendingLoad = new AsyncOperation(sceneBuildIndex);
            return Engine.PendingLoad;
        }

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
        }
    }
}
