// Stand-in for UnityEngine.AudioSource (Unity can't be had here): no sound device, it only keeps its state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
