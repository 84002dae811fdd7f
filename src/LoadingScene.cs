/*
 * Types "Loading..." into t over one second, looping forever, and after one second starts loading
 * scene index 2 asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LoadingScene : MonoBehaviour
{
    public Text t;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ClickToStartGame());
    }

    IEnumerator ClickToStartGame() {
        t.DOText("Loading...",1f).SetLoops(-1);
        yield return new WaitForSeconds(1f);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(2);
    }
}
