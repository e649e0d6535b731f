/*
 * Gives arena props a repeatable random rotation, seeded from position plus the arena seed. The
 * integer Range(0, 4) gives whole quarter turns of 0, 90, 180 or 270 degrees per axis. Around up,
 * the turn is a whole degree from 0 to 359.
 */
using BattleGenerator;
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
  public bool RotateBox;
  public bool RotateAroundUp;

  private void Start()
  {
    Random.InitState(this.transform.position.GetHashCode() + StaticBattleGenerator.CurrentBattleParams.ArenaGeneratorSeed);
    if (this.RotateBox)
      this.transform.Rotate(new Vector3((float) (90 * Random.Range(0, 4)), (float) (90 * Random.Range(0, 4)), (float) (90 * Random.Range(0, 4))));
    if (this.RotateAroundUp)
      this.transform.Rotate(Vector3.up, (float) Random.Range(0, 360), Space.Self);
    // Removes only this component, leaving the rotated object in place.
    Object.Destroy((Object) this);
  }
}
