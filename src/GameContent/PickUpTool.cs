/*
 * A pickup: on press, once every step in stepNeedPick is recorded, it gives UIManager a tool with
 * useTime uses starting at this object's position, records a step with the tool's name, calls
 * PuzzleSolve, hides itself, writes -6 under its name in PlayerPrefs and has GameSave save the
 * tools.
 */
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

namespace GameContent
{
    public class PickUpTool : AbstractPuzzleSolved, IClickable
    {
        public string toolName;
        public int useTime = 1;
        public List<string> stepNeedPick;

        private void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("Clickable");
            au = SoundsManager.instance.Pick;
        }

        public void PressDown(Vector3 inputPosition)
        {
            if(stepNeedPick.Count>0)
            {
                foreach (var item in stepNeedPick)
                {
                    if(Steps.CheckStep(item)==false)
                    {
                        return;
                    }
                }
            }

            // An empty toolName falls back to the GameObject's name, so the tool and the recorded
            // step always share one string.
            if (toolName != string.Empty)
            {
                UIManager.InitTool(toolName, useTime, transform.position, null);
                Steps.AddStep(toolName);

            }
            else
            {
                UIManager.InitTool(name, useTime, transform.position, null);
                Steps.AddStep(name);
            }


            PuzzleSolve();
            gameObject.SetActive(false);
            PlayerPrefs.SetInt(gameObject.name, -6);

            GameSave.instance.SaveTools();
        }

        public void Pressing(Vector3 inputPosition)
        {
            
        }

        public void PressUp(Vector3 inputPosition)
        {
          
        }
    }
}
