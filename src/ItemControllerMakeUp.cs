/*
 * Makes a dragged makeup item follow the pointer and apply its effect to whatever it touches.
 * While the item exists, it keeps audio2 enabled and calls Sound2(18) every frame. On release it
 * plays Sound1(10), disables audio2, clears MakeUpManager.checkInstance and destroys itself. On
 * contact it branches on idItem: ids 4, 10 and 12 deactivate objects with matching tags, and 8 and
 * 14 forward to ClickItemMi(0) or ClickItemMoi(0).
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemControllerMakeUp : Singleton<ItemControllerMakeUp>
{
	private MakeUpManager makeUpManager;
	public int idItem;


	void Start ()
	{
		makeUpManager = Singleton<MakeUpManager>.Instance;
	}

	void Update ()
	{
		Singleton<ControllerSound>.Instance.audio2.enabled = true;
		Singleton<ControllerSound>.Instance.Sound2 (18);
		Vector2 mousePos2D = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Building a new Vector2 drops the z from ScreenToWorldPoint, so the item is placed at z 0
		// on the 2D plane.
		this.gameObject.transform.position = new Vector2 (mousePos2D.x, mousePos2D.y);
		if (Input.GetMouseButtonUp (0)) {
			Singleton<ControllerSound>.Instance.Sound1 (10);
			Singleton<ControllerSound>.Instance.audio2.enabled = false;

			makeUpManager.checkInstance = false;
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		switch (idItem) {
		case 4:// phan mat
			if (coll.gameObject.tag == "makeup_linemat") {
				coll.gameObject.SetActive (false);
			}
			if (coll.gameObject.tag == "makeup_phanmat") {
				coll.gameObject.SetActive (false);
			}
			break;
		case 8:
			if (coll.gameObject.tag == "makeup_mi") {
				makeUpManager.ClickItemMi (0);
			}
			
			break;
		case 10:
			// ve mat
			if (coll.gameObject.tag == "makeup_vemat") {
				coll.gameObject.SetActive (false);
			}
			break;
		case 12:
			// ma hong
			if (coll.gameObject.tag == "makeup_mahong") {
				coll.gameObject.SetActive (false);
			}
			break;
		case 14:
			// son moi
			if (coll.gameObject.tag == "makeup_lip") {
			makeUpManager.ClickItemMoi (0);
			}
			break;
		// Any other idItem has no effect on contact.
		default:
			break;
		
		}
	}
	//quest1
	private void hasShowFinishButton ()
	{
		Singleton<MakeUpManager>.Instance.btnFinish.SetActive (true);
	}
}
