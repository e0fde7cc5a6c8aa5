/*
 * Holds scene references so other scripts can hide content through the static instance, which is
 * set in Start, so callers must run after that. HideModel and HideVideo switch off renderers and
 * colliders rather than deactivating objects, so the objects stay active but are neither drawn nor
 * hit by raycasts.
 */
using UnityEngine;
using Vuforia;

public class AppManager : MonoBehaviour {
    public static AppManager instance;
    public GameObject tempModel;
    public GameObject[] tempVideo;
    public GameObject[] tempBtn;
    // Start is called before the first frame update
    void Start() {
        instance = this;
    }

    #region 일반 객체 OFF
    public void HideModel() {
        // Passing true also collects inactive children, so parts hidden with SetActive are
        // disabled too.
        Renderer[] renderers = tempModel.transform.GetComponentsInChildren<Renderer>(true);
        Collider[] colliders = tempModel.transform.GetComponentsInChildren<Collider>(true);

        foreach (var renderer in renderers) {
            renderer.enabled = false;
        }

        foreach (var collider in colliders) {
            collider.enabled = false;
        }

        // tempBtn needs at least two entries, and only the first two are hidden.
        tempBtn[0].SetActive(false);
        tempBtn[1].SetActive(false);
    }
    #endregion


    #region 비디오 객체 OFF
    public void HideVideo() {
        for (int i = 0; i < tempVideo.Length; i++) {
            tempVideo[i].GetComponent<VideoPlaybackBehaviour>().VideoPlayer.Play(false, 0);
            // Unlike HideModel, inactive children are skipped here.
            Renderer[] rd = tempVideo[i].GetComponentsInChildren<Renderer>();
            Collider[] cd = tempVideo[i].GetComponentsInChildren<Collider>();

            foreach (Renderer r in rd) {
                r.enabled = false;
            }

            foreach (Collider c in cd) {
                c.enabled = false;
            }

            // Pausing after Play leaves each video halted while it is hidden.
            tempVideo[i].GetComponent<VideoPlaybackBehaviour>().VideoPlayer.Pause();
        }
    }
    #endregion
}
