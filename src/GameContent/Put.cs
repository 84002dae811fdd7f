/*
 * Makes a scene object a use target: when the game is free, all required steps are met and, if
 * useNames lists any, the chosen tool's name is in it, a press runs a two-stage show/hide sequence
 * and then solves the puzzle. With a tool, ClickOnTools.UseTool first flies the tool to the press
 * point and the sequence starts in its callback. The game is marked busy from the press until the
 * sequence ends, and OnDisable frees it again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using GameFrame;

namespace GameContent
{
    public class Put : AbstractPuzzleSolved, IClickable
    {
        public List<string> useNames;

        public float time = 0.4f;

        public Vector3 toolRotation;

        public bool onlyOnce= true; 

        public bool saveShowsHides= true;
        public List<GameObject> firstShow;
        public List<GameObject> firstHide;
        public List<GameObject> secondShow;
        public List<GameObject> secondHide;

        private void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("Clickable");
        }

        public void PressDown(Vector3 inputPosition)
        {
            if (!GameController.gameController.isFree) return;
            if (stepsNeed.Count > 0)
            {
                foreach (var item in stepsNeed)
                {
                    if (!Steps.CheckStep(item)) return;
                }
            }
            // An empty useNames means no tool is needed; otherwise a missing or wrong tool ends
            // the press with nothing changed.
            if (useNames.Count > 0 && !useNames.Contains(UIManager.instance.GetCurrentToolName())) return;
            // The collider is turned off at once, so no later press reaches this object, and 5 is
            // saved under its name.
            if (onlyOnce)
            {
                GetComponent<Collider2D>().enabled = false;
                PlayerPrefs.SetInt(name, 5);
            }
            // Saved before any animation runs, so the final state is stored even if the sequence
            // is cut short; 6 marks shown objects and -6 hidden ones, the same values PuzzleSolve
            // writes.
            if (saveShowsHides)
            {
                SaveGos(firstShow, 6);
                SaveGos(firstHide, -6);
                SaveGos(secondShow, 6);
                SaveGos(secondHide, -6);
            }
            if (useNames.Count > 0)
            {
                GameController.SetBussy();
                UIManager.instance.choosingTool.GetComponent<ClickOnTools>().UseTool(inputPosition,toolRotation ,()=>
                {
                    StartCoroutine(ShowHide());
                });
            }
            else
            {
                GameController.SetBussy();
                StartCoroutine(ShowHide());
            }
        }

        /// <summary>
        /// Each stage waits time seconds, the length of its fades, so with time 0.4 the game is
        /// freed and PuzzleSolve runs 0.8 s after the sequence starts.
        /// </summary>
        IEnumerator ShowHide()
        {
            ShowGos(firstShow);
            HideGos(firstHide);
            yield return new WaitForSeconds(time);
            ShowGos(secondShow);
            HideGos(secondHide);
            yield return new WaitForSeconds(time);
            GameController.SetFree();
            PuzzleSolve();
        }

        private void SaveGos(List<GameObject> gos,int v)
        {
            foreach (var item in gos)
            {
                PlayerPrefs.SetInt(item.name,v);
            }
        }

        private void ShowGos(List<GameObject> gos)
        {
            foreach (var item in gos)
            {
                if (item != null)
                {
                    item.SetActive(true);
                    SpriteRenderer s = item.GetComponent<SpriteRenderer>();
                    if (s != null)
                    {
                        // Fades toward full alpha, so an object already at alpha 0 appears over
                        // time seconds.
                        s.DOFade(1, time);
                    }
                }
            }
        }

        private void HideGos(List<GameObject> gos)
        {
            foreach (var item in gos)
            {
                if (item != null)
                {
                    SpriteRenderer s = item.GetComponent<SpriteRenderer>();
                    if (s != null)
                    {
                        // Objects with a SpriteRenderer are deactivated when their fade ends;
                        // others are deactivated at once.
                        s.DOFade(0, time).OnKill(()=>
                        {
                            item.SetActive(false);
                        });
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }

            }
        }

        private void OnDisable()
        {
            // Frees the game if the object is deactivated mid-sequence, which stops the coroutine
            // before it reaches SetFree.
            GameController.SetFree();
        }

        //IClickable
        public void Pressing(Vector3 inputPosition)
        {
        }

        public void PressUp(Vector3 inputPosition)
        {
        }
    }
}
