// Stand-in for Unity: UnityEngine.Object (== null once destroyed, Instantiate cloning a hierarchy
// with its serialized fields, Destroy at the end of the frame, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    internal bool _destroyed;

    public virtual string name { get; set; } = "";

    public static bool operator ==(Object a, Object b)
    {
        bool aGone = (object)a == null || a._destroyed;
        bool bGone = (object)b == null || b._destroyed;
        return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;
    public override bool Equals(object other) => other is Object ? this == (Object)other : other == null && _destroyed;
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj) => Host.DestroyLater(obj);
    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

    // Only objects active in the scene.
    public static Object FindObjectOfType(Type type)
    {
        foreach (GameObject go in Host.SceneObjects.Where(g => !g._destroyed && g.activeInHierarchy).ToArray())
        {
            if (type.IsInstanceOfType(go))
                return go;
            Component c = go.GetComponent(type);
            if (c != null)
                return c;
        }
        return null;
    }

    public static T Instantiate<T>(T original) where T : Object => Clone(original, null, true, null, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null, null);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Clone(original, parent, worldPositionStays, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, true, position, rotation);

    // Copies the whole hierarchy; references into it point at the copies. The copy joins the
    // scene (unless put under a prefab) and wakes at once.
    private static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
    {
        if (original == null)
            throw new ArgumentException("The Object you want to instantiate is null.");
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        Object o = original;
        GameObject source = o as GameObject ?? (o as Component)?.gameObject;
        if (source == null)
        {
            Object asset = (Object)Activator.CreateInstance(o.GetType(), true);
            Serializer.CopyFields(o, asset, map);
            asset.name = o.name + "(Clone)";
            return (T)asset;
        }
        GameObject root = CloneObject(source, map);
        foreach (KeyValuePair<object, object> pair in map.ToArray())
        {
            if (pair.Key is Component && !(pair.Key is Transform))
                Serializer.CopyFields(pair.Key, pair.Value, map);
            if (pair.Key is Behaviour)
                ((Behaviour)pair.Value)._enabled = ((Behaviour)pair.Key)._enabled;
        }
        root.name = source.name + "(Clone)";
        Transform t = root.transform;
        t.Link(parent);
        if (position.HasValue)
        {
            t.position = position.Value;
            t.rotation = rotation.Value;
        }
        else if (parent == null || worldStays)
        {
            t.position = source.transform.position;
            t.rotation = source.transform.rotation;
        }
        if (parent == null || parent.gameObject._inScene)
            Host.Enter(root);
        return (T)map[original];
    }

    private static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
    {
        GameObject go = new GameObject(source.name, false);
        go._activeSelf = source._activeSelf;
        go.tag = source.tag;
        map[source] = go;
        if (source.transform is RectTransform)
            go.AddComponent<RectTransform>().sizeDelta = ((RectTransform)source.transform).sizeDelta;
        go.transform.localPosition = source.transform.localPosition;
        go.transform.localRotation = source.transform.localRotation;
        map[source.transform] = go.transform;
        foreach (Component c in source._components.Where(c => !(c is Transform)))
        {
            Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
            go.Attach(copy);
            map[c] = copy;
        }
        foreach (Transform child in source.transform._children)
            CloneObject(child.gameObject, map).transform.Link(go.transform);
        return go;
    }
}

// What Unity serializes: public or [SerializeField] instance fields of serializable types.
internal static class Serializer
{
    internal static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (Type t = type; t != null && !IsBase(t); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType))
                {
                    yield return f;
                }
            }
        }
    }

    // The base classes hold the engine's bookkeeping, not serialized state.
    private static bool IsBase(Type t) => t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
        || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);

    private static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

    private static bool IsCustom(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract
        && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

    /// <summary>
    /// Any value type passes here, and so do arrays of arrays and lists of lists. Unity serializes
    /// a struct only when it is marked [Serializable] and serializes no nested arrays or lists.
    /// </summary>
    internal static bool CanSerialize(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
        || (t.IsArray && t.GetArrayRank() == 1 && CanSerialize(t.GetElementType()))
        || (IsList(t) && CanSerialize(t.GetGenericArguments()[0])) || IsCustom(t);

    internal static void CopyFields(object from, object to, Dictionary<object, object> map)
    {
        foreach (FieldInfo f in Fields(from.GetType()))
            f.SetValue(to, CopyValue(f.GetValue(from), map));
    }

    private static object CopyValue(object v, Dictionary<object, object> map)
    {
        object mapped;
        Type t = v?.GetType();
        if (v is Object)
            return map.TryGetValue(v, out mapped) ? mapped : v;
        if (v is Array)
        {
            Array a = (Array)((Array)v).Clone();
            for (int i = 0; i < a.Length; i++)
                a.SetValue(CopyValue(a.GetValue(i), map), i);
            return a;
        }
        if (v != null && IsList(t))
        {
            IList list = (IList)Activator.CreateInstance(t);
            foreach (object item in (IList)v)
                list.Add(CopyValue(item, map));
            return list;
        }
        if (v != null && !t.IsPrimitive && !t.IsEnum && IsCustom(t))
        {
            object copy = New(t);
            CopyFields(v, copy, map);
            return copy;
        }
        // A null array, list or custom-class field stays null in the copy, where Unity's
        // serializer gives an empty array or list or a new instance. A struct comes back whole, so
        // Object references inside it keep pointing at the originals rather than being remapped to
        // the copies as in Unity.
        return v;
    }

    internal static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
        ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
}
