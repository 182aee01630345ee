// Stand-in for Unity's AudioSource (UnityEngine): the speakers here; it logs what it starts and stops, nothing is heard.
namespace UnityEngine {
    public sealed class AudioSource : Behaviour {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>From Play until Stop: a blank clip never ends by itself.</summary>
        public bool isPlaying { get; private set; }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay) {
            isPlaying = true;
            Debug.Log("[AudioSource] " + name + " plays " + clip.name + (loop ? " looped" : "") + (delay > 0f ? " after " + delay + " s" : ""));
        }

        public void PlayOneShot(AudioClip clip) {
            Debug.Log("[AudioSource] " + name + " plays " + clip.name + " alongside");
        }

        public void Stop() {
            if (!isPlaying) { return; }
            isPlaying = false;
            Debug.Log("[AudioSource] " + name + " stops " + clip.name);
        }
    }
}
