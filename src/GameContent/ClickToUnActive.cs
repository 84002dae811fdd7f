/*
 * On release, deactivates hideTar, or this object itself when hideTar is unset, with no step or
 * tool check.
 */
using DG.Tweening;
using GameFrame;
using UnityEngine;

namespace GameContent
{
    public class ClickToUnActive : MonoBehaviour, IClickable
    {
        public GameObject hideTar;
        //从大变小的
        public Transform scaleToSmallTar;
        public void PressDown(Vector3 inputPosition)
        {

        }

        private void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("Clickable");
        }

        public void Pressing(Vector3 inputPosition)
        {
   
        }

        public void PressUp(Vector3 inputPosition)
        {
            var hide = hideTar == null ? gameObject : hideTar;

            if(scaleToSmallTar!=null)
            {
                // With scaleToSmallTar set, hiding waits for its 0.3 s shrink to zero; the OnKill
                // callback runs whether the tween ends or is cut short.
                scaleToSmallTar.DOScale(Vector3.zero, .3f).OnKill(() => 
                {
                    hide.SetActive(false);
                });
            }
            else
            {
                hide.SetActive(false);
            }
        }
    }
}
