// Stand-in for the Unity engine's audio and video (UnityEngine, UnityEngine.Audio,
// UnityEngine.Video): nothing plays; sources and players keep their clip, settings and whether
// they play, and an AudioMixer keeps the values set on it.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        readonly List<AudioClip> m_OneShots = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool bypassEffects { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get; private set; }
        public IReadOnlyList<AudioClip> oneShots => m_OneShots; // stand-in only: clips given to PlayOneShot
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) => m_OneShots.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => m_OneShots.Add(clip);
    }

    public sealed class AudioReverbFilter : Behaviour
    {
        public float reverbLevel { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        // An exposed parameter is one that has been set (the scene builder sets the asset's ones).
        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
    }
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; }
    }
}

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; internal set; }
    }
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public event EventHandler loopPointReached;
        public void Play() { isPlaying = clip != null; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { isPaused = isPlaying; isPlaying = false; }
    }
}
