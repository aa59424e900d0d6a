// Stand-in for the Unity player's outer loop (UnityEngine): the small driving API the host and tests use to build scenes and step frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(buildIndex, out var build)) throw new ArgumentException("No scene registered for build index " + buildIndex);
            Engine.Clear(false);
            SceneManager.active = new Scene(buildIndex);
            Engine.building = true;
            try { build(); }
            finally { Engine.building = false; }
            Engine.ActivateAll();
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
            float end = Time.unscaledTime + seconds - FrameTime * 0.001f;
            while (Time.unscaledTime < end) Step();
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void Reset()
        {
            Engine.Clear(true);
            pendingScene = null;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Frame(false);
        }

        public static IEnumerable<GameObject> AllObjects => Engine.objects.Where(g => !g.destroyed).ToList();
    }
}
