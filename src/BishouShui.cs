/*
 * Turns the GameController camera's Grayscale effect off whenever this object is enabled.
 */
using UnityEngine;
using GameFrame;

public class BishouShui : MonoBehaviour {

    private void OnEnable()
    {
        GameController.gameController.cam.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = false;
    }
}
