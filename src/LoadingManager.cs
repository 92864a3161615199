/*
 * Fills a loading bar over about five seconds, then tries a full-screen ad and loads the menu
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    public GameObject probar;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadBar());
    }
    /// <summary>
    /// Each step waits 0.05 s, adds 0.01 and starts a new coroutine until the fill reaches 1, about
    /// 100 steps; an exception from the ad call is swallowed so the menu still loads.
    /// </summary>
    IEnumerator loadBar()
    {
        yield return new WaitForSeconds(0.05f);
        probar.GetComponent<Image>().fillAmount += 0.01f;
        if (probar.GetComponent<Image>().fillAmount < 1)
        {
            StartCoroutine(loadBar());
        }
        else
        {
            try
            {
                MyAdvertisement.ShowFullNormal();
            }
            catch { }
            Application.LoadLevel("ScenesMenu");
        }
    }
}
