/*
 * Makes one tile of a PictureKeyDoor clickable: a press hands the tile back to its door, which
 * advances pictureID and swaps the sprite. The door also puts this component on its optional
 * button, named SwitchButton, and a press there asks the door to check the code instead.
 */
using UnityEngine;
using GameFrame;

namespace GameContent
{
    public class ClickToChangePic : MonoBehaviour, IClickable
    {
        private PictureKeyDoor _parent;
        [HideInInspector]
        public int pictureID;//对应pictures的下一个

        public void ChangeSprite(Sprite s)
        {
            GetComponent<SpriteRenderer>().sprite = s;
        }

        //IClickable
        public void PressDown(Vector3 inputPosition)
        {
            if (name == "SwitchButton")
            {
                _parent.TryToOpen();
                return;
            }
            _parent.ClickThePicture(this);
        }

        public void Sets(PictureKeyDoor parent, Sprite sp,int id)
        {
            _parent = parent;
            // The switch button passes a null sprite, so it keeps its own sprite and pictureID.
            if (sp == null) return;
            GetComponent<SpriteRenderer>().sprite = sp;
            pictureID = id;
        }

        public void Pressing(Vector3 inputPosition)
        {
        }

        public void PressUp(Vector3 inputPosition)
        {
        }
    }
}
