// Stand-in for Unity: UnityEngine.Events (UnityEvent with persistent and runtime listeners) and
// UnityEngine.EventSystems (the pointer handlers a click reaches).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        /// <summary>
        /// Only int and bool fixed arguments are kept in this stub; Unity's persistent calls can
        /// also carry a float, a string or an object.
        /// </summary>
        [SerializeField] internal Object _target;
        [SerializeField] internal string _methodName;
        [SerializeField] internal int? _intArgument;
        [SerializeField] internal bool? _boolArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> _persistentCalls = new List<PersistentCall>();

        // A listener wired as in the inspector: a method by name, with no argument, the event's or
        // an int set with it.
        public void AddPersistentListener(Object target, string method, int? argument = null) =>
            _persistentCalls.Add(new PersistentCall { _target = target, _methodName = method, _intArgument = argument });

        // One with a bool set in the inspector, as GameObject.SetActive(true).
        public void AddPersistentListener(Object target, string method, bool argument) =>
            _persistentCalls.Add(new PersistentCall { _target = target, _methodName = method, _boolArgument = argument });

            // Persistent listeners first, then the ones added by code, as Unity calls them.
        protected void Call(IEnumerable<Delegate> runtime, object[] args)
        {
            foreach (PersistentCall call in _persistentCalls.ToArray())
            {
                if (call._target == null)
                    continue;
                object[] given = call._intArgument.HasValue ? new object[] { call._intArgument.Value }
                    : call._boolArgument.HasValue ? new object[] { call._boolArgument.Value } : args;
                // The method is found by name and argument count only, not by the argument types
                // that Unity's inspector wiring records.
                MethodInfo m = Host.FindMethod(call._target.GetType(), call._methodName, given.Length);
                MethodInfo bare = Host.FindMethod(call._target.GetType(), call._methodName, 0);
                Host.Guard(() => (m ?? bare ?? throw new MissingMethodException(call._target.GetType().Name, call._methodName)).Invoke(call._target, m != null ? given : new object[0]));
            }
            foreach (Delegate d in runtime)
                Host.Guard(() => d.DynamicInvoke(args));
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();
        public void Invoke() => Call(_calls.ToArray(), new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();
        public void Invoke(T0 arg0) => Call(_calls.ToArray(), new object[] { arg0 });
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1>> _calls = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => _calls.Remove(call);
        public void RemoveAllListeners() => _calls.Clear();
        public void Invoke(T0 arg0, T1 arg1) => Call(_calls.ToArray(), new object[] { arg0, arg1 });
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>
    /// An empty component in this stub; Unity's EventSystem also tracks the selected object and
    /// drives input modules.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored, and position is the only member; Unity's
        /// PointerEventData also carries the button, press position, click count and more.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}
