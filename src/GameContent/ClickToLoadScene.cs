/*
 * On release, loads a scene asset named by folderPath and assetName, either as the main view or as
 * a secondary view shown over hidden mains. The release only acts when
 * GameController.gameController.clickTrans is this transform and every step in stepsNeed is
 * recorded; stepsAdd is added before either load starts.
 */
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

namespace GameContent
{
    public class ClickToLoadScene : MonoBehaviour, IClickable
    {
        public string stepsAdd;
        public List<string> stepsNeed;
        public string folderPath;
        public string assetName;
        public bool isMain;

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
            // A null clickTrans, or one pointing at another transform, ends the release silently.
            if (GameController.gameController.clickTrans != null)
            {
                if (GameController.gameController.clickTrans == transform)
                {
                    if (stepsNeed.Count>0)
                    {
                        foreach (var item in stepsNeed)
                        {
                            if(Steps.CheckStep(item) == false)
                            {
                                return;
                            }
                        }
                    }

                    if (stepsAdd != string.Empty)
                    {
                        Steps.AddStep(stepsAdd);
                    }

                    if (isMain)
                    {
                        LoadMain();
                    }
                    else
                    {
                        LoadSecondary();
                    }
                }
            }
        }

        private void LoadMain()
        {
            // A main load clears both main and secondary content before loading, so only the new
            // main remains.
            GameController.CleanMains();
            GameController.CleanSecondary();
            GameController.LoadMain(folderPath, assetName);
        }

        private void LoadSecondary()
        {
            // A secondary load clears only older secondary content; the mains stay loaded but
            // hidden, and the back-to-main button is shown.
            GameController.CleanSecondary();
            GameController.LoadSecondary(folderPath, assetName);
            GameController.HideMains();
            UIManager.instance.backToMain.gameObject.SetActive(true);
        }
    }
}
