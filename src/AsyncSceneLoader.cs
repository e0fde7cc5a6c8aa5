/*
 * Waits loadingDelay seconds, then loads the scene after the active one in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncSceneLoader : MonoBehaviour {
    public float loadingDelay = 5;

    // Start is called before the first frame update
    void Start() {
        StartCoroutine(LoadNextSceneAfter(loadingDelay));
    }

    IEnumerator LoadNextSceneAfter(float seconds) {
        yield return new WaitForSeconds(seconds);
        // A scene must exist at the next build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
