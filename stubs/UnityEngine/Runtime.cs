// Stand-in for Unity's runtime services: Time, Input, Debug, Application, Resources, scenes, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Time
    {
        internal const float realFrame = 1f / 60f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void ResetState()
        {
            deltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        /// <summary>Presses a key for the next frame (the start's `key` command).</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>
        /// A press lasts one frame: next frame the key reads as up and not held, unlike Unity,
        /// where it stays held until released.
        /// </summary>
        internal static void EndFrame()
        {
            up.Clear();
            foreach (KeyCode k in down) { held.Remove(k); up.Add(k); }
            down.Clear();
        }
    }

    public class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PROGRAM_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { EngineLoop.LoadLevel(index); }

        /// <summary>
        /// This stub only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int kind;
        internal int resumeFrame;
        internal float resumeAt;
        internal object waitFor;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class Resources
    {
        /// <summary>What the start registered under that path, else a blank placeholder named after it.</summary>
        public static Object Load(string path, Type systemTypeInstance) { return EngineLoop.LoadResource(path, systemTypeInstance); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = EngineLoop.LoadResource(path, type), isDone = true, progress = 1f };
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// LoadSceneAsync ignores its mode in this stub, unlike Unity, where Single unloads the scenes
    /// already loaded.
    /// </summary>
    public class SceneManager
    {
        /// <summary>Builds the registered scene at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return EngineLoop.LoadSceneAsync(sceneName); }

        public static bool UnloadScene(string sceneName) { return EngineLoop.UnloadScene(sceneName); }
    }
}

namespace UnityEngine.UI
{
    // Master.cs imports this namespace and uses nothing from it.
    internal class Placeholder { }
}
