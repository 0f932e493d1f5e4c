// Stand-in for Unity's data components (UnityEngine, UnityEngine.UI): they hold what the scripts set
// and nothing is drawn or played. An AudioSource counts as playing from Play until Pause or, unless
// it loops, until its clip's length has passed.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { _name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour { }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { _name = name, length = lengthSamples / (float)frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float startTime;

        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);
        public void Play() { playing = true; startTime = Time.time; }
        public void Pause() => playing = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
