// Stand-in for Unity: the engine's player loop and the host's part (frames, scene loading, filling
// serialized fields, prefabs, clicks and input), as example/ and tests/ drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine;

public static class Host
{
    private class InvokeCall
    {
        internal MonoBehaviour Target;
        internal string Method;
        internal double Due;
        internal float Repeat;
    }

    private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
    private static readonly List<Object> _toDestroy = new List<Object>();
    private static readonly List<InvokeCall> _invokes = new List<InvokeCall>();
    private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
    private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
    private static int? _sceneToLoad;
    private static bool _inFrame, _inEndOfFrame;

    // Exceptions thrown by messages, listeners, invokes and coroutines, logged as Unity does.
    public static List<Exception> Errors { get; } = new List<Exception>();

    public static void Frame(float dt = 0.02f)
    {
        _inFrame = true;
        Input.NextFrame();
        Time.BeginFrame(dt);
        RunStarts();
        // Nothing caps how far the fixed clock catches up, unlike Unity, where
        // Time.maximumDeltaTime limits the time one frame adds. At the default timeScale of 1,
        // Frame(1) with the default 0.02 step runs FixedUpdate 50 times in that one frame.
        while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-5)
        {
            Time._fixedTime += Time.fixedDeltaTime;
            Time._inFixedStep = true;
            RunStarts();
            Broadcast("FixedUpdate");
            Time._inFixedStep = false;
        }
        RunStarts();
        Broadcast("Update");
        RunInvokes();
        RunCoroutines(false);
        LeanTween.Update(Time.deltaTime);
        foreach (Animator a in Behaviours().OfType<Animator>().Where(a => a._onEnableCalled))
            a.Tick(Time.deltaTime);
        Broadcast("LateUpdate");
        _inEndOfFrame = true;
        RunCoroutines(true);
        _inEndOfFrame = false;
        // Destroyed objects go away only here, after the WaitForEndOfFrame coroutines have run.
        // Unity removes them before rendering, and so before those coroutines resume. Here such a
        // coroutine can still reach what was destroyed this frame.
        FlushDestroys();
        if (_sceneToLoad.HasValue)
        {
            int index = _sceneToLoad.Value;
            _sceneToLoad = null;
            DestroyScene();
            FlushDestroys();
            Guard(() => SceneManagement.SceneManager.Loaded(index));
        }
        _inFrame = false;
    }

    public static void Run(float seconds, float dt = 0.02f)
    {
        double end = Time._unscaledTime + seconds;
        while (Time._unscaledTime < end - 1e-6)
            Frame(dt);
    }

    public static void Reset()
    {
        DestroyScene();
        SceneObjects.Clear();
        _toDestroy.Clear();
        _invokes.Clear();
        _coroutines.Clear();
        _sceneToLoad = null;
        _inFrame = false;
        Input.Clear();
        Time.Clear();
        PlayerPrefs.DeleteAll();
        Resources.Clear();
        Application.Clear();
        Analytics.Analytics.SentEvents.Clear();
        RemoteSettings.File = null;
        QualitySettings.Clear();
        LeanTween.Clear();
        SceneManagement.SceneManager.Clear();
        Errors.Clear();
    }

    // Fills a field by name, private [SerializeField] ones too, as Unity's scene loading does.
    public static T Set<T>(T target, string field, object value) where T : Object
    {
        FieldInfo f = null;
        for (Type t = target.GetType(); t != null && f == null; t = t.BaseType)
            f = t.GetField(field, Declared);
        if (f == null)
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, Convert(value, f.FieldType));
        return target;
    }

    private static object Convert(object value, Type to)
    {
        if (value == null || to.IsInstanceOfType(value))
            return value;
        // As dragging an object onto a field in the inspector: the object's component of that type.
        GameObject go = value as GameObject ?? (value as Component)?.gameObject;
        if (go != null && typeof(Component).IsAssignableFrom(to))
            return go.GetComponent(to);
        if (go != null && to == typeof(GameObject))
            return go;
        if (to.IsEnum)
            return Enum.ToObject(to, value);
        if (!to.IsArray || !(value is IList))
            return System.Convert.ChangeType(value, to, CultureInfo.InvariantCulture);
        IList list = (IList)value;
        Array a = Array.CreateInstance(to.GetElementType(), list.Count);
        for (int i = 0; i < list.Count; i++)
            a.SetValue(Convert(list[i], to.GetElementType()), i);
        return a;
    }

    // A GameObject outside the scene: what is added to it runs nothing until it is instantiated.
    public static GameObject Prefab(string name) => new GameObject(name, false);

    // A player's tap: pointer handlers, then an active, interactable Button's onClick; what the
    // tap destroyed is gone when it returns.
    public static void Click(GameObject go)
    {
        if (go == null || !go._inScene || !go.activeInHierarchy)
            return;
        PointerEventData data = new PointerEventData(null) { position = Input.mousePosition };
        // The tap reaches this object only. There is no raycast, no bubbling up to a parent that
        // handles it and no OnPointerDown, and OnPointerClick comes before OnPointerUp. Unity's
        // input module raycasts, sends each event up the hierarchy to the first handler, and sends
        // pointer up before click.
        foreach (IPointerClickHandler h in Usable(go).OfType<IPointerClickHandler>())
            Guard(() => h.OnPointerClick(data));
        foreach (IPointerUpHandler h in Usable(go).OfType<IPointerUpHandler>())
            Guard(() => h.OnPointerUp(data));
        Button button = go.GetComponent<Button>();
        if (button != null && button.isActiveAndEnabled && button.interactable)
            button.onClick.Invoke();
        FlushDestroys();
    }

    private static Component[] Usable(GameObject go) =>
        go._components.Where(c => !c._destroyed && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)).ToArray();

    public static void PressKey(KeyCode key) => Input.PressKey(key);
    public static void MouseDown(int button, Vector3 position) => Input.MouseDown(button, position);
    public static void SetAxis(string name, float v) => Input.SetAxis(name, v);

    // ---- messages and lifecycle ----

    internal static void Fail(Exception e)
    {
        e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
        Errors.Add(e);
        Debug.LogException(e);
    }

    internal static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Fail(e);
        }
    }

    // A method by name, private or inherited too, taking that many arguments.
    internal static MethodInfo FindMethod(Type type, string name, int args)
    {
        string key = type.AssemblyQualifiedName + ":" + name + ":" + args;
        if (_methods.TryGetValue(key, out MethodInfo found))
            return found;
        for (Type t = type; t != null && found == null; t = t.BaseType)
            found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
        return _methods[key] = found;
    }

    internal static object Send(object target, string message, params object[] args)
    {
        MethodInfo m = FindMethod(target.GetType(), message, args.Length);
        try
        {
            return m?.Invoke(target, args);
        }
        catch (Exception e)
        {
            Fail(e);
            return null;
        }
    }

    internal static void Enter(GameObject root)
    {
        MarkScene(root, true);
        if (root.activeInHierarchy)
            Activate(root);
    }

    private static void MarkScene(GameObject go, bool inScene)
    {
        go._inScene = inScene;
        SceneObjects.Remove(go);
        if (inScene)
            SceneObjects.Add(go);
        foreach (Transform child in go._transform._children)
            MarkScene(child.gameObject, inScene);
    }

    // Put under a prefab, an object leaves the scene; put under a scene object, it joins it.
    internal static void Reparented(GameObject go, bool wasActive)
    {
        Transform p = go._transform._parent;
        bool toScene = p == null ? go._inScene : p.gameObject._inScene;
        if (!go._inScene && toScene)
            Enter(go);
        else if (go._inScene && wasActive && (!toScene || !go.activeInHierarchy))
            Deactivate(go);
        else if (go._inScene && !wasActive && go.activeInHierarchy)
            Activate(go);
        if (go._inScene && !toScene)
            MarkScene(go, false);
    }

    // Awake and OnEnable down the hierarchy, as long as it stays active.
    internal static void Activate(GameObject go)
    {
        foreach (Behaviour b in go._components.OfType<Behaviour>().ToArray())
        {
            if (!go.activeInHierarchy || go._destroyed)
                return;
            if (!b._destroyed)
                Wake(b);
        }
        foreach (Transform child in go._transform._children.ToArray())
        {
            if (child.gameObject._activeSelf && go.activeInHierarchy)
                Activate(child.gameObject);
        }
    }

    internal static void Wake(Behaviour b)
    {
        if (!b._awoken)
        {
            b._awoken = true;
            Send(b, "Awake");
        }
        if (b._enabled && !b._onEnableCalled && !b._destroyed && b.gameObject.activeInHierarchy)
        {
            b._onEnableCalled = true;
            Send(b, "OnEnable");
        }
    }

    internal static void Deactivate(GameObject go)
    {
        foreach (Behaviour b in go._components.OfType<Behaviour>().ToArray())
        {
            Disable(b);
            StopCoroutines(b);
        }
        foreach (Transform child in go._transform._children.ToArray())
        {
            if (child.gameObject._activeSelf)
                Deactivate(child.gameObject);
        }
    }

    private static void Disable(Behaviour b)
    {
        if (b._onEnableCalled)
        {
            b._onEnableCalled = false;
            Send(b, "OnDisable");
        }
    }

    internal static void SetEnabled(Behaviour b, bool value)
    {
        if (b._enabled == value)
            return;
        b._enabled = value;
        if (b._destroyed || !b.gameObject._inScene || !b.gameObject.activeInHierarchy)
            return;
        if (value)
            Wake(b);
        else
            Disable(b);
    }

    private static List<Behaviour> Behaviours() => SceneObjects.SelectMany(go => go._components).OfType<Behaviour>().ToList();

    private static bool Live(Behaviour b) => b._onEnableCalled && !b._destroyed;

    // Start runs before a behaviour's first FixedUpdate or Update, once it is enabled.
    private static void RunStarts()
    {
        List<Behaviour> due;
        while ((due = Behaviours().Where(b => !b._started && Live(b)).ToList()).Count > 0)
        {
            foreach (Behaviour b in due.Where(b => !b._started && Live(b)))
            {
                b._started = true;
                if (Send(b, "Start") is IEnumerator routine && b is MonoBehaviour)
                    ((MonoBehaviour)b).StartCoroutine(routine);
            }
        }
    }

    private static void Broadcast(string message)
    {
        foreach (Behaviour b in Behaviours())
        {
            if (b._started && Live(b))
                Send(b, message);
        }
    }

    // ---- destruction ----

    internal static void DestroyLater(Object obj)
    {
        if (obj != null && !_toDestroy.Contains(obj))
            _toDestroy.Add(obj);
    }

    private static void FlushDestroys()
    {
        while (_toDestroy.Count > 0)
        {
            Object o = _toDestroy[0];
            _toDestroy.RemoveAt(0);
            DestroyNow(o);
        }
    }

    private static void DestroyScene()
    {
        foreach (GameObject go in SceneObjects.Where(g => g._transform._parent == null).ToArray())
            DestroyNow(go);
    }

    // OnDisable for the whole hierarchy, then OnDestroy for what had woken.
    private static void DestroyNow(Object o)
    {
        GameObject go = o as GameObject;
        Component c = o as Component;
        if (o._destroyed)
            return;
        if (go != null)
        {
            if (go._inScene && go.activeInHierarchy)
                Deactivate(go);
            SendOnDestroy(go);
            MarkDestroyed(go);
            go._transform.Link(null);
            return;
        }
        if (o is Transform)
        {
            Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            return;
        }
        if (o is Behaviour b)
        {
            Disable(b);
            StopCoroutines(b);
            if (b._awoken)
                Send(b, "OnDestroy");
        }
        o._destroyed = true;
        c?.gameObject._components.Remove(c);
    }

    private static void SendOnDestroy(GameObject go)
    {
        foreach (Behaviour b in go._components.OfType<Behaviour>().ToArray())
        {
            if (b._awoken && !b._destroyed)
                Send(b, "OnDestroy");
        }
        foreach (Transform child in go._transform._children.ToArray())
            SendOnDestroy(child.gameObject);
    }

    private static void MarkDestroyed(GameObject go)
    {
        go._destroyed = true;
        SceneObjects.Remove(go);
        foreach (Component c in go._components)
            c._destroyed = true;
        foreach (Transform child in go._transform._children)
            MarkDestroyed(child.gameObject);
    }

    internal static void LoadScene(int index) => _sceneToLoad = index;

    // ---- Invoke and coroutines ----

    internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
        _invokes.Add(new InvokeCall { Target = target, Method = method, Due = Time._time + time, Repeat = repeat });

    internal static void CancelInvoke(MonoBehaviour target) => _invokes.RemoveAll(c => c.Target == target);

    private static void RunInvokes()
    {
        _invokes.RemoveAll(c => c.Target == null);
        foreach (InvokeCall call in _invokes.ToArray())
        {
            if (call.Target == null || Time._time + 1e-6 < call.Due || !_invokes.Contains(call))
                continue;
            if (call.Repeat > 0)
                call.Due += call.Repeat;
            else
                _invokes.Remove(call);
            if (FindMethod(call.Target.GetType(), call.Method, 0) == null)
                Debug.LogError("Trying to Invoke method: " + call.Target.GetType().Name + "." + call.Method + " couldn't be called.");
            Send(call.Target, call.Method);
        }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        Coroutine co = new Coroutine { _owner = owner };
        co._stack.Push(routine);
        _coroutines.Add(co);
        Step(co);
        return co;
    }

    internal static void StopCoroutines(Behaviour owner)
    {
        foreach (Coroutine co in _coroutines.Where(c => c._owner == (object)owner))
            co._done = true;
    }

    // Runs a coroutine to its next yield; a yielded IEnumerator runs nested.
    private static void Step(Coroutine co)
    {
        while (!co._done)
        {
            IEnumerator top = co._stack.Peek();
            bool moved;
            try
            {
                moved = top.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                co._done = true;
                return;
            }
            if (!moved)
            {
                co._stack.Pop();
                co._done = co._stack.Count == 0;
                continue;
            }
            if (top.Current is IEnumerator nested)
            {
                co._stack.Push(nested);
                continue;
            }
            co._wait = top.Current;
            co._yieldFrame = Time.frameCount;
            co._endOfFrame = _inFrame && !_inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            if (co._wait is WaitForSeconds w)
                co._resumeAt = Time._time + w._seconds;
            if (co._wait is WaitForSecondsRealtime r)
                co._resumeAt = Time._unscaledTime + r._seconds;
            return;
        }
    }

    // After Update: null, WaitForSeconds (scaled), WaitForSecondsRealtime, a Coroutine; at the
    // end of the frame: WaitForEndOfFrame.
    private static void RunCoroutines(bool endOfFrame)
    {
        _coroutines.RemoveAll(c => c._done || c._owner == null);
        foreach (Coroutine co in _coroutines.ToArray())
        {
            object w = co._wait;
            bool ready;
            if (w is WaitForEndOfFrame)
                ready = endOfFrame && Time.frameCount >= co._endOfFrame;
            else if (endOfFrame || Time.frameCount <= co._yieldFrame)
                ready = false;
            else if (w is WaitForSeconds)
                ready = Time._time + 1e-6 >= co._resumeAt;
            else if (w is WaitForSecondsRealtime)
                ready = Time._unscaledTime + 1e-6 >= co._resumeAt;
            else
                ready = !(w is Coroutine) || ((Coroutine)w)._done;
            if (ready && !co._done && co._owner != null)
                Step(co);
        }
    }
}
