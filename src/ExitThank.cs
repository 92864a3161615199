/*
 * Waits three seconds after the scene starts, then quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitThank : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(showexit());
    }
    IEnumerator showexit()
    {
        yield return new WaitForSeconds(3.0f);
        Application.Quit();
    }
    void Update()
    {

    }
}
