/*
 * Applies the saved music and effect volumes to their audio mixers once at scene start. It reads
 * the same PlayerPrefs keys that GladiatorMenuSetting writes.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Устанавливает громкость звука на основе сохранения в плей префс
/// </summary>
public class AudioSetterOnStart : MonoBehaviour
{
    [SerializeField]
    private AudioMixerGroup _musicMixer;

    [SerializeField]
    private AudioMixerGroup _effectMixer;

    public const string _musicSaveString = "_musicSaveString";
    public const string _effectSaveString = "_effectSaveString";

    private void Start()
    {
        // Maps the saved level v to decibels as -(v-1)^4*80. So v=1 (the default) gives 0 dB, v=0
        // gives -80 dB and v=0.5 gives -5 dB.
        _musicMixer.audioMixer.SetFloat("musicVolume", -Mathf.Pow(PlayerPrefs.GetFloat(_musicSaveString, 1) - 1, 4) * 80);
        _effectMixer.audioMixer.SetFloat("effectVolume", -Mathf.Pow(PlayerPrefs.GetFloat(_effectSaveString, 1) - 1, 4) * 80);
    }

    private void Update()
    {
    }

}
