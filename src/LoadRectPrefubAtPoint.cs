/*
 * Spawns its prefab as a child at this object's position and rotation on each enable, and destroys
 * that copy on disable.
 */
using UnityEngine;

public class LoadRectPrefubAtPoint : MonoBehaviour {

    [SerializeField]
    private RectTransform _prefub;

    private Transform _inst;
	// Use this for initialization
	void OnEnable ()
	{
	    _inst = Instantiate(_prefub, transform.position, transform.rotation, transform);
	}
	
    void OnDisable()
    {
        Destroy(_inst.gameObject);
    }
}
