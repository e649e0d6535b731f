// Stand-in for Unity: Component, Behaviour (enabled) and MonoBehaviour (Invoke, coroutines).
using System;
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject _gameObject;

    public GameObject gameObject => _gameObject;
    public Transform transform => _gameObject.transform;
    public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
    public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
    public T GetComponent<T>() => _gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => _gameObject.GetComponent(type);
    public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    internal bool _enabled = true, _awoken, _started, _onEnableCalled;

    public bool enabled { get { return _enabled; } set { Host.SetEnabled(this, value); } }
    public bool isActiveAndEnabled => _enabled && _gameObject._inScene && _gameObject.activeInHierarchy;
}

// Invokes run on scaled time until cancelled or the component is destroyed; coroutines stop
// when it is destroyed or its object deactivated.
public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, 0);
    public void CancelInvoke() => Host.CancelInvoke(this);
    public void StopAllCoroutines() => Host.StopCoroutines(this);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        if (repeatRate <= 0)
            throw new ArgumentException("Invoke repeat rate has to be larger than 0.00001F");
        Host.AddInvoke(this, methodName, time, repeatRate);
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (_destroyed || !gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        return Host.StartCoroutine(this, routine);
    }

    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null)
            routine._done = true;
    }
}
