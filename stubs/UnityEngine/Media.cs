// Stand-in for Unity's audio, camera, light, collider and render assets (blank placeholders, no output).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays true until Stop, unlike Unity, where it clears when playback ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                // Tags are ignored here, unlike Unity's lookup for a MainCamera-tagged camera.
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Collider : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Shader shader;
    }
}
