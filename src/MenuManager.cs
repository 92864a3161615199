/*
 * Drives the main menu's fade overlay. On start, the shadow plays its hide animation for one
 * second. The play button plays sound 6, fades the shadow in, shows a loading panel and then loads
 * ScenesIntro.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
	
	#region singleton
	SettingController settingController;
	#endregion

	#region GameObject
	public GameObject popupShadow,popupLoading;
	#endregion

	// ------------------------------------------------ METHOD

	void Start ()
	{
		settingController = Singleton<SettingController>.Instance;
		StartCoroutine (delayLoadStart ());
	}

	// ------

	IEnumerator delayLoadStart ()
	{
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("hide");
		yield return new WaitForSeconds (1f);
		popupShadow.SetActive (false);
	}

	// ------

	public void BtnPlay ()
	{
		Singleton<ControllerSound>.Instance.Sound1 (6);

		// An active shadow means a fade is already running, so repeated taps do not start a second
		// coroutine.
		if (!popupShadow.activeSelf)
		{
			StartCoroutine (delayBtnPlay ());
		}
	}

	// ------

	IEnumerator delayBtnPlay ()
	{
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("show");
		yield return new WaitForSeconds (1f);
		popupLoading.SetActive (true);
		yield return new WaitForSeconds (1.3f);
		Application.LoadLevel ("ScenesIntro");
		yield return new WaitForSeconds (0.1f);
		popupShadow.SetActive (false);
		popupLoading.SetActive (false);
	}

}
