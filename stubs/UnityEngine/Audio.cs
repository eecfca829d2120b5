// Stand-in for the Unity engine's audio: sources keep their settings and play state; no sound is made.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        /// <summary>
        /// Only Stop and Pause end playback, so a non-looping source still counts as playing after
        /// its clip would have ended, unlike Unity.
        /// </summary>
        public bool isPlaying { get { return m_Playing && isActiveAndEnabled; } }

        public void Play() { m_Playing = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { m_Playing = clip != null; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
