/*
 * Fixes the camera aspect at 0.6, width over height, and on Escape or Home shows the exit popup
 * with a half-second scale tween.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    public GameObject popupExit;
    void Start()
    {

        GetComponent<Camera>().aspect = 0.6f;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            popupExit.SetActive(true);
            popupExit.transform.DOScale(new Vector3(1f,1f,1f), 0.5f);
        }
    }
}
