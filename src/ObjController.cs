/*
 * Plays a timed show/hide animation for objects whose idObj is 13 or 15. ItemDoing starts a
 * coroutine that sets checkShow, fires the Animator's "show" trigger, waits two seconds, fires
 * "hide" and clears checkShow; any other idObj does nothing.
 */
using UnityEngine;
using System.Collections;

public class ObjController : Singleton<ObjController>
{
	public int idObj;
	public bool checkShow;

	public void ItemDoing()
	{
		if (idObj == 13)
		{
			StartCoroutine(delayItem13());
		} else if (idObj == 15)
		{
			StartCoroutine(delayItem15());
		}
	}
	IEnumerator delayItem13()
	{
		// checkShow is true only during the two-second window between the two triggers.
		this.gameObject.GetComponent<ObjController>().checkShow = true;
		
		this.gameObject.GetComponent<Animator>().SetTrigger("show");
		yield return new WaitForSeconds(2);
		this.gameObject.GetComponent<Animator>().SetTrigger("hide");
		this.gameObject.GetComponent<ObjController>().checkShow = false;
		
	}

	IEnumerator delayItem15()
	{
		
		this.gameObject.GetComponent<ObjController>().checkShow = true;
		
		this.gameObject.GetComponent<Animator>().SetTrigger("show");
		yield return new WaitForSeconds(2);
		this.gameObject.GetComponent<Animator>().SetTrigger("hide");
		this.gameObject.GetComponent<ObjController>().checkShow = false;
		
	}
}
