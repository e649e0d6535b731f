using UnityEngine;
using TPC_Controller.DZInteractiveObject;
using DZ_RPG_Engine;
using AdapterRPGtoTPC;

public class AutoSpawner : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// First spawn after one second, then one every 50 seconds for as long as this component is
		// enabled.
		InvokeRepeating("Work", 1, 50);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void Work()
	{
		// Needs a BotConfigurator on the same GameObject.
		GetComponent<BotConfigurator>().Spawn();
	}
}
