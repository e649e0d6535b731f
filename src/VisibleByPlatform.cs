/*
 * Deactivates its object at start unless the running platform is listed in platforms; an empty
 * list hides it everywhere.
 */
using UnityEngine;

public class VisibleByPlatform : MonoBehaviour {
    public RuntimePlatform[] platforms;
	// Use this for initialization
	void Start () {
		foreach (var platform in platforms)
		{
		    if (platform == Application.platform)
		        return;
		}
	    gameObject.SetActive(false);
	}

	void Update () {
	}
	
}
