/*
 * Exposes LoadS, which starts play by calling Menu.PlayGame with 1.
 */
using GameFrame;
using UnityEngine;

public class AnimaFinishLoad : MonoBehaviour {

    public void LoadS()
    {
        Menu.PlayGame(1);
    }
}
