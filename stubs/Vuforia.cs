// Stand-in for Vuforia's video playback: no camera and no decoding. The player only keeps whether it
// is playing and at which position.
namespace Vuforia {
    public class VideoPlaybackBehaviour : UnityEngine.MonoBehaviour {
        public VideoPlayer VideoPlayer { get; } = new VideoPlayer();
    }

    public class VideoPlayer {
        public bool isPlaying;
        public float position;

        public void Play(bool fullScreen, float seekPosition) {
            position = seekPosition;
            isPlaying = true;
        }

        public void Pause() {
            isPlaying = false;
        }
    }
}
