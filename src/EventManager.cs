/*
 * Handles UI button callbacks by flipping the shared flags in Constant and forwarding calls to the
 * TouchManager, UIContoller and AppManager singletons, whose instance fields must already be set.
 * BtnOpen and BtnTutorial toggle on each call: the first sets the flag and disables the pressed
 * Button, and the next clears it and enables the Button again. The mode buttons set APP_MODE and
 * hide the other mode's content.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
    }

    #region 일반 객체 버튼 FUNC
    public void BtnOpen(GameObject temp) {
        if (!Constant.FLAG_MACHINE) {
            Constant.FLAG_MACHINE = true;
            // Once disabled, this Button no longer sends clicks, so the else branch runs only when
            // BtnOpen is called another way.
            temp.GetComponent<UnityEngine.UI.Button>().enabled = false;
            TouchManager.instance.AnimModelOpen(true);

            UIContoller.instance.BtnTextChange("Close Model");
        }
        else {
            Constant.FLAG_MACHINE = false;
            temp.GetComponent<UnityEngine.UI.Button>().enabled = true;
            TouchManager.instance.AnimModelOpen(false);

            UIContoller.instance.BtnTextChange("Open Model");
        }
    }

    public void BtnTutorial(GameObject temp) {
        if (!Constant.FLAG_TUTORIAL) {
            Constant.FLAG_TUTORIAL = true;
            temp.GetComponent<UnityEngine.UI.Button>().enabled = false;
            TouchManager.instance.InitTutorial(true);
        }
        else {
            Constant.FLAG_TUTORIAL = false;
            temp.GetComponent<UnityEngine.UI.Button>().enabled = true;

            TouchManager.instance.InitTutorial(false);
        }
    }

    /// <summary>
    /// Confirming leaves FLAG_TUTORIAL set and restarts the tutorial before the popup is hidden.
    /// </summary>
    public void BtnYes() {
        TouchManager.instance.ResetTutorial();
        UIContoller.instance.UIPopupHide();

        UIContoller.instance.UIBtnLogicWithCondition(true);
    }

    public void BtnNo() {
        // Declining matches the off branch of BtnTutorial but does not enable any Button again.
        Constant.FLAG_TUTORIAL = false;
        TouchManager.instance.InitTutorial(false);

        UIContoller.instance.UIBtnLogic(true);
        UIContoller.instance.UIPopupHide();
    }
    #endregion

    #region 비디오/객체 버튼 FUNC
    public void BtnModeVideo() {
        Constant.APP_MODE = Constant.MODE_VIDEO;
        // The label and the model animation are reset before the model is hidden.
        UIContoller.instance.BtnTextChange("Open Model");
        UIContoller.instance.BtnTabLogic(Constant.MODE_VIDEO);

        TouchManager.instance.ResetAnim();

        AppManager.instance.HideModel();
    }

    public void BtnModeModel() {
        Constant.APP_MODE = Constant.MODE_MODEL;
        UIContoller.instance.BtnTabLogic(Constant.MODE_MODEL);

        // Every video in tempVideo is paused and hidden.
        AppManager.instance.HideVideo();
    }
    #endregion
}
