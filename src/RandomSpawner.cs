/*
 * Keeps or deletes this object once, seeded from its world and local position plus the arena seed.
 * A ChanceToStayAlive of 1 always keeps it. When the object stays, only this component is removed.
 */
using BattleGenerator;
using UnityEngine;

public class RandomSpawner : MonoBehaviour
{
  [Range(0.0f, 1f)]
  public float ChanceToStayAlive = 0.5f;

  private void Start()
  {
    Random.InitState(this.transform.position.GetHashCode() + this.transform.localPosition.GetHashCode() + StaticBattleGenerator.CurrentBattleParams.ArenaGeneratorSeed);
    if ((double) Random.value > (double) this.ChanceToStayAlive)
      Object.Destroy((Object) this.gameObject);
    else
      Object.Destroy((Object) this);
  }
}
