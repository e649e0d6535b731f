/*
 * Plays a random clip when something enters this trigger or when a global damage event fires. A
 * request is skipped while a clip is still playing, so the current clip is not cut off.
 */
using TPC_Controller;
using DZInteractiveObject = TPC_Controller.DZInteractiveObject;
using UnityEngine;

public class FansController : MonoBehaviour
{
    AudioSource _as;
    [SerializeField]
    AudioClip[] _clips;

    void Start()
    {
        _as = GetComponent<AudioSource>();
        TPCGlobalEventSystem.OnBlock += OnBlock;
        TPCGlobalEventSystem.OnDamage += OnDamage;
    }

    void OnTriggerEnter(Collider c)
    {
        StartPlay();
    }

    void OnDestroy()
    {
        // These are static events, so they must be unsubscribed here or they would keep calling
        // this destroyed object.
        TPCGlobalEventSystem.OnBlock -= OnBlock;
        TPCGlobalEventSystem.OnDamage -= OnDamage;
    }

    void OnDamage(DamageParameters damag, DZInteractiveObject.InteractiveObject reciver)
    {
        StartPlay();
    }
    void OnBlock(DamageParameters damag, DZInteractiveObject.InteractiveObject reciver)
    {
    }

    void StartPlay()
    {
        if (!_as.isPlaying)
        {
            // The int overload of Random.Range excludes its upper bound, giving an index from 0 to
            // Length - 1. The array must hold at least one clip.
            _as.clip = _clips[Random.Range(0, _clips.Length)];
            _as.Play();
        }
    }
}
