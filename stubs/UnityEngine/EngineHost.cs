// Stand-in for the Unity player's outer loop (UnityEngine): the small driving API the host and tests use to build scenes and step frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame advances time by this fixed amount, whereas the Unity player measures the
        /// real time between frames.
        /// </summary>
        public static float FrameTime = 1f / 30f;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;

        // As in the player, an exception on a background thread is logged and ends only that thread.
        static EngineHost()
        {
            try { System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.LogError(e); return true; }); }
            catch (InvalidOperationException) { }
        }

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(buildIndex, out var build)) throw new ArgumentException("No scene registered for build index " + buildIndex);
            Engine.Clear(false);
            Engine.building = true;
            try { build(); }
            finally { Engine.building = false; }
            foreach (var b in Engine.behaviours.ToList()) Engine.Refresh(b);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                if (pendingScene.HasValue) LoadScene(pendingScene.Value);
                Input.Frame(true);
                Engine.Frame(FrameTime);
                Input.Frame(false);
                if (pendingScene.HasValue) LoadScene(pendingScene.Value);
            }
        }

        public static void Advance(float seconds)
        {
            double end = Time.unscaledClock + seconds - FrameTime * 0.001;
            while (Time.unscaledClock < end) Step();
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void Reset()
        {
            Engine.Clear(true);
            pendingScene = null;
            Time.clock = Time.unscaledClock = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Frame(false);
        }

        public static IEnumerable<GameObject> AllObjects => Engine.objects.Where(g => !g.destroyed).ToList();
    }
}
