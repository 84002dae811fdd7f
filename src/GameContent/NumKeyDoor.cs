/*
 * Code puzzle on UI Text keys: Start adds a click handler to each key, and every change makes
 * UpdateNowKey join all key texts into NowKey. Without checkKeyButton the code is checked after
 * each change; with it, only when the button is clicked. A match with all needed steps recorded
 * plays the door sound, can freeze the keys and calls PuzzleSolve. When keysPanels is set, a digit
 * change is animated by sliding the key's panel and swapping values when the slide ends.
 */
using DG.Tweening;
using GameFrame;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameContent
{
    public class NumKeyDoor : AbstractPuzzleSolved
    {
        public List<GameObject> Keys;
        /// <summary>
        /// Parallel to Keys by index: on the panel path in RotatePanel, keys2[i] is advanced
        /// together with Keys[i], and keysPanels[i] is the panel slid for it.
        /// </summary>
        public List<Text> keys2;
        public List<Transform> keysPanels;
        public Transform rotatePanelY;
        public bool NotNums;
        public List<string> ChangeText;
        public string CorrectKey = string.Empty;
        public bool finishContinue;
        public Button checkKeyButton;
        string NowKey = string.Empty;

        // Start is called before the first frame update
        void Start()
        {
            foreach (var item in Keys)
            {
                if (item == null)
                {
                    continue;
                }

                // Null entries are skipped; each other key gets a digit stepper, or a cycler
                // through ChangeText when NotNums is set.
                if (!NotNums)
                {
                    ClickToChangeNum.AddClickToChangeNum(item, this);
                }
                else
                {
                    ClickToChangeText.AddClickToChangeText(item, this, ChangeText);
                }
            }

            if(checkKeyButton!=null)
            {
                checkKeyButton.onClick.AddListener(CheckKey);
            }
        }

        public void UpdateNowKey()
        {
            SoundsManager.PlaySound_Key();

            NowKey = string.Empty;
            for (int i = 0; i < Keys.Count; i++)
            {
                // Key texts are joined in list order, e.g. "3", "0", "7" gives "307".
                NowKey += Keys[i].GetComponent<Text>().text;
            }

            if(checkKeyButton==null)
            {
                CheckKey();
            }
        }

        public void CheckKey()
        {
            if (NowKey == CorrectKey)
            {
                // Missing steps keep the door shut, and silent.
                if (stepsNeed.Count > 0)
                {
                    foreach (var item in stepsNeed)
                    {
                        if (!Steps.CheckStep(item))
                        {
                            return;
                        }
                    }
                }

                SoundsManager.PlaySound_OpenDoor();

                // Unless finishContinue is set, raycastTarget is turned off so UI clicks no longer
                // reach the keys.
                if (!finishContinue)
                {
                    for (int i = 0; i < Keys.Count; i++)
                    {
                        Keys[i].GetComponent<Text>().raycastTarget = false;
                    }
                }

                PuzzleSolve();
            }
        }

        public void RotatePanel(GameObject k)
        {
            Text t = k.GetComponent<Text>();
            if(t!=null)
            {
                // The key stops taking clicks while its panel slides; the OnKill callback turns it
                // back on.
                t.raycastTarget = false;
                var index = Keys.IndexOf(k);
                if (index >= 0)
                {
                    Transform rotatingTar = keysPanels[index];
                    rotatingTar.DOKill();

                    // The panel's start position is saved so it snaps back after sliding to
                    // rotatePanelY's height; the new values appear only then, when UpdateNowKey
                    // runs.
                    Vector3 rawPos = rotatingTar.position;
                    rotatingTar.DOMoveY(rotatePanelY.position.y, .2f).SetEase(Ease.Linear).OnKill(() => 
                    {
                        //结束后换值 ,换值都换一个
                        t.text = ChangText(t);
                        keys2[index].text = ChangText(keys2[index]);
                        rotatingTar.position = rawPos;
                        t.raycastTarget = true;
                        UpdateNowKey();
                    });
                }
            }
        }
        /// <summary>
        /// Steps a digit text up by one with wrap, e.g. "4" gives "5" and "9" gives "0"; any other
        /// text falls through to "0".
        /// </summary>
        public static string ChangText(Text t)
        {
            string changedStr = "0";

            switch (t.text)
            {
                case "0":
                    changedStr = "1";
                    break;
                case "1":
                    changedStr = "2";

                    break;
                case "2":
                    changedStr = "3";

                    break;
                case "3":
                    changedStr = "4";

                    break;
                case "4":
                    changedStr = "5";

                    break;
                case "5":
                    changedStr = "6";

                    break;
                case "6":
                    changedStr = "7";
                    break;
                case "7":
                    changedStr = "8";
                    break;
                case "8":
                    changedStr = "9";
                    break;
                case "9":
                    changedStr = "0";
                    break;
            }
            return changedStr;
        }

    }

    /// <summary>
    /// Click handler using Unity's EventSystem IPointerClickHandler rather than IClickable, added
    /// at runtime by AddClickToChangeNum.
    /// </summary>
    public class ClickToChangeNum : MonoBehaviour, IPointerClickHandler
    {
        private NumKeyDoor parent;

        public static void AddClickToChangeNum(GameObject go, NumKeyDoor parent)
        {
            go.AddComponent<ClickToChangeNum>().parent = parent;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // With panels set, the change is animated by RotatePanel; otherwise the digit changes
            // and the key is rebuilt at once.
            if (parent.keysPanels!=null && parent.keysPanels.Count>0)
            {
                parent.RotatePanel(gameObject);
            }
            else
            {
                GetComponent<Text>().text = NumKeyDoor.ChangText(GetComponent<Text>());
                parent.UpdateNowKey();
            }
        }
    }

    public class ClickToChangeText : MonoBehaviour, IPointerClickHandler
    {
        NumKeyDoor parent;
        List<string> strs;
        int index;

        public static void AddClickToChangeText(GameObject go, NumKeyDoor parent, List<string> strs)
        {
            go.AddComponent<ClickToChangeText>().Sets(parent, strs);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundsManager.PlaySound_Key();
            ChangeText();
            parent.UpdateNowKey();
        }

        void Sets(NumKeyDoor parent, List<string> strs)
        {
            this.parent = parent;
            this.strs = strs;
        }


        void ChangeText()
        {
            // The position is looked up from the current text on each click, e.g. with A, B, C a
            // key showing C goes to index 3, wraps to 0 and shows A; text not in the list gives
            // -1, then 0, the first entry.
            index = strs.IndexOf(transform.GetComponent<Text>().text);
            index += 1;

            if (index >= strs.Count)
            {
                index = 0;
            }
            transform.GetComponent<Text>().text = strs[index];
        }
    }
}
