/*
 * Shows the end-of-level popup and its buttons. Each button plays a sound, fades to a loading
 * popup and loads a scene by build index. ButtonFinish also raises the saved step that
 * IntroManager reads to unlock scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
public class PopupFinishManager : Singleton<PopupFinishManager> {
	public int idLevel;
	public GameObject popupShadow;
	public GameObject popupLoading;

	public void ShowDialog(){
		// Any exception from the ad call is swallowed so that the popup still opens.
		try {
			MyAdvertisement.ShowFullNormal ();
		} catch (Exception) {
		}
		Singleton<ControllerSound>.Instance.Sound1 (20);
		// Scales the popup up to full size over one second and shows its first child, the content.
		transform.DOScale (new Vector3 (1, 1, 1), 1).SetEase(Ease.OutBack);
		transform.GetChild (0).gameObject.SetActive (true);
	}

	public void HideDialog(){
		transform.DOScale (new Vector3 (0, 0, 0), 1).SetEase(Ease.OutBack);
		transform.GetChild (0).gameObject.SetActive (false);
	}

	public void ButtonControoler(int idScenes){
		Singleton<ControllerSound>.Instance.Sound1 (6);
		StartCoroutine (delayBtn (idScenes));
	}

	public void ButtonFinish(int idScenes){
		int idCurrent = PlayerPrefs.GetInt ("introManageridStep");
		// The saved step only goes up: saved 4 with idLevel 3 stays 4.
		if (idCurrent < idLevel) {
			PlayerPrefs.SetInt ("introManageridStep", idLevel);
			print (idLevel);
		}
		Singleton<ControllerSound>.Instance.Sound1 (6);
		StartCoroutine (delayBtn (idScenes));
	}

	IEnumerator delayBtn(int idScenes){
		popupShadow.SetActive (true);
		popupShadow.GetComponent<Animator> ().SetTrigger ("show");
		yield return new WaitForSeconds (1);
		popupLoading.SetActive (true);
		yield return new WaitForSeconds (1.3f);
		// Loads by build index, unlike IntroManager, which loads scenes by name.
		SceneManager.LoadScene (idScenes);

		yield return new WaitForSeconds (0.1f);
		popupShadow.SetActive (false);
		popupLoading.SetActive (false);
	}
}
