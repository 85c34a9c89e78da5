// Stand-in for UnityEngine.Playables: a PlayableDirector that plays on awake, its timeline time running in scaled time.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public double time;

        void Update()
        {
            time += Time.deltaTime;
        }
    }
}
