// Stand-in for Unity's scene loading: a scene is a builder the host registers by name; loading it
// destroys the objects of the scene before (but those kept with DontDestroyOnLoad) and runs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{

    public struct Scene
    {
        public string name { get; internal set; }

        public bool isLoaded { get; internal set; }

        public GameObject[] GetRootGameObjects() { return Engine.Roots.Where(r => !r.keep).ToArray(); }
    }

    public static class SceneManager
    {
        /// <summary>The scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        static string active;

        public static Scene GetSceneByName(string name) { return new Scene { name = name, isLoaded = name == active }; }

        public static void LoadScene(string name)
        {
            foreach (GameObject root in Engine.Roots.ToArray())
                if (!root.keep) root.DestroyNow();
            active = name;
            Builders[name]();
        }

        /// <summary>The load happens at the next frame, as an asynchronous load completes later.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.After(0f, () => { LoadScene(name); op.isDone = true; });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string name)
        {
            return new AsyncOperation { isDone = true };
        }
    }
}
