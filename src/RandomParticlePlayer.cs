/*
 * Starts and stops a particle system, with its optional AudioSource, at random times. Each frame
 * the chance of starting is deltaTime divided by ExpectedInterval. At 5 seconds and 0.02-second
 * frames that is 0.4% per frame, about 5 seconds on average. With Toggle set, stopping uses an
 * interval 1.3 times longer. Sound plays only on start.
 */
using UnityEngine;

public class RandomParticlePlayer : MonoBehaviour
{
  public float ExpectedInterval = 5f;
  public bool Toggle;
  private ParticleSystem _particleSystem;
  private AudioSource _audioSource;

  private void Start()
  {
    this._particleSystem = this.GetComponent<ParticleSystem>();
    this._audioSource = this.GetComponent<AudioSource>();
    // Stopped first so that Update's first branch governs the first start.
    this._particleSystem.Stop();
  }

  private void Update()
  {
    if (this._particleSystem.isStopped)
    {
      if ((double) Random.Range(0.0f, this.ExpectedInterval) >= (double) Time.deltaTime)
        return;
      this._particleSystem.Play();
      if (!((UnityEngine.Object) this._audioSource != (UnityEngine.Object) null))
        return;
      this._audioSource.Play();
    }
    else
    {
      if (!this._particleSystem.isPlaying || !this.Toggle || (double) Random.Range(0.0f, this.ExpectedInterval * 1.3f) >= (double) Time.deltaTime)
        return;
      this._particleSystem.Stop();
    }
  }
}
