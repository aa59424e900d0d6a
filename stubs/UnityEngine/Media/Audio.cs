// Stand-in for Unity's AudioSource, AudioClip and ParticleSystem: nothing plays; play calls are recorded.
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
        [System.NonSerialized] public int playCount;        // Play and PlayOneShot calls (not copied to clones)
        [System.NonSerialized] public AudioClip lastPlayed;

        public void Play() { playCount++; lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { playCount++; lastPlayed = clip; }
    }

    public class ParticleSystem : Component
    {
        [System.NonSerialized] public int playCount;

        public void Play() { playCount++; }
        public void Clear() { }
    }
}
