// Stand-in for Unity's runtime services: Debug, Input, Screen, Camera, Application, PlayerPrefs (kept
// in a file) and SceneManager (scenes are built by the host in sceneLoaded, not read from files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Both draw nothing here; Unity shows them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None, Backspace, Return, Escape, Space }

    public static class Input
    {
        internal static bool pressed, wasPressed;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked here, so the other mouse buttons always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !heldBefore.Contains(key);

        internal static void EndFrame()
        {
            wasPressed = pressed;
            heldBefore.Clear();
            heldBefore.UnionWith(keys);
        }
        internal static void Clear()
        {
            pressed = wasPressed = false;
            keys.Clear();
            heldBefore.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here, while Unity reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>
        /// Always uses orthographic math and ignores the camera's rotation and the orthographic
        /// flag, while Unity maps through the camera's full projection and orientation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Values live in memory and in PlayerPrefs.json under persistentDataPath; Save writes the file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values => values ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>();

        static void Set(string key, object value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    /// <summary>LoadScene takes effect at the end of the frame; sceneLoaded is where the host builds the scene.</summary>
    public static class SceneManager
    {
        internal static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; Engine.pendingIndex = -1; }
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingIndex = sceneBuildIndex; Engine.pendingScene = null; }
        internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
