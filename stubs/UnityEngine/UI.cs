// Plain stand-in for the Unity engine, written from the scripts' calls: UI texts and sliders, scene loading
// and the event system that remembers the selected button. SceneManager.Register is the host's (play/).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>Keeps its value within 0..maxValue, as a slider does.</summary>
    public class Slider : Component
    {
        float current, max = 1;

        public float value { get => current; set => current = Math.Clamp(value, 0, max); }
        public float maxValue { get => max; set { max = value; this.value = current; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public readonly struct Scene
    {
        internal Scene(string name) => this.name = name;

        public string name { get; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host's: the builder makes the objects that the scene file would hold.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, builds the scene, then wakes its
        /// scripts and raises sceneLoaded. A scene with no builder is an error that changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out var build))
            {
                Console.WriteLine($"Error: scene '{sceneName}' is not in the build");
                return;
            }
            foreach (var g in Engine.live.ToArray())
                if (!g.kept)
                    Engine.Kill(g);
            active = new Scene(sceneName);
            var built = Engine.loading = new List<MonoBehaviour>();
            build();
            Engine.loading = null;
            foreach (var script in built)
                Engine.Awaken(script);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => current = this;
    }
}
