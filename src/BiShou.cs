/*
 * Turns on the Grayscale image effect of the GameController camera a tenth of a second after this
 * object is enabled, and again on each later enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameFrame;

public class BiShou : MonoBehaviour {
	// Use this for initialization
	void OnEnable () {
        StartCoroutine(ShowEffect());
	}

    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(0.1f); 
        GameController.gameController.cam.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = true;
    }
}
