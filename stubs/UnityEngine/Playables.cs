// Stand-in for UnityEngine.Playables: a PlayableDirector whose timeline time runs in scaled time while it plays.
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public double time;
        public bool playOnAwake = true;
        public PlayState state;

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            state = PlayState.Playing;
        }

        void Update()
        {
            if (state == PlayState.Playing) time += Time.deltaTime;
        }
    }
}
