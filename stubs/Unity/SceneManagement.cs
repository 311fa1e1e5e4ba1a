// Stands in for UnityEngine.SceneManagement (SceneManager, Scene) and UnityEngine.AsyncOperation. Scenes are the names the host
// gives (Host.SetScenes). LoadScene takes effect at the end of the current frame (or the start of the next one);
// LoadSceneAsync reports progress 0.3, 0.6, 0.9 over three frames, then loads in the fourth.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int steps;
        internal SceneManagement.Scene scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string n;
        internal int i;
        public string name => n ?? "";
        public int buildIndex => i;
    }

    public static class SceneManager
    {
        internal static readonly List<string> build = new List<string>();
        static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
        static Scene active = new Scene { n = "", i = -1 };
        static Scene? pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) { pending = Resolve(sceneName) ?? pending; }
        public static void LoadScene(int sceneBuildIndex) { pending = Resolve(sceneBuildIndex) ?? pending; }
        public static AsyncOperation LoadSceneAsync(string sceneName) => Async(Resolve(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Async(Resolve(sceneBuildIndex));

        static AsyncOperation Async(Scene? s)
        {
            if (!s.HasValue) return null;
            var op = new AsyncOperation { scene = s.Value };
            ops.Add(op);
            return op;
        }

        // A name outside the build list is refused (as in Unity) unless the host named no build list at all.
        static Scene? Resolve(string name)
        {
            int i = build.IndexOf(name);
            if (i < 0 && build.Count > 0)
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            return new Scene { n = name, i = i };
        }
        static Scene? Resolve(int index)
        {
            if (index >= 0 && index < build.Count) return new Scene { n = build[index], i = index };
            Debug.LogError($"Cannot load scene: Invalid scene index ({index}). Use Host.SetScenes to name the build list.");
            return null;
        }

        internal static void ProcessPending()
        {
            while (pending.HasValue)
            {
                var s = pending.Value;
                pending = null;
                Load(s);
            }
        }

        internal static void AdvanceAsync()
        {
            foreach (var op in ops.ToArray())
            {
                if (op.steps < 3) { op.steps++; op.progress = 0.9f * (op.steps / 3f); continue; }
                ops.Remove(op);
                Load(op.scene);
                op.isDone = true;
                op.progress = 1f;
            }
        }

        // Destroys every object not kept by DontDestroyOnLoad (OnDisable/OnDestroy sent).
        static void Load(Scene s)
        {
            foreach (var g in Engine.objects.ToArray())
                if (!g.destroyed && g.transform.parentT is null && !g.dontDestroy) Engine.DestroyNow(g);
            active = s;
        }

        internal static void SetBuild(string[] names)
        {
            build.Clear();
            build.AddRange(names);
            if (string.IsNullOrEmpty(active.n) && build.Count > 0) active = new Scene { n = build[0], i = 0 };
        }

        internal static void Reset()
        {
            build.Clear(); ops.Clear(); pending = null;
            active = new Scene { n = "", i = -1 };
        }
    }
}
