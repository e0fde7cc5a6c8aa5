// A small working replacement for the iTween plug-in: MoveTo slides an object in a straight line to
// its target over the time given, frame by frame, and ends exactly on the target.
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }

    public static class Defaults {
        public static EaseType easeType;
    }

    Vector3 from, to;
    float start, time;
    bool running;

    /// <summary>
    /// A new MoveTo on the same object replaces the one running.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time) {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.start = Time.time;
        tween.time = time;
        tween.running = true;
    }

    void Update() {
        if (!running) {
            return;
        }
        // Linear, the only ease there is: the share of the time passed is the share of the way.
        running = Time.time < start + time;
        transform.position = running ? Vector3.Lerp(from, to, (Time.time - start) / time) : to;
    }
}
