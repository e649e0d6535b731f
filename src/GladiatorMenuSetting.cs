/*
 * Binds the settings screen's sliders and mute toggles to PlayerPrefs and applies changes at once.
 * Start loads the saved values before adding listeners, so loading does not trigger saves. Slider
 * changes save both sliders and refresh the camera offset and turn sensitivity if those components
 * are in the scene. Toggle changes save both mute states and set the mixer volumes.
 */
using TPC_Controller;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class GladiatorMenuSetting : MonoBehaviour
{
    public AudioMixerGroup MusicMixer;
    public AudioMixerGroup EffectMixer;
    public Slider SensitivitySlider;
    public Slider CameraAngleSlider;
    public Toggle MusicToggle;
    public Toggle EffectsToggle;

    // Сюда записываем переменные которые нужно сохранять при загрузке игры
    private const string _sensitivitySaveString = "_sensitivity"; 
    private const string _cameraAngleSaveString = "_cameraAngle"; 
    /// <summary>
    /// These two keys must match AudioSetterOnStart, which reads the same values to set the mixers
    /// at scene start.
    /// </summary>
    private const string _musicSaveString = "_musicSaveString";
    private const string _effectSaveString = "_effectSaveString";

    private void Start()
    {
        SensitivitySlider.value = PlayerPrefs.GetFloat(_sensitivitySaveString, 1f);
        CameraAngleSlider.value = PlayerPrefs.GetFloat(_cameraAngleSaveString, 1f);
        // A toggle that is on means muted. The pref is stored as 0 when on and 1 when off, and
        // anything under 0.1 loads as on.
        MusicToggle.isOn = PlayerPrefs.GetFloat(_musicSaveString, 1f) < 0.1;
        EffectsToggle.isOn = PlayerPrefs.GetFloat(_effectSaveString, 1f) < 0.1;
        SensitivitySlider.onValueChanged.AddListener(OnValueChange);
        CameraAngleSlider.onValueChanged.AddListener(OnValueChange);
        MusicToggle.onValueChanged.AddListener(OnToggled);
        EffectsToggle.onValueChanged.AddListener(OnToggled);
    }

    private void OnDestroy()
    {
        SensitivitySlider.onValueChanged.RemoveListener(OnValueChange);
        CameraAngleSlider.onValueChanged.RemoveListener(OnValueChange);
    }

    private void OnValueChange(float vol)
    {
        PlayerPrefs.SetFloat(_sensitivitySaveString, SensitivitySlider.value);  // сохранение переменной
        PlayerPrefs.SetFloat(_cameraAngleSaveString, CameraAngleSlider.value);

        // FindObjectOfType searches the loaded scene each time a slider moves, and either
        // component may be absent.
        CameraAutoOffseter cao = FindObjectOfType<CameraAutoOffseter>();
        if (cao != null)
        {
            cao.RepositionOffsets();
        }

        // далее выполняем определённую задачу после изменения положения слайдера
        CameraTurner ct = FindObjectOfType<CameraTurner>();
        if (ct != null)
        {
            ct.Sensitivity = SensitivitySlider.value;
        }

       
    }
    private void OnToggled(bool tog)
    {
        PlayerPrefs.SetFloat(_musicSaveString, MusicToggle.isOn?0:1); // сохраняем эту переменную
        PlayerPrefs.SetFloat(_effectSaveString, EffectsToggle.isOn ? 0 : 1); // сохраняем эту переменную

        // -80 dB when muted and 0 dB otherwise, matching what AudioSetterOnStart computes from the
        // stored 0 and 1.
        MusicMixer.audioMixer.SetFloat("musicVolume", MusicToggle.isOn ? -80 : 0);
        EffectMixer.audioMixer.SetFloat("effectVolume", EffectsToggle.isOn ? -80 : 0);
    }
}
