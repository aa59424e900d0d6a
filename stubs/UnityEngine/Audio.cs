// Stand-in for Unity's AudioSource, AudioClip and ParticleSystem: nothing plays; an AudioSource records the clip it last played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        [System.NonSerialized] public AudioClip lastPlayed; // not copied to clones

        public void Play() { lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { lastPlayed = clip; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Clear() { }
    }
}
