/*
 * Runs the exit popup's buttons. Both buttons shrink the popup to zero scale over half a second
 * and then hide it. Yes also tries to show a full-screen ad and loads SceneThank.
 */
using UnityEngine;
using DG.Tweening;
using GoogleMobileAds.Api;
public class ExitManager : MonoBehaviour
{

	#region gameobject
	public GameObject popupExit;
	#endregion

	// ------------------------------------------------ METHOD

	public void ClickBtnYes ()
	{
		popupExit.transform.DOScale (new Vector3 (0, 0, 0), 0.5f).OnComplete (() => {

			popupExit.SetActive (false);

		});
		// Any exception from the ad call is swallowed, so the scene load still runs.
		try {
			MyAdvertisement.ShowFullNormal ();
		} catch {

		}
		Application.LoadLevel ("SceneThank");
	}

	// ------

	public void ClickBtnNo ()
	{
		popupExit.transform.DOScale (new Vector3 (0, 0, 0), 0.5f).OnComplete (() => {

			popupExit.SetActive (false);

		});
	}

}
