// Stand-in for UnityEngine.SceneManagement: scenes that load and unload over frames. A scene here is what its
// definition creates (StandInScenes.Define, given by the host in place of the scene asset); the root objects made
// while a scene builds, and those made later while it is the active scene, belong to it and go when it unloads.
// Objects made outside any scene, or kept by DontDestroyOnLoad, stay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;

        public string name => SceneManager.NameOf(handle);

        public bool isLoaded => handle != 0 && SceneManager.IsLoaded(handle);

        public bool IsValid() => handle != 0;

        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            return StandInPlayer.Roots.Where(r => r.sceneHandle == h && h != 0).ToArray();
        }

        public override string ToString() => name;
    }

    /// <summary>The scenes the build holds, each as the code that creates its objects.</summary>
    public static class StandInScenes
    {
        internal static readonly Dictionary<string, Action> definitions = new Dictionary<string, Action>();

        /// <summary>Gives the scene named name: loading it runs create, whose new root objects make up the scene.</summary>
        public static void Define(string name, Action create) => definitions[name] = create;

        public static void Clear() => definitions.Clear();
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
        static readonly Queue<Action> pending = new Queue<Action>();
        static int nextHandle, activeHandle, buildingHandle;
        static bool hooked;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount => loaded.Count;

        internal static string NameOf(int handle) => loaded.TryGetValue(handle, out var n) ? n : null;

        internal static bool IsLoaded(int handle) => loaded.ContainsKey(handle);

        /// <summary>The scene new root objects go to: the one building, else the active one.</summary>
        internal static int HandleForNewObjects => buildingHandle != 0 ? buildingHandle : activeHandle;

        public static Scene GetActiveScene() => new Scene { handle = activeHandle };

        /// <summary>Makes the loaded scene the one new root objects go to.</summary>
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            activeHandle = scene.handle;
            return true;
        }

        public static Scene GetSceneByName(string name) =>
            new Scene { handle = loaded.FirstOrDefault(kv => kv.Value == name).Key };

        /// <summary>Loads the scene at the next frame. Single unloads every loaded scene first; the loaded scene
        /// becomes the active one unless it is additive and another is active. Null for a scene the build lacks.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!StandInScenes.definitions.TryGetValue(sceneName, out var create))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            Schedule(() =>
            {
                if (mode == LoadSceneMode.Single)
                    foreach (var h in loaded.Keys.ToList()) Unload(h);
                var handle = ++nextHandle;
                loaded[handle] = sceneName;
                if (mode == LoadSceneMode.Single || activeHandle == 0) activeHandle = handle;
                buildingHandle = handle;
                try { create(); }
                finally { buildingHandle = 0; }
                sceneLoaded?.Invoke(new Scene { handle = handle }, mode);
                op.Complete();
            });
            return op;
        }

        /// <summary>Unloads the scene at the next frame, destroying its root objects. Null when it is not loaded.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var scene = GetSceneByName(sceneName);
            if (!scene.IsValid()) return null;
            var op = new AsyncOperation();
            Schedule(() =>
            {
                Unload(scene.handle);
                op.Complete();
            });
            return op;
        }

        static void Unload(int handle)
        {
            if (!loaded.ContainsKey(handle)) return;
            foreach (var root in new Scene { handle = handle }.GetRootGameObjects()) StandInPlayer.DestroyNow(root);
            var scene = new Scene { handle = handle };
            sceneUnloaded?.Invoke(scene);
            loaded.Remove(handle);
            if (activeHandle == handle) activeHandle = loaded.Keys.DefaultIfEmpty(0).Last();
        }

        static void Schedule(Action work)
        {
            if (!hooked)
            {
                hooked = true;
                StandInPlayer.Updated += RunPending;
            }
            pending.Enqueue(work);
        }

        static void RunPending()
        {
            var n = pending.Count;
            while (n-- > 0) pending.Dequeue()();
        }

        /// <summary>Forgets every scene (the stand-in player's Clear destroys their objects).</summary>
        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            activeHandle = buildingHandle = 0;
        }
    }
}

namespace UnityEngine
{
    /// <summary>A load or unload under way; completed fires when it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> onCompleted;

        public bool isDone { get; private set; }

        public float progress => isDone ? 1f : 0f;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else onCompleted += value;
            }
            remove => onCompleted -= value;
        }

        internal void Complete()
        {
            isDone = true;
            onCompleted?.Invoke(this);
            onCompleted = null;
        }
    }
}
