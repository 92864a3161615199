/*
 * Runs the hub scene: a tap on a tagged 2D object picks which scene to load, and some scenes stay
 * locked until the saved progress step is high enough. The step comes from the PlayerPrefs key
 * "introManageridStep", which PopupFinishManager.ButtonFinish raises. Every scene change goes
 * through delayLoadScenes: shadow fade, loading popup, then the scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class IntroManager : Singleton<IntroManager> {
	private SettingController settingController;
	public int idStep;
	public GameObject popupShadow;
	public GameObject popupLoading;
	void Start () {
		settingController = Singleton<SettingController>.Instance;
		StartCoroutine (delayLoadStart ());
		// Defaults to 0 on a first run, which leaves makeup, dressup and film studio locked.
		idStep = PlayerPrefs.GetInt("introManageridStep",0) ;
		print (idStep);
	}

	/// <summary>
	/// Fades the shadow out when the scene opens, then disables it once the one-second animation
	/// has had time to finish.
	/// </summary>
	IEnumerator delayLoadStart(){
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("hide");
		yield return new WaitForSeconds (1);
		popupShadow.SetActive (false);
	}

	void Update () {
		// Taps on UI elements are ignored here so that a button press doesn't also hit a scene
		// object behind it.
		if (EventSystem.current.IsPointerOverGameObject (0))
			return;
		
		if (Input.GetMouseButtonDown (0)) {
			CastRay ();
		}
	}

	public void BtnBack(){
		Singleton<ControllerSound>.Instance.Sound1 (6);
		StartCoroutine (delayLoadScenes (1));
	}

	void CastRay(){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, Mathf.Infinity);
		if (hit) {
			if (hit.collider.gameObject.tag == "spa") {
				StartCoroutine (delayLoadScenes (3));
				hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("click");
			} else if (hit.collider.gameObject.tag == "makeup") {

				// Makeup unlocks at step 4, while dressup and film studio both need step 5. The
				// click animation plays even when locked, so with idStep 4 makeup loads but
				// dressup only animates.
				if (idStep >= 4) {
					StartCoroutine (delayLoadScenes (4));
				}
				hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("click");
			} else if (hit.collider.gameObject.tag == "dressup") {
				if (idStep >= 5) {
					StartCoroutine (delayLoadScenes (5));
				}
				hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("click");
			} else if (hit.collider.gameObject.tag == "filmstudio") {
				if (idStep >= 5) {
					StartCoroutine (delayLoadScenes (6));
				}
				hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("click");
			}
		}
	}

	IEnumerator delayLoadScenes(int id){
		// Closes the settings panel first if it is open.
		if (settingController.checkBtnSetting) {
			settingController.BtnSetting ();
		}
		Singleton<ControllerSound>.Instance.Sound1 (6);
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("show");
		yield return new WaitForSeconds (1);
		popupLoading.SetActive (true);
		yield return new WaitForSeconds (1.3f);


		// Ids 1 and 2 both lead to the menu, and an unknown id loads nothing.
		switch (id) {
		case 1:
			SceneManager.LoadScene ("ScenesMenu");
			break;
		case 2:
			SceneManager.LoadScene ("ScenesMenu");
			break;
		case 3:
			SceneManager.LoadScene ("ScenesSpa");
			break;
		case 4:
			SceneManager.LoadScene ("ScenesMakeUp");
			break;
		case 5:
			SceneManager.LoadScene ("ScenesDressUp");
			break;
		case 6:
			SceneManager.LoadScene ("ScenesFilmStudio");
			break;
		}

		yield return new WaitForSeconds (0.1f);
		popupShadow.SetActive (false);
		popupLoading.SetActive (false);
	}
}
