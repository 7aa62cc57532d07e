// Stand-in for the Unity engine (UnityEngine.SceneManagement): not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName ?? ""; } }
    }

    /// <summary>
    /// Scenes come from the asset table ("scene NAME[/ROOT]: types"; table order = build index). Loading destroys
    /// every root not marked DontDestroyOnLoad and builds the scene's roots as blank content. Called inside a
    /// frame, the load happens at the end of that frame (as Unity's next-frame load); outside a frame, at once.
    /// </summary>
    public static class SceneManager
    {
        static Scene active = new Scene("");
        internal static bool inFrame;

        public static Scene GetActiveScene() { return active; }

        internal static void ResetState() { active = new Scene(""); }

        static List<string> SceneNames()
        {
            List<string> names = new List<string>();
            foreach (Assets.Entry e in Assets.Table)
                if (e.kind == "scene" && !names.Contains(e.name)) names.Add(e.name);
            return names;
        }

        public static void LoadScene(string sceneName) { Request(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex)
        {
            List<string> names = SceneNames();
            if (sceneBuildIndex < 0 || sceneBuildIndex >= names.Count) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded"); return; }
            Request(names[sceneBuildIndex], null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            return Request(sceneName, op) ? op : null;
        }

        static bool Request(string sceneName, AsyncOperation op)
        {
            if (Assets.Find("scene", sceneName) == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the asset table");
                return false;
            }
            Action load = delegate { Load(sceneName); if (op != null) op.done = true; };
            if (inFrame) EngineLoop.pendingSceneLoad = load;
            else load();
            return true;
        }

        static void Load(string sceneName)
        {
            foreach (GameObject root in Hierarchy.Roots())
                if (!root.dontDestroyOnLoad) EngineLoop.DestroyNow(root);
            List<string> names = SceneNames();
            string canonical = names.Find(n => string.Equals(n, sceneName, StringComparison.OrdinalIgnoreCase));
            active = new Scene(canonical);
            foreach (Assets.Entry e in Assets.Table)
                if (e.kind == "scene" && e.name == canonical) Assets.BuildSceneRoot(e);
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Only the namespace is imported by src.</summary>
    internal static class NamespaceAnchor { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Only the namespace is imported by src.</summary>
    internal static class NamespaceAnchor { }
}

namespace UnityEngine.Networking
{
    /// <summary>Only the namespace is imported by src.</summary>
    internal static class NamespaceAnchor { }
}
