// Stand-in for Unity: AudioClip, AudioSource (a clip plays for its length in real time) and the
// audio mixer (UnityEngine.Audio), which keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; the host sets it (one by default).
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        private bool _playing;
        private double _startedAt;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public bool isPlaying => _playing && _clip != null && Time._unscaledTime - _startedAt < _clip.length;
        public void Stop() => _playing = false;
        private void OnDisable() => _playing = false;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _playing = true;
            _startedAt = Time._unscaledTime;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup() : this(new AudioMixer()) { }
        public AudioMixerGroup(AudioMixer mixer) { audioMixer = mixer; }

        public AudioMixer audioMixer { get; }
    }
}
