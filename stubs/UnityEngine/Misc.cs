// Stand-in for Unity: Debug, Time, Input, Application, QualitySettings, SystemInfo,
// attributes, yield instructions and the small components the game names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
}

public static class Time
{
    internal static double _time, _unscaledTime, _fixedTime;
    internal static bool _inFixedStep;
    private static float _deltaTime, _unscaledDeltaTime, _timeScale = 1, _fixedDeltaTime = 0.02f;
    private static int _frameCount;

    // Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
    public static float time => (float)(_inFixedStep ? _fixedTime : _time);
    public static float deltaTime => _inFixedStep ? _fixedDeltaTime : _deltaTime;
    public static float unscaledDeltaTime => _unscaledDeltaTime;
    public static int frameCount => _frameCount;
    public static float fixedDeltaTime { get { return _fixedDeltaTime; } set { _fixedDeltaTime = value; } }
    public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0, value); } }

    internal static void BeginFrame(float dt)
    {
        _frameCount++;
        _unscaledDeltaTime = dt;
        _deltaTime = dt * _timeScale;
        _unscaledTime += dt;
        _time += _deltaTime;
    }

    internal static void Clear()
    {
        _time = _unscaledTime = _fixedTime = 0;
        _deltaTime = _unscaledDeltaTime = 0;
        _timeScale = 1;
        _fixedDeltaTime = 0.02f;
        _frameCount = 0;
        _inFixedStep = false;
    }
}

// What the host sets is the input of the next frame only; the mouse stays where it was put.
public static class Input
{
    private static HashSet<object> _now = new HashSet<object>(), _next = new HashSet<object>();
    private static Dictionary<string, float> _axes = new Dictionary<string, float>(), _nextAxes = new Dictionary<string, float>();
    private static Vector3 _mousePosition, _nextMousePosition;

    public static bool GetKeyDown(KeyCode key) => _now.Contains(key);
    public static bool GetMouseButtonDown(int button) => _now.Contains(button);
    public static Vector3 mousePosition => _mousePosition;

    internal static float Axis(string name) => _axes.TryGetValue(name, out float v) ? v : 0;
    internal static void PressKey(KeyCode key) => _next.Add(key);
    internal static void SetAxis(string name, float v) => _nextAxes[name] = v;

    internal static void MouseDown(int button, Vector3 position)
    {
        _next.Add(button);
        _nextMousePosition = position;
    }

    internal static void NextFrame()
    {
        _now = _next;
        _next = new HashSet<object>();
        _axes = _nextAxes;
        _nextAxes = new Dictionary<string, float>();
        _mousePosition = _nextMousePosition;
    }

    internal static void Clear()
    {
        _now.Clear();
        _next.Clear();
        _axes.Clear();
        _nextAxes.Clear();
        _mousePosition = _nextMousePosition = Vector3.zero;
    }
}

public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

public enum Space { World = 0, Self = 1 }

public enum RuntimePlatform
{
    OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
    LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
}

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    public static string LastOpenedURL { get; private set; }
    public static bool QuitRequested { get; private set; }

    /// <summary>
    /// Only records the URL; Unity hands it to the system to open.
    /// </summary>
    public static void OpenURL(string url) => LastOpenedURL = url;
    /// <summary>
    /// Only raises QuitRequested and the program goes on, whereas Unity's player shuts down.
    /// </summary>
    public static void Quit() => QuitRequested = true;

    internal static void Clear()
    {
        platform = RuntimePlatform.LinuxPlayer;
        LastOpenedURL = null;
        QuitRequested = false;
    }
}

public static class QualitySettings
{
    /// <summary>
    /// A fixed list of four levels with the highest as default; Unity reads the names and the
    /// default from the project's quality settings.
    /// </summary>
    private static readonly string[] _names = { "Low", "Medium", "High", "Ultra" };
    private static int _level = _names.Length - 1;

    public static string[] names => (string[])_names.Clone();
    public static int GetQualityLevel() => _level;
    /// <summary>
    /// applyExpensiveChanges is ignored here; Unity uses it to decide whether to apply costly
    /// changes such as anti-aliasing.
    /// </summary>
    public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => _level = Mathf.Clamp(index, 0, _names.Length - 1);
    internal static void Clear() => _level = _names.Length - 1;
}

public static class SystemInfo
{
    public static int processorCount => Environment.ProcessorCount;

    // Megabytes of this machine's memory.
    public static int systemMemorySize
    {
        get
        {
            if (File.Exists("/proc/meminfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    if (line.StartsWith("MemTotal:"))
                        return (int)(long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
                }
            }
            return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        }
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute : Attribute
{
    public readonly float min, max;

    public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
}

/// <summary>
/// Takes one type only; Unity's also has constructors for two and three.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;

    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

public class YieldInstruction
{
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour _owner;
    internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
    internal object _wait;
    internal int _yieldFrame, _endOfFrame;
    internal double _resumeAt;
    internal bool _done;
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float _seconds;

    public WaitForSeconds(float seconds) { _seconds = seconds; }
}

/// <summary>
/// Unity's is a CustomYieldInstruction that the coroutine runs as an enumerator; this one is a
/// plain object that the host recognizes by its type.
/// </summary>
public class WaitForSecondsRealtime
{
    internal readonly float _seconds;

    public WaitForSecondsRealtime(float time) { _seconds = time; }
}

public sealed class WaitForEndOfFrame : YieldInstruction
{
}

public class Sprite : Object
{
}

[RequireComponent(typeof(RectTransform))]
public class Canvas : Behaviour
{
    [SerializeField] private float _scaleFactor = 1;

    public float scaleFactor { get { return _scaleFactor; } set { _scaleFactor = value; } }
}

public class Rigidbody : Component
{
}

public class Collider : Component
{
}

// A looping system: it plays from Play until Stop.
public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public bool isStopped => !isPlaying;

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}
