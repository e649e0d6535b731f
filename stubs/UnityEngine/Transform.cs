// Stand-in for Unity: Transform and RectTransform (hierarchy, local and world pose; scale is always one).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform _parent;
    internal readonly List<Transform> _children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Transform parent { get { return _parent; } set { SetParent(value); } }
    public int childCount => _children.Count;
    public Transform GetChild(int index) => _children[index];
    public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
    public Matrix4x4 worldToLocalMatrix => Matrix4x4.InverseTR(position, rotation);

    public void SetParent(Transform p) => SetParent(p, true);

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == _parent)
            return;
        Vector3 pos = position;
        Quaternion rot = rotation;
        bool wasActive = gameObject.activeInHierarchy;
        Link(p);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
        Host.Reparented(gameObject, wasActive);
    }

    internal void Link(Transform p)
    {
        _parent?._children.Remove(this);
        _parent = p;
        p?._children.Add(this);
    }

    /// <summary>
    /// A root transform is left where it is here, while Unity moves it among the scene's root
    /// objects.
    /// </summary>
    public void SetSiblingIndex(int index)
    {
        if (_parent != null)
        {
            _parent._children.Remove(this);
            _parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
        }
    }

    public Vector3 position
    {
        get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
        set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
    }

    public Quaternion rotation
    {
        get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
        set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
    }

    public void LookAt(Transform target)
    {
        Vector3 forward = target.position - position;
        if (forward.sqrMagnitude > 1e-10f)
            rotation = Quaternion.LookRotation(forward);
    }

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Rotate(Quaternion.Euler(eulers), relativeTo);
    public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Rotate(Quaternion.AngleAxis(angle, axis), relativeTo);

    private void Rotate(Quaternion q, Space relativeTo)
    {
        if (relativeTo == Space.Self)
            localRotation = localRotation * q;
        else
            rotation = q * rotation;
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
}

public class RectTransform : Transform
{
    // With centred anchors and pivot, as the host builds its UI, the size is sizeDelta.
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
}
