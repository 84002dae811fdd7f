/*
 * On release, activates showTar and grows scaleTar from zero to unit scale over 0.3 s, provided
 * the current tool is in useName and all steps in stepNeed are recorded; an empty list skips its
 * check. showTar is also added to GameController's deleteList when shown.
 */
using DG.Tweening;
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

namespace GameContent
{
    public class ClickToScale : MonoBehaviour, IClickable
    {
        public List<string> useName;
        public List<string> stepNeed;
        public GameObject showTar;
        public GameObject scaleTar;

        private void Start()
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
            if(useName.Count>0&& !useName.Contains(UIManager.instance.GetCurrentToolName()))
            {
                return;
            }

            if(stepNeed.Count>0 && !Steps.CheckStep(stepNeed))
            {
                return;
            }

            // An already active showTar makes the release do nothing, so repeat clicks neither add
            // it to deleteList again nor replay the grow.
            if (!showTar.activeInHierarchy)
            {
                GameController.gameController.deleteList.Add(showTar);
                showTar.SetActive(true);

                if (scaleTar != null)
                {
                    scaleTar.transform.localScale = Vector3.zero;
                    scaleTar.transform.DOScale(Vector3.one, .3f).OnKill(
                        ()=> { scaleTar.transform.localScale = Vector3.one; });
                }
            }
        }
    }
}
