// Plain stand-in for the Unity engine, written from the scripts' calls: the frame loop, coroutines, input,
// time and the small static helpers. Frame, Prefab, Input.Hold and Input.Press are the host's (play/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed record Routine(MonoBehaviour Owner, IEnumerator Body)
        {
            public double Due;
            public int Frame;
        }

        internal static readonly List<GameObject> live = new();
        internal static readonly List<GameObject> doomed = new();
        /// <summary>Scripts a scene build adds, woken once the whole scene is built; null outside a load.</summary>
        internal static List<MonoBehaviour> loading;
        static readonly List<Routine> routines = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static double now;
        static int frame;

        /// <summary>The live objects of the open scene and those kept across loads.</summary>
        public static IReadOnlyList<GameObject> Objects => live;

        /// <summary>An object outside every scene: no frame runs it, Find never sees it, Instantiate copies it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>One frame in Unity's order.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            frame++;
            foreach (var script in Scripts())
                if (!script.started && script.enabled)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            Each("FixedUpdate");
            Each("Update");
            foreach (var routine in routines.ToList())
                if (!routine.Owner)
                    routines.Remove(routine);
                else if (routine.Frame < frame && now + 1e-4 >= routine.Due)
                    Resume(routine, false);
            Each("LateUpdate");
            foreach (var g in doomed.ToList())
                Kill(g);
            doomed.Clear();
            Input.Clear();
        }

        static List<MonoBehaviour> Scripts() => live.SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();

        static void Each(string method)
        {
            foreach (var script in Scripts())
                if (script && script.started && script.enabled)
                    Call(script, method);
        }

        internal static void Resume(Routine routine, bool first)
        {
            var running = routine.Body.MoveNext();
            if (running && first)
                routines.Add(routine);
            else if (!running && !first)
                routines.Remove(routine);
            routine.Frame = frame;
            routine.Due = routine.Body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        /// <summary>Calls a method found by name, private or public, as Unity finds its messages.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var key = (script.GetType(), method);
            if (!methods.TryGetValue(key, out var found))
                methods[key] = found = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Awake and OnEnable now, or once the scene being loaded is built.</summary>
        internal static void Awaken(MonoBehaviour script)
        {
            if (loading != null)
                loading.Add(script);
            else
            {
                Call(script, "Awake");
                if (script.enabled)
                    Call(script, "OnEnable");
            }
        }

        internal static void Kill(GameObject g)
        {
            if (g.dead)
                return;
            foreach (var script in g.parts.OfType<MonoBehaviour>())
                if (script.enabled)
                    Call(script, "OnDisable");
            g.dead = true;
            live.Remove(g);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { UpArrow }

    public static class Input
    {
        static float horizontal;
        static readonly HashSet<string> pressed = new();

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());

        /// <summary>Holds the horizontal axis at -1, 0 or 1.</summary>
        public static void Hold(float axis) => horizontal = axis;
        /// <summary>Presses a button or key for the next frame only.</summary>
        public static void Press(string buttonOrKey) => pressed.Add(buttonOrKey);
        internal static void Clear() => pressed.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>A whole number from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
