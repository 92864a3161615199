/*
 * Runs a singleton settings panel that opens and closes through Animator triggers. Two buttons
 * toggle music and all sound on the shared ControllerSound and swap their button sprites to match.
 * The home button fades to a loading overlay and then loads ScenesIntro. Every button first plays
 * click sound 6, and the photo and more-game buttons do nothing more.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SettingController : Singleton<SettingController>
{

	#region singleton
	ControllerSound controllerSound;
	#endregion

	#region bool
	/// <summary>
	/// True while the panel is open; BtnSetting flips it before starting the matching animation.
	/// </summary>
	[SerializeField]
	public bool checkBtnSetting;
	/// <summary>
	/// checkDoing locks BtnSetting during a 0.67 second show or hide. checkMusic and checkSound
	/// only choose which sprite each toggle shows.
	/// </summary>
	bool checkDoing, checkMusic, checkSound;
	#endregion

	#region selfdefine
	/// <summary>
	/// Sprites 0 and 1 are the sound button's off and on looks, and sprites 2 and 3 are the music
	/// button's; listBtn[0] is the music button and listBtn[1] is the sound button.
	/// </summary>
	public Sprite[] listSpriteBtn;
	public GameObject[] listBtn;
	public GameObject popupShadow, popupLoading;
	#endregion

	// ---------------------------------- METHOD

	void Start ()
	{
		controllerSound = Singleton<ControllerSound>.Instance;
	}

	// ------

	public void BtnSetting ()
	{
		controllerSound.Sound1 (6);

		// A tap during an animation is ignored entirely, so checkBtnSetting stays in step with the
		// panel.
		if (!checkDoing)
		{
			if (!checkBtnSetting)
			{
				checkBtnSetting = true;
				StartCoroutine (delayBtnSettingShow ());
			}
			else
			{
				checkBtnSetting = false;
				StartCoroutine (delayBtnSettingHide ());
			}
		}
	}

	// ------

	IEnumerator delayBtnSettingShow ()
	{
		checkDoing = true;
		gameObject.GetComponent<Animator> ().SetTrigger ("show");
		yield return new WaitForSeconds (0.67f);
		checkDoing = false;
	}

	// ------

	IEnumerator delayBtnSettingHide ()
	{
		checkDoing = true;
		gameObject.GetComponent<Animator> ().SetTrigger ("hide");
		yield return new WaitForSeconds (0.67f);
		checkDoing = false;
	}

	// ------

	public void BtnMusic ()
	{
		controllerSound.Sound1 (6);
		controllerSound.MuteMusic ();

		if (!checkMusic)
		{
			checkMusic = true;
			listBtn [0].GetComponent<Image> ().sprite = listSpriteBtn [3];
		}
		else
		{
			checkMusic = false;
			listBtn [0].GetComponent<Image> ().sprite = listSpriteBtn [2];
		}

	}

	// ------

	public void BtnSound ()
	{
		controllerSound.Sound1 (6);
		controllerSound.MuteAll ();

		if (!checkSound)
		{
			checkSound = true;
			listBtn [1].GetComponent<Image> ().sprite = listSpriteBtn [1];
		}
		else
		{
			checkSound = false;
			listBtn [1].GetComponent<Image> ().sprite = listSpriteBtn [0];
		}
	}

	// ------

	public void BtnHome ()
	{
		controllerSound.Sound1 (6);

		if (!popupShadow.activeSelf)
		{
			StartCoroutine (delayBtnHome ());
		}
	}

	// ------

	IEnumerator delayBtnHome ()
	{
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("show");
		yield return new WaitForSeconds (1f);
		popupLoading.SetActive (true);
		yield return new WaitForSeconds (1.3f);
		SceneManager.LoadScene ("ScenesIntro");
		yield return new WaitForSeconds (0.1f);
		popupShadow.SetActive (false);
		popupLoading.SetActive (false);
	}

	// ------

	public void BtnPhoto ()
	{
		controllerSound.Sound1 (6);
	}

	// ------

	public void BtnMoreGame ()
	{
		controllerSound.Sound1 (6);
	}

}
