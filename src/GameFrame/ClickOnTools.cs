/*
 * Handles one slot in the UI tool bar. A click selects the slot, swapping its frame sprite and
 * showing the tool's name, or deselects it if already selected; empty slots ignore clicks. UseTool
 * flies a copy of the tool's first child to a world point, then uses up a charge, runs the
 * caller's callback and restores the original. When charges run out the slot is emptied, or
 * destroyed if it lies past the first five, and the tool bar is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;

namespace GameFrame
{
    public class ClickOnTools : MonoBehaviour, IPointerClickHandler
    {
        private Sprite unChooseTool;
        public string readName = string.Empty;
        public int useTimes = 1;



        private void Start()
        {
            // The starting sprite is kept so UnChooseTool can put it back after selection.
            unChooseTool = GetComponent<Image>().sprite;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A slot with no children holds no tool.
            if (transform.childCount == 0) return;
            if (UIManager.instance.choosingTool == transform)
            {
                UIManager.instance.UnChooseTool();
            }
            else
            {
                UIManager.instance.UnChooseTool();
                ChooseTool();
            }
        }

        public void DecreaseUseTims()
        {
            useTimes--;
            UnChooseTool();
            // With useTimes 1, one use drops it to 0 and removes the tool; the bar is saved either
            // way.
            if (useTimes < 1)
            {
                DestoryTool();
            }
            GameSave.instance.SaveTools();
        }

        public void DestoryTool()
        {
            UnChooseTool();
            // The first five slots stay as empty frames renamed EmptyTool; later slots are removed
            // whole.
            if (transform.GetSiblingIndex() < 5)
            {
                name = "EmptyTool";
                for (int i = 0; i < transform.childCount; i++)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
            else
            {
                Destroy(gameObject);
            }

        }

        public void ChooseTool()
        {
            GetComponent<Image>().sprite = UIManager.instance.choosingToolSprite;
            UIManager.instance.SetChooseTool(this.transform);            
            UIManager.instance.ShowToolName(name);
            SoundsManager.PlaySound_UseTool();
        }

        public void UnChooseTool()
        {
            // Only the selected slot restores its sprite; on any other slot this does nothing.
            if (UIManager.instance.choosingTool == this.transform)
                GetComponent<Image>().sprite = unChooseTool;
        }

        public void UseTool(Vector3 position,Vector3 rotation,Action ac)
        {
            if (transform.childCount > 0)
            {
                UIManager.instance.UnChooseTool();
                // The copy is placed at the original's position while the original is hidden, so
                // only one copy shows in flight.
                GameObject toolInited = Instantiate(transform.GetChild(0).gameObject, UIManager.instance.totalPanel, false);
                transform.GetChild(0).gameObject.SetActive(false);
                toolInited.transform.position = transform.GetChild(0).position;
                toolInited.transform.rotation = Quaternion.Euler(rotation);
                // OnComplete rather than OnKill, so a tween killed early never uses a charge or
                // runs the callback.
                toolInited.transform.DOMove(position, 0.3f).OnComplete(()=> 
                  {
                      DecreaseUseTims();
                      if(ac!=null)ac();
                      Destroy(toolInited);
                      transform.GetChild(0).gameObject.SetActive(true);
                  });
            }
        }

        public void SetPicSprite(string picName)
        {
            Transform t = transform.Find("ToolPic");
            if (t != null)
            {
                // Sprites load by name from a Tools folder under Resources; a missing one gives
                // null.
                t.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/"+picName);
            }
        }
    }
}
