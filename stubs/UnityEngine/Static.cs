// Stand-in for the Unity engine (UnityEngine): Time, Input (fed by the host), Screen, Application,
// Debug (standard output), PlayerPrefs (in memory for the run) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Time, Input, Screen, Application, Debug and PlayerPrefs keep their state in static members.
    /// The host moves the clocks forward with Time.Advance and sends pointer presses with
    /// Input.DispatchMouse. Input.EndFrame clears the presses that last only one frame, and Reset
    /// on Time and Input starts a run afresh.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unlike Unity, which restarts this count on each scene load, here it always equals time.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1
    }

    /// <summary>Input as the host sets it: the pointer, its button and the keys of the coming frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool button, buttonDown, buttonUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static GameObject mouseTarget;

        /// <summary>
        /// Only button 0 is ever reported here, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static bool GetKey(KeyCode k) => keysHeld.Contains(k) || keysDown.Contains(k);
        /// <summary>
        /// Always false in this stub, while Unity returns true on the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode k) => false;
        public static bool anyKeyDown => keysDown.Count > 0 || buttonDown;
        public static int touchCount => button ? 1 : 0;
        /// <summary>
        /// No smoothing here: Unity's GetAxis eases toward the raw value, but this returns the raw
        /// value at once.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
        public static float GetAxisRaw(string axis)
        {
            if (axis == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
            if (axis == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
            return 0;
        }

        /// <summary>Sends OnMouseDown/OnMouseDrag/OnMouseUp to the collider under the pointer, as the engine does.</summary>
        internal static void DispatchMouse()
        {
            if (buttonDown)
            {
                var hit = Physics2D.Raycast(mousePosition, Vector2.zero);
                mouseTarget = hit.collider != null ? hit.collider.gameObject : null;
                if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            else if (button && mouseTarget != null)
                mouseTarget.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
            else if (buttonUp && mouseTarget != null)
            {
                var target = mouseTarget;
                mouseTarget = null;
                target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>After a frame: a press becomes a hold, a release and the frame's keys are over.</summary>
        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            keysDown.Clear();
        }
        internal static void Reset() { EndFrame(); button = false; keysHeld.Clear(); mouseTarget = null; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static string persistentDataPath => System.IO.Path.GetTempPath();
        public static int targetFrameRate { get; set; } = 30;
        /// <summary>
        /// The URL is only logged here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open url: " + url);
        /// <summary>
        /// Only logs, while a Unity player exits.
        /// </summary>
        public static void Quit() => Debug.Log("quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Str(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("error: " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) =>
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        static string Str(object o) => o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture);
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Does nothing here, so values last only for the run, while Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute { }
}
