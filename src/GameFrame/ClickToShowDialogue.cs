/*
 * Opens a localized dialogue panel, automatically from Awake when autoStart is set, or on press,
 * where a non-empty usingNames also requires one of those tools to be chosen. StartDialogue looks
 * up each entry's text in ReadXml.tipsAll, then instantiates the UIRes/DialogueMask prefab under
 * UIManager's totalPanel and hands the texts, order, open, close and notSave to its
 * DialogueControl. With onlyOnce, a PlayerPrefs string stored under the object's name plus
 * "dialogue" marks it as shown, so later tries disable the collider instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame
{
    public class ClickToShowDialogue : MonoBehaviour, IClickable
    {

        /// <summary>
        /// Each entry becomes part of a text lookup key; order is passed on to DialogueControl
        /// unchanged.
        /// </summary>
        public List<string> dialogueIndexes;
        public List<int> order;
        List<string> contents;
        public bool autoStart;
        public float delayTime = 0.5f;
        public GameObject open;
        public GameObject close;
        public bool notSave = true;
        public bool onlyOnce = true;
        public List<string>usingNames;

        GameObject dialogue;

        private void Awake()
        {
            if (!autoStart)
            {
                return;
            }
            else
            {
                if (onlyOnce)//检查是否只能读一次
                {
                    // A stored "5" means the dialogue was already shown: the collider is turned
                    // off and nothing opens. Otherwise the mark is written now, before the
                    // coroutine runs.
                    if (PlayerPrefs.GetString(name + "dialogue") == 5.ToString())
                    {
                        Collider2D coll = GetComponent<Collider2D>();
                        if (coll != null)
                        {
                            coll.enabled = false;
                        }
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetString(name + "dialogue", 5.ToString());
                    }
                }

                StartCoroutine(StartDialogue());
            }
        }


        IEnumerator StartDialogue()
        {
            // Waits one frame, so texts are read and the panel is built after the Awake or press
            // that started it.
            yield return null;
            contents = new List<string>();

            string language = string.Empty;
            // The system language selects one of three tags: any Chinese variant, Japanese, or
            // everything else.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified
                || Application.systemLanguage == SystemLanguage.ChineseTraditional
                || Application.systemLanguage == SystemLanguage.Chinese)
            {
                language = "中国";
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                language = "日本";
            }
            else
            {
                language = "美国";
            }

            foreach (var item in dialogueIndexes)
            {
                // The key joins GameController.level, the entry and the tag, in that order, with
                // no separator.
                string index = GameController.level + item + language;
                Debug.Log(index);
                contents.Add(ReadXml.tipsAll[index]);
            }

            // An object deactivated during the wait builds the texts but opens no panel; with
            // onlyOnce, the read mark is already stored.
            if (!gameObject.activeInHierarchy)
            {
                yield break;
            }

            if (dialogue != null)
            {
                // A panel this component opened earlier is destroyed first, so it keeps at most
                // one open.
                Destroy(dialogue);
                dialogue = null;
            }

            dialogue = Instantiate(Resources.Load<GameObject>("UIRes/DialogueMask"), UIManager.instance.totalPanel, false);
            DialogueControl dc = dialogue.GetComponent<DialogueControl>();
            dc.Set_Order_Contents(contents, order, open,close, notSave);
        }


        public void PressDown(Vector3 inputPosition)
        {
            // Auto-start dialogues ignore presses.
            if (autoStart)
            {
                return;
            }
            else
            {
                Debug.Log("pressDia");
                if(usingNames.Count>0)
                {
                    //获取当前使用工具，是否能开启对话
                    string toolName = UIManager.instance.GetCurrentToolName();
                    // A tool is required only when usingNames is non-empty, and one use is taken
                    // from it unless the read-once check below will stop the dialogue.
                    if (!usingNames.Contains(toolName))
                    {
                        return;
                    }

                    //使用工具
                    if (!onlyOnce || PlayerPrefs.GetString(name + "dialogue") != 5.ToString())
                    {
                        UIManager.instance.choosingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
                    }
                }


                if (onlyOnce)//检查是否只能读一次
                {
                    if (PlayerPrefs.GetString(name + "dialogue") == 5.ToString())
                    {
                        Collider2D coll = GetComponent<Collider2D>();
                        if (coll != null)
                        {
                            coll.enabled = false;
                        }
                        return;
                    }
                    else
                    {
                        PlayerPrefs.SetString(name + "dialogue", 5.ToString());
                    }
                }
               
                StartCoroutine(StartDialogue());
            }
        }

        public void Pressing(Vector3 inputPosition)
        {

        }

        public void PressUp(Vector3 inputPosition)
        {
           
        }
    }
}
