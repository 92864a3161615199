/*
 * Drives a spa scene's item tray. A press on this object records a time, and DragX spawns a
 * draggable item prefab once that press has lasted more than 0.15 seconds; checkInstance blocks
 * further spawns while it is set. Item 13 takes its sprites from the fruit chosen through ClickX
 * and opens a popup. BntFinish opens the finish dialog and hides the item popup and the finish
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpaManager : Singleton<SpaManager>
{
	#region DECLARE
	private ControllerSound controllerSound;
	public bool[] checkQuest = new bool[17];
	float mouseTimer;
	public GameObject hair;
	public GameObject water;
	public GameObject water1;
	public GameObject dust;
	public GameObject mask;
	public GameObject eyesFruit;
	public bool checkInstance;
	public GameObject[] itemInstance;


	public Sprite[] listSpriteHair;
	public GameObject popupItem13;
	public GameObject itemFruit;
	public GameObject popupFinish;
	private int idFruit;
	public GameObject btnFinish;
	public GameObject popupItem;
	public Sprite[] listSpriteFruit;
	public Sprite[] listSpriteItemFruit;
	public GameObject[] listBtnItem;
	public bool checkInstanEff;
	public GameObject effectPickItem;
	public GameObject effectFinishStep;
	public GameObject btNext;
	public GameObject btPrev;
	#endregion

	void Start ()
	{
		controllerSound = Singleton<ControllerSound>.Instance;
		for (int i = 0; i < checkQuest.Length; i++) {
			checkQuest [i] = false;
			print (checkQuest [i]);
		}
	}


	void OnMouseDown ()
	{
		mouseTimer = Time.time;
	}

	public void DragX (int idItem)
	{
		//drag itemSelect of List -> instance GameObject
		if ((Time.time - mouseTimer) > 0.15f && checkInstance == false) {
			controllerSound.Sound1 (7);
			checkInstance = true;
			// The item spawns 10 world units to the right of this object; idItem must be a valid
			// index into itemInstance and listBtnItem.
			GameObject item = Instantiate (itemInstance [idItem], new Vector2 (this.gameObject.transform.position.x + 10, this.gameObject.transform.position.y), Quaternion.identity);
			item.GetComponent<ItemController>().idItem = idItem;
			if (idItem == 13) {
				popupItem13.SetActive (true);
				// idFruit stays 0 until ClickX picks a fruit.
				item.GetComponent<SpriteRenderer> ().sprite = listSpriteItemFruit [idFruit];
				eyesFruit.GetComponent<SpriteRenderer> ().sprite = listSpriteItemFruit [idFruit];
				eyesFruit.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = listSpriteItemFruit [idFruit];
			} else {
				popupItem13.SetActive (false);
			}
			// The pick effect appears only on the first spawn, since checkInstanEff is never reset
			// here.
			if (checkInstanEff == false) {
				checkInstanEff = true;
				Instantiate (effectPickItem, listBtnItem [idItem].transform.position, Quaternion.identity);
			}
		}
	}

	public void showBtnFinish ()
	{
		btnFinish.SetActive (true);
	}
	#region POPUP
 	// Popup 13
	public void ClickX (int id)
	{
		idFruit = id;
		itemFruit.GetComponent<Image> ().sprite = listSpriteFruit [id];
	}
	public void BntFinish ()
	{
		popupFinish.GetComponent<PopupFinishManager> ().ShowDialog ();
		popupItem.SetActive (false);	
		btnFinish.SetActive (false);
	}
	#endregion
}
