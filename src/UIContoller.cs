/*
 * Holds the buttons, popup, label and tabs that TouchManager and other code reach through the
 * static instance. It enables or disables two action buttons, shows or hides a popup, sets a
 * label's text, and makes one of two tab buttons clickable. TouchManager calls UIPopupShow by name
 * through Invoke, so renaming that method breaks the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContoller : MonoBehaviour 
{
	
	public static UIContoller instance;

	public GameObject[] tempBtn;
	public GameObject tempPopup;


	public Text btnText;
	// 닫는 버튼, 여는 버튼
	public GameObject[] btnTab;

	void Awake()
	{
		instance = this;

		// Tab 1 starts disabled, matching the state BtnTabLogic(1) sets for the model mode the app starts in.
		btnTab [1].GetComponent<Button> ().enabled = false;
	}

	// 버튼 로직
	public void UIBtnLogic(bool flag)
	{
		// If either button is null, neither one changes.
		if (tempBtn[0] != null && tempBtn[1] != null) 
		{
			tempBtn[0].GetComponent<Button>().enabled = flag;
			tempBtn[1].GetComponent<Button>().enabled = flag;
			tempBtn [0].SetActive (flag);
			tempBtn [1].SetActive (flag);
		}
	}

	/// <summary>
	/// Unlike UIBtnLogic, only button 0's Button component is toggled; button 1 is shown or hidden
	/// with its click state left as it was.
	/// </summary>
	public void UIBtnLogicWithCondition(bool flag)
	{
		if (tempBtn[0] != null && tempBtn[1] != null) 
		{
			tempBtn[0].GetComponent<Button>().enabled = flag;
			tempBtn [0].SetActive (flag);
			tempBtn [1].SetActive (flag);
		}
	}

	public void UIPopupShow()
	{		
		tempPopup.SetActive (true);
	}

	public void UIPopupHide()
	{		
		tempPopup.SetActive (false);
	}

	public void BtnTextChange(string str)
	{
		btnText.text = str;
	}

	public void BtnTabLogic(int tab)
	{
		// Exactly one tab stays clickable: MODE_VIDEO leaves tab 1 clickable, and any other value
		// leaves tab 0 clickable.
		if (tab == Constant.MODE_VIDEO) 
		{
			btnTab [0].GetComponent<Button> ().enabled = false;
			btnTab [1].GetComponent<Button> ().enabled = true;
		} else 
		{
			btnTab [0].GetComponent<Button> ().enabled = true;
			btnTab [1].GetComponent<Button> ().enabled = false;
		}
	}






}
