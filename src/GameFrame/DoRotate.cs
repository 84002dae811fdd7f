/*
 * Shows a shared loading spinner. ShowRotate creates one Rotate prefab instance that persists
 * across scenes and reactivates it, and HideRotate deactivates it. While active, the first child
 * spins and repeats a one-second fade from white to clear. The spinner hides itself once 50
 * seconds have passed since the latest ShowRotate.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace GameFrame {
    public class DoRotate:MonoBehaviour {
        private Transform tr;
        private Tweener colorTween;

        /// <summary>
        /// Static, so ShowRotate and HideRotate work without a reference; endTime is the time of
        /// the last show.
        /// </summary>
        private static float endTime;
        private static bool showing;
        private static GameObject go;
        private void OnEnable() {
            tr = transform.GetChild(0);
            tr.GetComponent<Image>().color = Color.white;
            colorTween = tr.GetComponent<Image>().DOColor(Color.clear, 1).SetLoops(-1);
        }

        private void Update() {
            // The angle is derived from Time.time rather than a delta, so at 3 s it is 150
            // degrees.
            tr.rotation = Quaternion.Euler(new Vector3(0, 0, Time.time * 50));
            if (showing && Time.time - endTime > 50) {
                HideRotate();
            }
        }

        public static void ShowRotate() {
            if (go == null) {
                go = Instantiate(Resources.Load<GameObject>("UIRes/Rotate"), null, false);
                DontDestroyOnLoad(go);
            }
            go.SetActive(true);
            showing = true;
            endTime = Time.time;
        }

        public static void HideRotate() {
            if (go == null) { return; }
            go.gameObject.SetActive(false);
            showing = false;
        }

        private void OnDisable() {
            // The fade is killed here and rebuilt in OnEnable, so each show starts a fresh loop
            // from white.
            colorTween.Kill();
        }
    }
}
