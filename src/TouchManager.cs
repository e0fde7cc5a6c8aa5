/*
 * Runs a three-step tap tutorial on an animated model. Each single-finger touch release is raycast
 * into the scene, and a hit on the current step's button or arrow fires that step's open or close
 * trigger on the model's Animator. INDEX holds the step and FLAG_TUTO whether that step's part is
 * open. A second tap closes the part and moves to the next arrow; finishing the last step hides
 * UIContoller's buttons and shows its popup a second later. Taps do nothing until
 * InitTutorial(true) or ResetTutorial sets INDEX to 0.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour 
{

	
	/// <summary>
	/// Awake reads the Animator from this object, and every animation trigger goes through it.
	/// </summary>
	public GameObject tempModel;

	public GameObject tempMarkar;
	public GameObject tempEmpty;
	/// <summary>
	/// Entries 0 to 2 are the arrows for steps 0 to 2.
	/// </summary>
	public GameObject[] tempArrow;

	private Animator tempAnimator;
	/// <summary>
	/// Static, so it is shared by every TouchManager; Awake resets it so each load starts with the
	/// part closed.
	/// </summary>
	private static bool FLAG_TUTO = false;
	/// <summary>
	/// -1 means no tutorial, 0 to 2 is the current step, and 3 means finished.
	/// </summary>
	private int INDEX = -1;

	public static TouchManager instance = null;

	void Awake()
	{
		instance = this;
		FLAG_TUTO = false;
		INDEX = -1;
		tempAnimator = tempModel.GetComponent<Animator>();
	}
		
	void Update() 
	{
		// touch event
		if (Input.touchCount == 1) 
		{
			// 손가락을 땔때
			if (Input.GetTouch ( 0).phase == TouchPhase.Ended) 
			{
				// Only the release of a lone touch counts; multi-finger touches are ignored.
				DetectRaycast (Input.GetTouch (0).position);
			}
		}
	}

	void DetectRaycast (Vector3 pos)
	{
		RaycastHit hit = new RaycastHit ();

		Ray ray = Camera.main.ScreenPointToRay (pos);

		if (Physics.Raycast (ray, out hit))
		{			
			// Example: with INDEX 0, a first tap on powderBtn opens (MachineDPOpen). A second tap
			// closes it (MachineDPClose), hides arrow 0, shows arrow 1 and sets INDEX to 1.
			if (INDEX == 0) 
			{
				if (hit.transform.name.StartsWith ("powderBtn") ||
				   hit.transform.name.StartsWith ("arrow1")) 
				{
					if (!FLAG_TUTO) 
					{
						FLAG_TUTO = true;
						AnimOne ();
					}else
					{
						// Cleared before AnimOne because AnimOne reads the flag to choose the
						// close trigger.
						FLAG_TUTO = false;
						AnimOne ();
						JumpNextArrow ();
					}
					// Stops the later step checks from running against the INDEX that
					// JumpNextArrow just advanced.
					return;
				}
			}

			if (INDEX == 1) 
			{
				if (hit.transform.name.StartsWith ("NobBtn") ||
				   hit.transform.name.StartsWith ("arrow2")) 
				{
					if (!FLAG_TUTO) 
					{
						FLAG_TUTO = true;
						AnimTwo ();
					}else
					{
						FLAG_TUTO = false;
						AnimTwo ();
						JumpNextArrow ();
					}
					return;
				}
			}
				
			if (INDEX == 2) 
			{
				if (hit.transform.name.StartsWith ("gateBtn") ||
				   hit.transform.name.StartsWith ("arrow3")) 
				{
					if (!FLAG_TUTO) 
					{
						FLAG_TUTO = true;
						AnimThree ();
					}else
					{
						FLAG_TUTO = false;
						AnimThree ();
						JumpNextArrow ();
					}
				}
			}
		}
	}

	public void AnimModelOpen(bool flag)
	{			
		if (flag) 
		{			
			tempAnimator.SetTrigger ("MachineOpen");	
		}else
		{
			tempAnimator.SetTrigger ("MachineClose");	
		}

	}

	// 처음 우선 불러줄 함수
	public void InitTutorial(bool flag)
	{
		// Off also clears FLAG_TUTO and hides all three arrows.
		if (flag) 
		{	
			tempArrow[0].SetActive (true);
			INDEX = 0;

		} else 
		{
			FLAG_TUTO = false;
			INDEX = -1;
			tempArrow[0].SetActive (false);
			tempArrow[1].SetActive (false);
			tempArrow[2].SetActive (false);
		}
	}
		
	public void AnimOne()
	{		
		if (FLAG_TUTO) 
		{			
			tempAnimator.SetTrigger ("MachineDPOpen");					
		}else
		{
			tempAnimator.SetTrigger ("MachineDPClose");
		}
	}


	public void AnimTwo()
	{
		if (FLAG_TUTO) 
		{			
			tempAnimator.SetTrigger ("MachineNobOpen");					
		}else
		{
			tempAnimator.SetTrigger ("MachineNobClose");
		}
	}

	public void AnimThree()
	{
		if (FLAG_TUTO) 
		{			
			tempAnimator.SetTrigger ("MachineGateOpen");					
		}else
		{
			tempAnimator.SetTrigger ("MachineGateClose");
		}
	}


	// 한번에 다음 화살표로 넘어가는 함수
	void JumpNextArrow()
	{
		// INDEX 3 matches no branch in DetectRaycast, so taps after the last step are ignored.
		// Invoke calls UIPopupShow by name after 1 second.
		switch(INDEX)
		{
		case 0:
			tempArrow[0].SetActive (false);
			tempArrow[1].SetActive (true);
			INDEX = 1;
			break;

		case 1:
			tempArrow[1].SetActive (false);
			tempArrow[2].SetActive (true);
			INDEX = 2;
			break;

		case 2:
			tempArrow[2].SetActive (false);						
			UIContoller.instance.UIBtnLogic (false);
			UIContoller.instance.Invoke ("UIPopupShow", 1f);
			INDEX = 3;
			break;

		case 3:
			break;
		}
	}

	public void ResetTutorial()
	{
		// Only shows arrow 0; FLAG_TUTO and the other arrows keep their current state.
		INDEX = 0;
		tempArrow[INDEX].SetActive (true);
	}

	public void ResetAnim()
	{
		// Unlike InitTutorial(false), this also clears the shared Constant flags and fires
		// ResetModel on the Animator.
		Constant.FLAG_MACHINE = false;
		Constant.FLAG_TUTORIAL = false;
		FLAG_TUTO = false;
		INDEX = -1;
		tempArrow[0].SetActive (false);
		tempArrow[1].SetActive (false);
		tempArrow[2].SetActive (false);
		tempAnimator.SetTrigger ("ResetModel");
	}

}
