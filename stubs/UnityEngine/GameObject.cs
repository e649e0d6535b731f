// Stand-in for Unity: GameObject (components, active flags, the scene it belongs to).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> _components = new List<Component>();
    internal bool _activeSelf = true;
    internal bool _inScene;
    internal Transform _transform;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, true)
    {
    }

    public GameObject(string name, params Type[] components) : this(name, true)
    {
        foreach (Type type in components)
            AddComponent(type);
    }

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        _transform = new Transform();
        Attach(_transform);
        if (inScene)
            Host.Enter(this);
    }

    public Transform transform => _transform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any text is accepted as a tag in this stub; Unity throws when the tag is not defined in the
    /// project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => _activeSelf;
    public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (_activeSelf == value || _destroyed)
            return;
        bool was = activeInHierarchy;
        _activeSelf = value;
        if (_inScene && was != activeInHierarchy)
        {
            if (value)
                Host.Activate(this);
            else
                Host.Deactivate(this);
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // Added to an active object in the scene, a behaviour wakes at once.
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            if (type == typeof(RectTransform) && !(_transform is RectTransform))
                UseRectTransform();
            return _transform;
        }
        // Only the first type that a RequireComponent names is added here; Unity adds each of the
        // up to three types it can name.
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (GetComponent(required.m_Type0) == null)
                AddComponent(required.m_Type0);
        }
        Component c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        if (_inScene && activeInHierarchy && c is Behaviour)
            Host.Wake((Behaviour)c);
        return c;
    }

    internal void Attach(Component c)
    {
        c._gameObject = this;
        _components.Add(c);
    }

    // Unity swaps the Transform for a RectTransform, keeping its place in the hierarchy.
    private void UseRectTransform()
    {
        Transform old = _transform;
        RectTransform rect = new RectTransform();
        rect._gameObject = this;
        rect.localPosition = old.localPosition;
        rect.localRotation = old.localRotation;
        rect._parent = old._parent;
        if (old._parent != null)
            old._parent._children[old._parent._children.IndexOf(old)] = rect;
        foreach (Transform child in old._children)
        {
            child._parent = rect;
            rect._children.Add(child);
        }
        _components[_components.IndexOf(old)] = rect;
        _transform = rect;
        old._destroyed = true;
    }

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

    // Depth first, on active objects only unless asked.
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        List<T> found = new List<T>();
        Collect(this, includeInactive, found);
        return found.ToArray();
    }

    private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
    {
        if (includeInactive || go.activeInHierarchy)
        {
            found.AddRange(go._components.OfType<T>());
            foreach (Transform child in go._transform._children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public T GetComponentInParent<T>()
    {
        for (Transform t = _transform; t != null; t = t._parent)
        {
            T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
            if (c != null)
                return c;
        }
        return default(T);
    }
}
