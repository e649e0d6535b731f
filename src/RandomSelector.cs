/*
 * Keeps TargetCount randomly chosen children and destroys the rest. The choice is seeded from
 * position and the arena seed, so the same arena gives the same result. With 5 children and a
 * target of 2, three are removed. If there are fewer children than the target, the loop does not
 * run.
 */
using BattleGenerator;
using System.Collections.Generic;
using UnityEngine;

public class RandomSelector : MonoBehaviour
{
  public int TargetCount = 2;

  private void Start()
  {
    List<GameObject> gameObjectList = new List<GameObject>();
    Random.InitState(this.transform.position.GetHashCode() + StaticBattleGenerator.CurrentBattleParams.ArenaGeneratorSeed);
    foreach (Transform transform in this.transform)
      gameObjectList.Add(transform.gameObject);
    int num = gameObjectList.Count - this.TargetCount;
    for (int index = 0; index < num; ++index)
    {
      int index1 = Random.Range(0, gameObjectList.Count);
      Object.Destroy((Object) gameObjectList[index1]);
      // Removing from the list keeps later random indices pointing at children that are still
      // alive.
      gameObjectList.RemoveAt(index1);
    }
    Object.Destroy((Object) this);
  }
}
