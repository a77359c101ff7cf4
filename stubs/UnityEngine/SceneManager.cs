// Stands in for the Unity engine's SceneManager: a plain replacement, not Unity's code. The host
// registers a build method for each scene, in build order.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static (string name, Action build)[] scenes = { };
        static int? pending;
        internal static bool loading;

        /// <summary>
        /// The host's call: the scenes in build order, each with the method that makes its objects.
        /// </summary>
        public static void Register(params (string name, Action build)[] buildOrder) => scenes = buildOrder;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = Array.FindIndex(scenes, s => s.name == sceneName);

        /// <summary>
        /// At the end of the frame: the old scene's objects are destroyed, the new ones are made, and
        /// then get Awake.
        /// </summary>
        internal static void LoadPending()
        {
            if (!(pending is int index)) return;
            pending = null;
            GameObject.all.ForEach(Object.Mark);
            GameObject.all.Clear();
            loading = true;
            scenes[index].build();
            loading = false;
            var components = GameObject.all.SelectMany(g => g.components).ToList();
            components.ForEach(Object.FillEmpty);
            foreach (var component in components)
                if (!component.gameObject.IsAsset) Application.Message(component, "Awake");
        }
    }
}
