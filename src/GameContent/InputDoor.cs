/*
 * Code-entry puzzle: at Start InputDoor adds a ClickToInput to each key, pairing keys[i] with
 * inputText[i]. Pressing a key flashes it and appends its text; InputAKey trims the code to
 * maxInputLength, shows it and compares it with correctText. A match with every needed step
 * recorded adds stepsAdd, can lock the keys and calls PuzzleSolve. ClearInPut, from clearButton or
 * OnDisable, empties the code and re-enables every key's collider.
 */
using DG.Tweening;
using GameFrame;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameContent
{
    public class InputDoor : AbstractPuzzleSolved
    {
        public List<GameObject> keys;
        public Button clearButton;
        public List<string> inputText;
        public Text showNowText;
        public int maxInputLength; //最多输入位数
        public string correctText=string.Empty;

        public Color clearColor = Color.clear;
        public Color normalColor = Color.white;
        public Color choosingColor = Color.black;
        public bool mustCorrectOrder;
        /// <summary>
        /// When false, each key's collider is turned off as it is pressed, so a key counts once
        /// until ClearInPut turns it back on.
        /// </summary>
        public bool canRepeat = true;
        /// <summary>
        /// When true, normalColor is overwritten per key in Start, so each ClickToInput gets its
        /// own sprite's colour and the field ends up holding the last key's colour.
        /// </summary>
        public bool rawColor;

        string nowKey = string.Empty;

        public bool finishStop = true;

        private void Start()
        {
            if(showNowText!=null)
            {
                showNowText.text = nowKey;
            }

            // Zero or less means the code length is taken from correctText, e.g. "4712" gives 4.
            if(maxInputLength<=0)
            {
                maxInputLength = correctText.Length;
            }

            for (int i = 0; i < keys.Count; i++)
            {
                // A key without a matching inputText entry stops Start here, so it and all later
                // keys get no ClickToInput and clearButton is never hooked up.
                if(i>=inputText.Count)
                {
                    Debug.Log("InputText.Count Out Of Rang!!!!!");
                    return;
                }

                var image = keys[i].GetComponent<SpriteRenderer>();

                if(rawColor)
                {
                    normalColor = image.color;
                }

               ClickToInput.AddClickToInput(this, inputText[i], keys[i], normalColor, choosingColor);
            }

            if(clearButton!=null)
            {
                clearButton.onClick.AddListener(ClearInPut);
            }
        }

        public void InputAKey(string str)
        {
            // Only the last maxInputLength characters are kept, so "12" then "3" matches "23".
            nowKey += str;
            if (nowKey.Length > maxInputLength)
            {
                nowKey = nowKey.Substring(nowKey.Length - maxInputLength);
            }
            if (showNowText != null)
            {
                showNowText.text = nowKey;
            }

            CheckKeys();
            SoundsManager.PlaySound_Key();
        }

        //清除内容
        public void ClearInPut()
        {
            nowKey = string.Empty;
            if (showNowText != null)
            {
                showNowText.text = string.Empty;
            }

            foreach (var k in keys)
            {
                var image = k.GetComponent<SpriteRenderer>();
                // Keys take clearColor, which defaults to fully transparent.
                image.color = clearColor;
                image.GetComponent<Collider2D>().enabled = true;
            }
        }

        public void CheckKeys()
        {
            // A wrong code only logs; the entered text stays, so later keys keep extending and
            // trimming it.
            if (correctText != nowKey)
            {
                Debug.Log(nowKey + " :  " + correctText);
                return;
            }

            if (stepsNeed.Count > 0)
            {
                if (!Steps.CheckStep(stepsNeed))
                {
                    // The right code entered before the needed steps are recorded wipes the
                    // entered text and its display.
                    nowKey = string.Empty;
                    if (showNowText != null)
                    {
                        showNowText.text = nowKey;
                    }
                    return;
                }
            }

            if (!string.IsNullOrEmpty(stepsAdd))
            {
                Steps.AddStep(stepsAdd);
            }

            if (finishStop)
            {
                foreach (var k in keys)
                {
                    k.GetComponent<Collider2D>().enabled = false;
                    // With finishStop, every key's collider is turned off and 5 is written under
                    // its name in PlayerPrefs.
                    PlayerPrefs.SetInt(k.name, 5);
                }
            }


            PuzzleSolve();
        }

        private void OnDisable()
        {
            ClearInPut();
        }
    }

    /// <summary>
    /// Runtime key handler created by AddClickToInput; it acts on press down, and PressUp does
    /// nothing.
    /// </summary>
    public class ClickToInput : MonoBehaviour, IClickable
    {
        InputDoor parent;
        string representKey;
        Color nomalC;
        Color choosingC;

        public void PressDown(Vector3 inputPosition)
        {
            if (!parent.canRepeat)
            {
                GetComponent<Collider2D>().enabled = false;
            }

            // The key flashes to choosingC over 0.1 s, then goes to its normal colour, or to white
            // when keys can't repeat; the input is sent at once, before the flash ends.
            GetComponent<SpriteRenderer>().DOColor(choosingC, .1f).OnComplete(() =>
            {
                if (parent.canRepeat)
                {
                    GetComponent<SpriteRenderer>().color = nomalC;
                }
                else
                {
                    GetComponent<SpriteRenderer>().color = Color.white;
                }
            });

            parent.InputAKey(representKey);
        }

        public void Sets(InputDoor parent, string representKey, Color nomalC, Color choosingC)
        {
            this.parent = parent;
            this.representKey = representKey;
            this.nomalC = nomalC;
            this.choosingC = choosingC;
        }

        public static void AddClickToInput(InputDoor parent, string representKey, GameObject go, Color nomalC, Color choosingC)
        {
            go.AddComponent<ClickToInput>().Sets(parent, representKey, nomalC, choosingC);
        }

        public void Pressing(Vector3 inputPosition)
        {

        }

        public void PressUp(Vector3 inputPosition)
        {

        }
    }
}
