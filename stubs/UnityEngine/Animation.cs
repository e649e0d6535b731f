// Stand-in for Unity: Animator with a controller the host gives it (named states with lengths,
// transitions on bool parameters and triggers); time in a state moves with the frames.
using System.Collections.Generic;

namespace UnityEngine;

public class RuntimeAnimatorController : Object
{
    internal class Transition
    {
        internal string From, To, Parameter;
        internal bool Value;
    }

    internal readonly string _defaultState;
    internal readonly Dictionary<string, float> _lengths = new Dictionary<string, float>();
    internal readonly List<Transition> _transitions = new List<Transition>();

    public RuntimeAnimatorController(string defaultState, float length)
    {
        _defaultState = defaultState;
        _lengths[defaultState] = length;
    }

    public RuntimeAnimatorController AddState(string name, float length)
    {
        _lengths[name] = length;
        return this;
    }

    // From null means from any other state; parameter is a bool that must equal value, or a trigger.
    public RuntimeAnimatorController AddTransition(string from, string to, string parameter, bool value = true)
    {
        _transitions.Add(new Transition { From = from, To = to, Parameter = parameter, Value = value });
        return this;
    }
}

public struct AnimatorStateInfo
{
    private readonly string _name;
    private readonly float _length, _time;

    internal AnimatorStateInfo(string name, float length, float time)
    {
        _name = name;
        _length = length;
        _time = time;
    }

    public bool IsName(string name) => _name != null && (name == _name || name == "Base Layer." + _name);
    public float length => _length;
    public float normalizedTime => _length > 0 ? _time / _length : 0;
}

public class Animator : Behaviour
{
    [SerializeField] private RuntimeAnimatorController _controller;
    private string _state;
    private float _timeInState;
    private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
    private readonly HashSet<string> _triggers = new HashSet<string>();

    public RuntimeAnimatorController runtimeAnimatorController
    {
        get { return _controller; }
        set
        {
            _controller = value;
            Rebind();
        }
    }

    public void SetBool(string name, bool value) => _bools[name] = value;
    private bool GetBool(string name) => _bools.TryGetValue(name, out bool v) && v;
    public void SetTrigger(string name) => _triggers.Add(name);

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
        _state == null ? new AnimatorStateInfo(null, 0, 0) : new AnimatorStateInfo(_state, _controller._lengths[_state], _timeInState);

    // Re-enabling starts the controller over, as Unity's Animator does.
    private void OnEnable() => Rebind();

    private void Rebind()
    {
        _state = _controller?._defaultState;
        _timeInState = 0;
        _bools.Clear();
        _triggers.Clear();
    }

    // One frame: the first transition whose condition holds is taken, then time moves on.
    internal void Tick(float dt)
    {
        if (_state == null)
            return;
        foreach (RuntimeAnimatorController.Transition t in _controller._transitions)
        {
            bool from = t.From == null ? t.To != _state : t.From == _state;
            if (from && (_triggers.Remove(t.Parameter) || (!_triggers.Contains(t.Parameter) && GetBool(t.Parameter) == t.Value)))
            {
                _state = t.To;
                _timeInState = 0;
                break;
            }
        }
        _timeInState += dt;
    }
}
