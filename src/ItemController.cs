/*
 * Turns the object into a dragged tool that follows the mouse until the left button is released.
 * On its first frame it plays a sound chosen by idItem. On release it restores its button in
 * SpaManager and destroys itself. While it is dragged, trigger contacts with tagged scene objects
 * complete quest steps in spaManager.checkQuest, swap sprites or fire animator triggers, and play
 * a character sound at most once per drag. After each completed step, checkShowFinish recomputes
 * the next, prev and finish buttons from the quest flags, and delayEffect spawns a step-finished
 * effect after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemController : Singleton<ItemController> {
	private SpaManager spaManager;
	private ControllerSound controllerSound;
	/// <summary>
	/// Set by delayEffect when it spawns the effect and cleared 1.5 s later; while it is true,
	/// other delayEffect coroutines on this object spawn nothing.
	/// </summary>
	private bool checkEffectFinishStep;
	/// <summary>
	/// False until the first Update has played the drag sound, so the switch below runs once per
	/// drag.
	/// </summary>
	private bool checkMusic;
	/// <summary>
	/// Limits the character sound in OnTriggerEnter2D to one per drag; case 11 also uses it as the
	/// gate for the whole quest step.
	/// </summary>
	private bool checkMusicCharacter;
	/// <summary>
	/// Selects the sound in Update, the index into spaManager.listBtnItem and the branch in
	/// OnTriggerEnter2D; Update handles 0 to 17, OnTriggerEnter2D 0 to 16, and 17 additionally
	/// opens popupFinish on release.
	/// </summary>
	public int idItem;

	/// <summary>
	/// Unity runs Start before the first Update, so both cached singletons are set before Update
	/// uses them.
	/// </summary>
	void Start () {
		spaManager = Singleton<SpaManager>.Instance;
		controllerSound = Singleton<ControllerSound>.Instance;
	}
	
	void Update () {
		// Enables audio2 and plays a per-item clip through Sound2; cases 5, 8 and 10 disable
		// audio2 and use Sound3 instead, cases 13, 15 and 16 disable it and play nothing, and any
		// other value leaves audio2 enabled with no new clip.
		if (!checkMusic) {
			checkMusic = true;
			controllerSound.audio2.enabled = true;
			switch (idItem)
			{
			case 0:
				controllerSound.Sound2(13);
				break;
			case 1:
				controllerSound.Sound2(17);
				break;
			case 2:
				controllerSound.Sound2(13);
				break;
			case 3:
				controllerSound.Sound2(17);
				break;
			case 4:
				controllerSound.Sound2(16);
				break;
			case 5:
				controllerSound.audio2.enabled = false;
				controllerSound.Sound3(15);
				break;
			case 6:
				controllerSound.Sound2(13);
				break;
			case 7:
				controllerSound.Sound2(12);
				break;
			case 8:
				controllerSound.audio2.enabled = false;
				controllerSound.Sound3(15);
				break;
			case 9:
				controllerSound.Sound2(18);
				break;
			case 10:
				controllerSound.audio2.enabled = false;
				controllerSound.Sound3(19);
				break;
			case 11:
				controllerSound.Sound2(12);
				break;
			case 12:
				controllerSound.Sound2(12);
				break;
			case 13:
				controllerSound.audio2.enabled = false;
				break;
			case 14:
				controllerSound.Sound2(17);
				break;
			case 15:
				controllerSound.audio2.enabled = false;
				break;
			case 16:
				controllerSound.audio2.enabled = false;
				break;
			case 17:
				controllerSound.Sound2(18);
				break;
			default:
				break;
			}
		}
		// The world point carries the camera's z; building a Vector2 drops it, so the item is
		// placed at z 0.
		Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		gameObject.transform.position = new Vector2 (pos.x, pos.y);
		// Hides the item's own button on every frame of the drag; the release branch shows it
		// again.
		spaManager.listBtnItem [idItem].SetActive (false);
		// Release ends the drag: the loop sound stops, Sound1(8) plays, the button and the
		// manager's spawn flags are restored and the object is destroyed. Destroying it also stops
		// any delayEffect still waiting, so a delayed effect only appears if the drag lasts past
		// its delay.
		if (Input.GetMouseButtonUp (0)) {
			checkMusic = false;
			checkMusicCharacter = false;
			controllerSound.audio2.enabled = false;
			controllerSound.Sound1(8);
			spaManager.listBtnItem [idItem].SetActive (true);
			spaManager.checkInstance = false;
			if (idItem == 17) {
				spaManager.popupFinish.SetActive(true);
			}
			spaManager.checkInstanEff = false;
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Most cases need a matching tag plus a checkShow state, so paired items alternate on the same
	/// object. For example, item 0 on an unchecked "bot0" triggers "show" and sets checkShow true,
	/// and only then can item 1 trigger "hide" and set it back to false. Each completed step hides
	/// next and prev, then lets checkShowFinish decide what to show.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		switch (idItem) {
		case 0:
			if (coll.gameObject.tag == "bot0" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [0] = true;
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [0];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("show");
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(26);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 1:
			if (coll.gameObject.tag == "bot0" && coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [1] = true;
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [0];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				coll.gameObject.GetComponent<ObjController>().checkShow = false;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(27);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 2:
			if (coll.gameObject.tag == "waterhair" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [2] = true;
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [0];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("show");
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(21);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 3:
			if (coll.gameObject.tag == "waterhair" && coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [3] = true;
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [0];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				coll.gameObject.GetComponent<ObjController>().checkShow = false;
				// Reactivates water and clears checkShow on every child, so item 4 can act on each
				// child again.
				spaManager.water.SetActive (true);
				for (int i = 0; i < spaManager.water.transform.childCount; i++) {
					spaManager.water.transform.GetChild (i).GetComponent<ObjController> ().checkShow = false;
				}
				if (!checkMusicCharacter) {
					controllerSound.Sound3(22);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 4:
			// checkShow is set to true before "hide", so each water child counts once until case 3
			// resets it.
			if (coll.gameObject.tag == "water" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [4] = true;
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				if (!checkMusicCharacter) {
					controllerSound.Sound3(26);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 5:
			if (coll.gameObject.tag == "hair") {
				spaManager.checkQuest [5] = true;
				// Even with a zero delay, the coroutine yields before spawning the effect.
				StartCoroutine (delayEffect (0));
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [2];
				if (!checkMusicCharacter) {
					controllerSound.Sound3(22);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 6:
			if (coll.gameObject.tag == "bot1" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [6] = true;
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [2];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("show");
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(21);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 7:
			if (coll.gameObject.tag == "bot1" && coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [7] = true;
				spaManager.dust.SetActive (false);
				spaManager.hair.GetComponent<SpriteRenderer> ().sprite = spaManager.listSpriteHair [2];
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				coll.gameObject.GetComponent<ObjController>().checkShow = false;
				spaManager.water1.SetActive (true);
				// Same reset as case 3, applied to water1's children for item 8.
				for (int i = 0; i < spaManager.water1.transform.childCount; i++) {
					spaManager.water1.transform.GetChild (i).GetComponent<ObjController> ().checkShow = false;
				}
				if (!checkMusicCharacter) {
					controllerSound.Sound3(22);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 8:
			if (coll.gameObject.tag == "water1" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [8] = true;
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				if (!checkMusicCharacter) {
					controllerSound.Sound3(27);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 9:
			if (coll.gameObject.tag == "mun" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [9] = true;
				// The quest is marked on any contact with an unchecked "mun". The fade to alpha
				// 0.5 and the checkShow flag only apply when alpha is at least 0.5, so an already
				// faded object stays unchecked.
				if (coll.gameObject.GetComponent<SpriteRenderer> ().color.a >= 0.5f) {
					coll.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
					coll.gameObject.GetComponent<ObjController>().checkShow = true;
				}
				if (!checkMusicCharacter) {
					controllerSound.Sound3(26);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 10:
			// Sound3(15) plays on every matching contact, so the first contact of a drag plays it
			// together with the character sound. Alpha 0 makes the object invisible.
			if (coll.gameObject.tag == "mun" && coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [10] = true;
				controllerSound.Sound3(15);
				coll.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
				coll.gameObject.GetComponent<ObjController>().checkShow = false;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(27);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 11:
			// No tag test here: the first trigger contact of any kind completes quest 11, and
			// later contacts in the same drag do nothing.
			if (!checkMusicCharacter) {
				spaManager.checkQuest [11] = true;
				controllerSound.Sound3(22);
				checkMusicCharacter = true;
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 12:
			if (coll.gameObject.tag == "matna" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [12] = true;
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("show");
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(26);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 13:
			if (coll.gameObject.tag == "matqua" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [13] = true;
				// checkShow is not set in this branch.
				coll.gameObject.GetComponent<ObjController>().ItemDoing();
				StartCoroutine (delayEffect(1f));
			
				if (!checkMusicCharacter) {
					controllerSound.Sound3(27);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 14:
			if (coll.gameObject.tag == "matna" && coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [14] = true;
				coll.gameObject.GetComponent<Animator> ().SetTrigger ("hide");
				coll.gameObject.GetComponent<ObjController>().checkShow = false;
				StartCoroutine (delayEffect(0.5f));
				if (!checkMusicCharacter) {
					controllerSound.Sound3(22);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 15:
			if (coll.gameObject.tag == "mat" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [15] = true;
				coll.gameObject.GetComponent<ObjController>().ItemDoing();
				if (!checkMusicCharacter) {
					controllerSound.Sound3(21);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		case 16:
			if (coll.gameObject.tag == "longmay" && !coll.gameObject.GetComponent<ObjController>().checkShow) {
				spaManager.checkQuest [16] = true;
				// This step enables the Animator itself instead of firing a trigger.
				coll.gameObject.GetComponent<Animator>().enabled = true;
				coll.gameObject.GetComponent<ObjController>().checkShow = true;
				if (!checkMusicCharacter) {
					controllerSound.Sound3(22);
					checkMusicCharacter = true;
				}
				Singleton<SpaManager>.Instance.btNext.SetActive (false);
				Singleton<SpaManager>.Instance.btPrev.SetActive (false);
				checkShowFinish ();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each block writes the same two buttons, so later blocks override earlier ones. Next is never
	/// hidden before the final block, so it ends visible when any tested pair is complete and quest
	/// 16 is not. Prev has its last write in the 14/15 block or the final block. It therefore ends
	/// hidden only when quests 14 and 15 are both done or quest 16 is done. For example, with only
	/// quests 2 and 3 done, the 2/3 block hides prev, but the 4/5 block shows it again.
	/// </summary>
	void checkShowFinish()
	{
		if (Singleton<SpaManager>.Instance.checkQuest [0] && Singleton<SpaManager>.Instance.checkQuest [1]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [2] && Singleton<SpaManager>.Instance.checkQuest [3]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [4] && Singleton<SpaManager>.Instance.checkQuest [5]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [6] && Singleton<SpaManager>.Instance.checkQuest [7]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [8] && Singleton<SpaManager>.Instance.checkQuest [9]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [10] && Singleton<SpaManager>.Instance.checkQuest [11]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [12] && Singleton<SpaManager>.Instance.checkQuest [13]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		if (Singleton<SpaManager>.Instance.checkQuest [14] && Singleton<SpaManager>.Instance.checkQuest [15]) {
			Singleton<SpaManager>.Instance.btNext.SetActive (true);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		} else {
			Singleton<SpaManager>.Instance.btPrev.SetActive (true);
		}
		// Both operands are entry 16, so this is a single test of quest 16.
		if (Singleton<SpaManager>.Instance.checkQuest [16] && Singleton<SpaManager>.Instance.checkQuest [16]) {
			bool check = true;
			// Scans the whole array, so the finish button appears only when every entry, including
			// any beyond 16, is true.
			for (int i = 0; i < Singleton<SpaManager>.Instance.checkQuest.Length; i++) {
				if (!Singleton<SpaManager>.Instance.checkQuest [i]) {
					check = false;
					break;
				}
			}
			Singleton<SpaManager>.Instance.btnFinish.SetActive (check);
			Singleton<SpaManager>.Instance.btNext.SetActive (false);
			Singleton<SpaManager>.Instance.btPrev.SetActive (false);
		}
	}

	/// <summary>
	/// Waits i seconds, then spawns effectFinishStep at (0, -0.5, 0) unless the flag is set. Every
	/// coroutine, whether it spawned or not, clears the flag 1.5 s after its check. For example,
	/// two contacts with a 0.5 s delay each: the first spawns at 0.5 s, the second skips, and both
	/// clear the flag at 2.0 s.
	/// </summary>
	IEnumerator delayEffect(float i)
	{
		yield return new WaitForSeconds (i);
		if (!checkEffectFinishStep) {
			checkEffectFinishStep = true;
			Instantiate (spaManager.effectFinishStep, new Vector3 (0, -0.5f, 0), Quaternion.identity);
		}
		yield return new WaitForSeconds (1.5f);
		checkEffectFinishStep = false;
	}
}
