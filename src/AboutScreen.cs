/*
 * Acts as an entry screen: a UI callback or an Enter key release loads the Vuforia loading scene
 * by name, and Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutScreen : MonoBehaviour {
    public void OnStartAR() {
        Debug.Log("Starttt");
        SceneManager.LoadScene("Vuforia-2-Loading");
    }

    // Quit the app if the back button input is pressed.
    void Update() {
        // Only one key counts per frame because of the else-if chain.
        if (Input.GetKeyUp(KeyCode.Return)) {
            OnStartAR();
        }
        else if (Input.GetKeyUp(KeyCode.KeypadEnter)) {
            OnStartAR();
        }
        else if (Input.GetKeyUp(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
