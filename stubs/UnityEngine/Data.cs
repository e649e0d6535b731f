// Stand-in for Unity: PlayerPrefs (in memory), ScriptableObject, Resources.Load (JSON files beside
// the program) and RemoteSettings (a local JSON file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0) => _values.TryGetValue(key, out object v) && v is float ? (float)v : defaultValue;
    public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue;
    public static void SetInt(string key, int value) => _values[key] = value;
    public static void SetFloat(string key, float value) => _values[key] = value;
    public static void SetString(string key, string value) => _values[key] = value;
    public static bool HasKey(string key) => _values.ContainsKey(key);
    public static void DeleteKey(string key) => _values.Remove(key);
    public static void DeleteAll() => _values.Clear();

    /// <summary>
    /// Does nothing in this stub because the values never leave memory and are lost when the
    /// program ends; Unity's Save writes changed preferences to disk.
    /// </summary>
    public static void Save()
    {
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type) => Awaken((ScriptableObject)Activator.CreateInstance(type, true));

    internal static ScriptableObject Awaken(ScriptableObject so)
    {
        Host.Send(so, "Awake");
        Host.Send(so, "OnEnable");
        return so;
    }
}

public static class Resources
{
    private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

    // Reads <program dir>/Resources/<path>.json into a new asset's serialized fields (a missing
    // file gives null); the same asset is answered again while it stays loaded.
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        // Only ScriptableObject types can load here, so any other T, such as a texture or prefab,
        // gives null; Unity's Resources.Load loads any asset type.
        if (!_loaded.ContainsKey(path) && File.Exists(file) && typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(typeof(T), true);
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                Json.Fill(so, doc.RootElement);
            }
            so.name = Path.GetFileName(path);
            _loaded[path] = ScriptableObject.Awaken(so);
        }
        return _loaded.TryGetValue(path, out Object asset) ? asset as T : null;
    }

    internal static void Clear() => _loaded.Clear();
}

// JSON into serialized fields: object keys are field names; enums as numbers or names.
internal static class Json
{
    internal static void Fill(object target, JsonElement obj)
    {
        List<FieldInfo> fields = Serializer.Fields(target.GetType()).ToList();
        foreach (JsonProperty p in obj.EnumerateObject())
        {
            FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
            f?.SetValue(target, Read(p.Value, f.FieldType));
        }
    }

    private static object Read(JsonElement e, Type t)
    {
        // Fields that hold a UnityEngine.Object always come out null, even when the JSON gives a
        // value, so a loaded asset keeps no references to other assets.
        if (e.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(t))
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string))
            return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
        if (t.IsEnum)
            return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
        if (t == typeof(bool))
            return e.GetBoolean();
        if (t.IsPrimitive)
            return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
            foreach (JsonElement x in e.EnumerateArray())
                list.Add(Read(x, item));
            if (!t.IsArray)
                return list;
            Array a = Array.CreateInstance(item, list.Count);
            list.CopyTo(a, 0);
            return a;
        }
        object o = Serializer.New(t);
        Fill(o, e);
        return o;
    }
}

public static class RemoteSettings
{
    public delegate void UpdatedEventHandler();

    public static event UpdatedEventHandler Updated;

    private static string _readFrom;
    private static Dictionary<string, JsonElement> _values;

    // The JSON file the settings come from; null means none, and every getter answers its default.
    public static string File { get; set; } = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");

    private static Dictionary<string, JsonElement> Values
    {
        get
        {
            if (_values == null || _readFrom != File)
                Read();
            return _values;
        }
    }

    private static void Read()
    {
        _readFrom = File;
        _values = new Dictionary<string, JsonElement>();
        if (File != null && System.IO.File.Exists(File))
        {
            using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(File)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    _values[p.Name] = p.Value.Clone();
            }
        }
    }

    public static bool HasKey(string key) => Values.ContainsKey(key);

    public static int GetInt(string key, int defaultValue = 0)
    {
        int i;
        if (!Values.TryGetValue(key, out JsonElement v))
            return defaultValue;
        if (v.ValueKind == JsonValueKind.Number)
            return v.TryGetInt32(out i) ? i : defaultValue;
        return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
    }

    public static string GetString(string key, string defaultValue = "")
    {
        if (!Values.TryGetValue(key, out JsonElement v))
            return defaultValue;
        return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
    }

    // Reads the file again, then tells the listeners.
    public static void ForceUpdate()
    {
        // The file is read and Updated fires within this call; Unity's ForceUpdate asks the server
        // and raises Updated later, when the answer arrives.
        Read();
        if (Updated != null)
            Host.Guard(() => Updated());
    }
}
