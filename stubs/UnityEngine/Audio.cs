// Stand-in for the Unity engine's AudioClip and AudioSource: nothing sounds, playing time is tracked (no engine here).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, float lengthSeconds) { return new AudioClip { name = name, length = lengthSeconds }; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return Create(name, (float)lengthSamples / frequency);
        }
    }

    public class AudioSource : Behaviour
    {
        float playedAt = float.NegativeInfinity;
        bool playing;

        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;

        public bool isPlaying
        {
            // This is derived from Time.time rather than real playback, so a 2 s clip played at
            // time 5 stops counting at 7.
            get { return playing && clip != null && (loop || Time.time - playedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() { playing = false; }
    }
}
