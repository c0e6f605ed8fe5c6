// Stand-in for Unity's AudioSource (UnityEngine): holds clip and settings and tracks what is playing and for how long.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float playedTime;
        private float oneShotLeft;
        private float lastRealtime = -1f;

        public AudioSource() { }

        public AudioClip clip { get; set; }
        /// <summary>
        /// Any value is stored as given, whereas Unity clamps volume to the 0 to 1 range.
        /// </summary>
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public void Play()
        {
            lastRealtime = Time.realtimeSinceStartup;
            playedTime = 0f;
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            playedTime = 0f;
            oneShotLeft = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            lastRealtime = Time.realtimeSinceStartup;
            float duration = clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
            if (duration > oneShotLeft) oneShotLeft = duration;
        }

        // A temporary "One shot audio" object at the point, removed once the clip has played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
        }

        // Audio runs on real time, so it keeps going when Time.timeScale changes.
        internal override void EngineUpdate()
        {
            float now = Time.realtimeSinceStartup;
            float dt = lastRealtime < 0f ? 0f : Mathf.Max(0f, now - lastRealtime);
            lastRealtime = now;
            if (oneShotLeft > 0f) oneShotLeft = Mathf.Max(0f, oneShotLeft - dt);
            if (!playing || clip == null) return;
            playedTime += dt * Mathf.Abs(pitch);
            if (playedTime >= clip.length)
            {
                if (loop && clip.length > 0f) playedTime %= clip.length;
                else { playing = false; playedTime = 0f; }
            }
        }
    }
}
