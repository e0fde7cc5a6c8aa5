/*
 * Moves an object back and forth along one axis forever with iTween. Each call starts a tween of
 * maxDist units lasting TIME seconds, then schedules itself again after TIME seconds, with the
 * parity of count choosing the direction.
 */
using UnityEngine;

public class ArrowMove : MonoBehaviour {
    int count = 0;
    public bool isRotate;

    float maxDist = 7;
    float TIME = 0.7f;

    // Start is called before the first frame update
    void Start() {
        // Defaults is static, so this ease also applies to tweens that other scripts start.
        iTween.Defaults.easeType = iTween.EaseType.linear;
        ArrowUpDown();
    }

    void ArrowUpDown() {
        // Even counts move forward and odd counts move back, so count 0 goes +7, count 1 goes -7,
        // and the cycle repeats.
        if (count % 2 == 0) {
            if (isRotate) {
                // isRotate selects the x axis instead of y.
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + maxDist, transform.position.y, transform.position.z), TIME);
            }
            else {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y + maxDist, transform.position.z), TIME);
            }
        }
        else {
            if (isRotate) {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x - maxDist, transform.position.y, transform.position.z), TIME);
            }
            else {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x, transform.position.y - maxDist, transform.position.z), TIME);
            }
        }
        count++;

        // The delay equals the tween time, so each move begins as the last one ends.
        Invoke("ArrowUpDown", TIME);
    }
}
