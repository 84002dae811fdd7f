/*
 * On release, reveals showTar and pops scaleTar out from this object's position, but only once
 * every step in stepsNeed is recorded and, when toolName lists names, the chosen tool is one of
 * them. With a tool required, the reveal is handed to that tool's UseTool as its callback;
 * otherwise it runs at once. stepsAdd is recorded after either path, but not when a step or tool
 * check ends the release early.
 */
using DG.Tweening;
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

namespace GameContent
{
    public class ClickScaleOnMain : MonoBehaviour, IClickable
    {
        public List<string> toolName;
        public List<string> stepsNeed;
        public string stepsAdd;
        public GameObject showTar;
        public Transform scaleTar;

        void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("Clickable");
        }

        public void PressDown(Vector3 inputPosition)
        {

        }

        public void Pressing(Vector3 inputPosition)
        {

        }

        public void PressUp(Vector3 inputPosition)
        {
            if (stepsNeed.Count > 0)
            {
                // The first step not yet recorded ends the release with nothing shown and no step
                // added.
                foreach (var item in stepsNeed)
                {
                    if (Steps.CheckStep(item) == false)
                    {
                        return;
                    }
                }
            }

            if (toolName.Count > 0)
            {
                if (!toolName.Contains(UIManager.instance.GetCurrentToolName())) return;

                UIManager.instance.choosingTool.GetComponent<ClickOnTools>().UseTool(transform.position
                      , Vector3.zero, ShowTars);
            }
            else
            {
                ShowTars();
            }


            if (stepsAdd != string.Empty)
            {
                Steps.AddStep(stepsAdd);
            }
        }

        protected void ShowTars()
        {
            showTar.gameObject.SetActive(true);

            if (scaleTar != null)
            {
                // Completing an earlier tween first stops it from leaving scaleTar half moved.
                scaleTar.DOKill(true);
                // The target's own local position and scale are saved first; it is then snapped to
                // this object's world position at zero scale and tweened back to both over 0.3 s.
                Vector3 localRawPos = scaleTar.localPosition;
                scaleTar.position = transform.position;
                Vector3 rawScale = scaleTar.localScale;
                scaleTar.localScale = Vector3.zero;
                scaleTar.DOLocalMove(localRawPos, .3f);
                scaleTar.DOScale(rawScale, .3f).OnKill(() =>
                {
                    scaleTar.localPosition = localRawPos;
                });
            }
        }
    }
}
