/*
 * Base component for puzzles: subclasses call PuzzleSolve once their condition holds, and the
 * inspector fields decide what happens then. PuzzleSolve plays a sound, adds a step, shows or
 * hides objects directly or by path under the content root, writes PlayerPrefs marks (6 for shown,
 * -6 for hidden), removes listed tools from the tool bar, runs action and may leave the scene. It
 * ends by recording the solve under the name plus "Puzzle", and that record makes later calls do
 * nothing unless solveNotOnlyOnce is set or the object has more than one such component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

namespace GameFrame
{
    public class AbstractPuzzleSolved : MonoBehaviour
    {
        /// <summary>
        /// 解谜需要的步骤
        /// </summary>
        public List<String> stepsNeed;
        /// <summary>
        /// 解谜成功,需要打开的物体,以及动效，淡入淡出
        /// </summary>
        public List<GameObject> openObjs;
        public List<GameObject> closeObjs;
        public List<String> openPath;
        public List<String> closePath;
        public List<String> saveOpenName;
        public List<String> saveCloseName;
        public List<String> destoryNames;
        public bool closeCurrentUIPanel;
        public bool openScale;
        public bool openFade;
        public bool hideScale;
        public bool hideFade;
        public bool closeScene ;
        public Action action;
        public AudioClip au;
        public bool solveNotOnlyOnce = false;
        public string stepsAdd = string.Empty;
        public bool save = true;
        public bool playerSound = true;

        public void PuzzleSolve()
        {
            if (!solveNotOnlyOnce){
                if(PlayerPrefs.GetString(name+"Puzzle") == "HasSolved") {
                    // Every AbstractPuzzleSolved on one object shares the same name key, so the
                    // record written by one must not block the others.
                    if(GetComponents<AbstractPuzzleSolved>().Length<2) {
                        return;
                    }
                }
            }
            // au plays at full volume when set; otherwise the shared solve sound plays.
            if (playerSound)
            {
                if (au != null)
                {
                    SoundsManager.PlayAClicp(au, 1f);
                }
                else
                {
                    SoundsManager.Play_PuzlleSolve();
                }
            }
            if (!string.IsNullOrEmpty(stepsAdd))
            {
                // The added step is what other puzzles' stepsNeed lists check through Steps.
                Steps.AddStep(stepsAdd);
            }
            if (openObjs.Count > 0)
            {
                foreach (var go in openObjs)
                {
                    go.SetActive(true);
                    if (openScale)
                    {
                        // Grows from zero to scale 1 over 0.3 s, whatever the object's scale was;
                        // OnKill sets exactly one even if the tween is cut off.
                        go.transform.localScale = Vector3.zero;
                        go.transform.DOScale(1, 0.3f).OnKill(() =>
                          {
                              go.transform.localScale = Vector3.one;
                          });
                    }
                    else if (openFade)
                    {
                        // openFade needs a SpriteRenderer on the object: alpha is reset to 0 and
                        // faded up over 0.3 s.
                        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
                        sr.DOFade(1, .3f).OnKill(() =>
                        {
                            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
                        });
                    }
                    if (save)
                    {
                        PlayerPrefs.SetInt(go.name, 6);
                    }
                }
            }
            if (closeObjs.Count > 0)
            {
                foreach (var go in closeObjs)
                {
                    // hideScale takes precedence over hideFade; with either, the object is
                    // deactivated only when its 0.3 s tween ends, while the mark below is written
                    // at once.
                    if (hideScale)
                    {
                        go.transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(() =>
                         {
                             go.transform.localScale = Vector3.zero;
                             go.SetActive(false);
                         });
                    }
                    else if (hideFade)
                    {
                        go.GetComponent<SpriteRenderer>().DOFade(0, .3f).OnKill(() =>
                        {
                            go.transform.localScale = Vector3.zero;
                            go.SetActive(false);
                        });
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                    if (save)
                    {
                        PlayerPrefs.SetInt(go.name, -6);
                    }
                }
            }
            if(openPath.Count > 0) {
                foreach(var s in openPath) {
                    // The mark is saved under the last path segment even when no object is found,
                    // so "Room/Box/Key" saves under "Key".
                    Transform go = GameController.gameController.contentRoot.Find(s);
                    if(save) {
                        string[] segments = s.Split('/');
                        string lastSegment = segments[segments.Length-1];
                        PlayerPrefs.SetInt(lastSegment,6);
                    }
                    if(go!=null) {
                        go.gameObject.SetActive(true);
                    }
                }
            }
            if(closePath.Count > 0) {
                foreach(var s in closePath) {
                    Transform go = GameController.gameController.contentRoot.Find(s);
                    if(save) {
                        string[] segments = s.Split('/');
                        string lastSegment = segments[segments.Length-1];
                        PlayerPrefs.SetInt(lastSegment,-6);
                    }
                    if(go!=null) {
                        go.gameObject.SetActive(false);
                    }
                }
            } 
            if(saveOpenName.Count > 0)
            {
                foreach (var s in saveOpenName)
                {
                    PlayerPrefs.SetInt(s, 6);
                }
            }
            if(saveCloseName.Count > 0)
            {
                foreach(var s in saveCloseName)
                {
                    PlayerPrefs.SetInt(s, -6);
                }
            }
            if(destoryNames.Count > 0)
            {
                foreach(var toolName in destoryNames)
                {
                    // Tools are looked up by child name under the tool root; absent ones are
                    // skipped, and the tool bar is saved once after the loop.
                    Transform t = UIManager.instance.toolRoot.Find(toolName);
                    if(t!=null)
                    {
                        ClickOnTools cot = t.GetComponent<ClickOnTools>();
                        cot.DestoryTool();
                    }
                }
                GameSave.instance.SaveTools();
            }
            if (action != null) action();
            // The scene is left only after all other effects, and the solved record is still
            // written after BackToMainDo returns.
            if (closeScene){
                UIManager.instance.BackToMainDo();
            }
            PlayerPrefs.SetString(name+"Puzzle","HasSolved");
        }
    }
}
