/*
 * Places the saved main character at this transform when the scene starts. The character is put in
 * fraction mask 1 at full health before spawning. The spawned hierarchy is then searched for a
 * head bone with a Rigidbody, and that bone is tagged "Player".
 */
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour
{
  private void Start()
  {
    this.Spawn(GameData.GetGameData().MainCharacter);
  }

  public void Spawn(HumanCharacter humanData)
  {
    humanData.FractionMask = 1;
    ((RPGGameObject) humanData).Position = this.transform.position;
    ((RPGGameObject) humanData).Orientation = this.transform.rotation;
    humanData.CurrentHealth = humanData.MaxHealth;
    // The search runs from the spawned object's parent, and only the first matching bone is
    // tagged.
    foreach (Transform componentsInChild in SpawnerRPGObjects.Spawn((RPGGameObject) humanData).ObjTransform.parent.GetComponentsInChildren<Transform>())
    {
      if (componentsInChild.name == "mixamorig:Head" && (UnityEngine.Object) componentsInChild.GetComponent<Rigidbody>() != (UnityEngine.Object) null)
      {
        componentsInChild.gameObject.tag = "Player";
        break;
      }
    }
  }

  private void Update()
  {
  }
}
