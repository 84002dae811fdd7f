/*
 * Central input and state hub: Awake stores the single instance in a static field, and Update
 * turns left-button presses over colliders on the Clickable layer into PressDown, Pressing and
 * PressUp calls on their IClickable components. A shared isFree flag gates that input, and
 * SetBussy and SetFree toggle it. The scale tweens and dialogues keep it busy while they animate.
 * The static loaders instantiate scene prefabs from Resources under mainRoot or secondaryRoot and
 * apply saved object states through GameSave.OpenHideObjs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameFrame {
    public class GameController:MonoBehaviour {
        public Camera cam;

        public static GameController gameController;
        public Transform contentRoot,mainRoot,secondaryRoot;

        [HideInInspector]
        public Transform clickTrans;
        [HideInInspector]
        public Transform clickDownTemp;

        private bool _isFree = true;
        public bool isFree {
            get {
                return _isFree;
            }
            private set {
                _isFree = value;
            }
        }



        void Awake() {
            GameController.gameController = this;
            isFree = true;
        }

        void Start() {
            CheckInterNet();
        }

        private void Update() {
            // Nothing is dispatched before UIManager exists or while busy, even in the middle of a
            // press.
            if (UIManager.instance == null || !_isFree) { return; }
            if (Input.GetMouseButtonDown(0)) {
                Transform tr = ShootRay();
                if (tr != null) {
                    clickDownTemp = tr;
                    // Every IClickable on the hit object gets the call, passed the pointer
                    // position in world space.
                    IClickable[] clickables = tr.GetComponents<IClickable>();
                    if (clickables != null) { 
                        foreach (IClickable clickable in clickables) {
                            clickable.PressDown(cam.ScreenToWorldPoint(Input.mousePosition));
                        }
                    }
                }
            } else if (Input.GetMouseButton(0)) {
                Transform tr = ShootRay();
                if (tr != null) {
                    IClickable[] clickables = tr.GetComponents<IClickable>();
                    if (clickables != null) {
                        foreach (IClickable clickable in clickables) {
                            clickable.Pressing(cam.ScreenToWorldPoint(Input.mousePosition));
                        }
                    }
                }
            } else if (Input.GetMouseButtonUp(0)) {
                Transform tr = ShootRay();
                if (tr != null) {
                    if (clickDownTemp != null && clickDownTemp == tr) {
                        clickTrans = tr;
                        clickDownTemp = null;
                    }
                    IClickable[] clickables = tr.GetComponents<IClickable>();
                    if (clickables != null) {
                        foreach (IClickable clickable in clickables) {
                            clickable.PressUp(cam.ScreenToWorldPoint(Input.mousePosition));
                        }
                    }
                }

                // After each release input is blocked for 0.2 s, so quick repeated taps in that
                // window are dropped.
                clickTrans = null;
                SetBussy();
                SetFreeDelay(0.2f);
            }

        }

        public static Transform ShootRay() {
            // A 0.01-unit cast from the pointer acts as a point test; only colliders on the
            // Clickable layer count.
            RaycastHit2D hit = Physics2D.Raycast(gameController.cam.ScreenToWorldPoint(Input.mousePosition), Vector2.up, 0.01f, LayerMask.GetMask("Clickable"));
            if (hit) { return hit.transform; }
            return null;
        }

        void CheckInterNet() {
            // A network notice is opened under UIManager's total panel only when the system
            // language is a Chinese variant and no connection is reachable.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                Application.systemLanguage == SystemLanguage.ChineseTraditional ||
                Application.systemLanguage == SystemLanguage.Chinese) {
                if (Application.internetReachability == NetworkReachability.NotReachable) {
                    Instantiate(Resources.Load("NetWorkRequest"), UIManager.instance.totalPanel, false);
                }
            }

        }

        public void ScaleToBig(Transform tr) {
            SetBussy();
            tr.gameObject.SetActive(true);
            tr.localScale = Vector3.zero;
            // SetFree sits in OnKill, which fires on completion or on an early kill, so the game
            // is freed either way.
            tr.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnKill(() => {
                SetFree();
            });
        }

        public void ScaleToSmall(Transform tr,bool destroy) {
            SetBussy();
            // After shrinking to zero, the object is destroyed when destroy is true and only
            // deactivated otherwise.
            tr.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).OnKill(() => {
                SetFree();
                if (destroy) {
                    Destroy(tr.gameObject);
                }else
                    tr.gameObject.SetActive(false);
            });
        }

        public static void SetBussy() {
            gameController.isFree = false;
            Debug.Log("Bussy");
        }


        /// <summary>
        /// Freeing is deferred by a coroutine on the controller; a SetBussy made during the wait is
        /// overridden when it ends.
        /// </summary>
        public static void SetFreeDelay(float time = 0.6f) {
            gameController.StartCoroutine(gameController.DelaySetFree(time));
        }

        IEnumerator DelaySetFree(float time = 0.6f) {
            yield return new WaitForSeconds(time);
            SetFree();
        }

        public static void SetFree() {
            gameController.isFree = true;
            Debug.Log("free");
        }

        public static GameObject LoadMain(string folderPath,string loadName) {
            GameObject me = Instantiate(Resources.Load<GameObject>(folderPath + "/" + loadName), gameController.mainRoot, false);
            me.name = loadName;
            GameSave.OpenHideObjs(me.transform);

            // Records folder/name so GameSave.Start can reload this main scene; it splits the
            // value on '/' and uses the first two parts.
            PlayerPrefs.SetString("SaveScene", folderPath + "/" + loadName);
            return me;
        }

        public static GameObject LoadSecondary(string folderPath, string loadName) {
            // Each secondary load shows the back-to-menu button and is named loadName before saved
            // states are applied to its children.
            UIManager.instance.backToMenuButton.gameObject.SetActive(true);
            GameObject load = Resources.Load<GameObject>(folderPath + "/" + loadName);
            if (load==null) {
                Debug.Log("null : "+folderPath+"/"+loadName);
            }
            GameObject me= Instantiate(load, gameController.secondaryRoot, false);
            me.SetActive(true);
            me.name = loadName;
            GameSave.OpenHideObjs(me.transform);
            return me;
        }

        public static void CleanMains() {
            // Destroy takes effect at frame end, so the child list does not shrink during this
            // loop.
            foreach (Transform tr in gameController.mainRoot) { 
                Destroy(tr.gameObject);
            }
        }

        public static void HideMains() {
            gameController.mainRoot.gameObject.SetActive(false);
        }
        public static void ShowMains() {
            gameController.mainRoot.gameObject.SetActive(true);
        }

        public static void CleanSecondary() {
            foreach (Transform tr in gameController.secondaryRoot) {
                Destroy(tr.gameObject);
            }
            // Clearing the secondary layer also hides the back-to-main button and reactivates
            // mainRoot.
            UIManager.instance.backToMain.gameObject.SetActive(false);
            ShowMains();
        }

        public List<GameObject> deleteList = new List<GameObject>();

        public static int level = 1;
    }
}
