/*
 * Turns its object by a fixed angle about z on each press with a 0.1 s tween, then has its
 * RotateKeyDoor reread all piece angles. The door attaches it through AddClickToRotate and sets
 * finish to lock the piece once solved.
 */
using UnityEngine;
using DG.Tweening;
using GameFrame;

namespace GameContent
{
    public class ClickToRotate : MonoBehaviour,IClickable
    {
        private float angle;
        private RotateKeyDoor parent;
        [HideInInspector]
        public bool finish;
        public static void AddClickToRotate(GameObject go,float angle,RotateKeyDoor parent)
        {
            go.AddComponent<ClickToRotate>().SetAngleAndParent(angle,parent);
        }

        public void SetAngleAndParent(float angle, RotateKeyDoor parent)
        {
            this.angle = angle;
            this.parent = parent;
        }

        //IClickable
        public void PressDown(Vector3 inputPosition)
        {
            if(finish) return;
            // The target is taken from the current angle, so a press during a running turn starts
            // from the mid-turn value; OnKill also fires when the tween completes, so the door
            // rereads angles once the turn ends.
            transform.DORotate(new Vector3(0, 0, transform.rotation.eulerAngles.z + angle), 0.1f, RotateMode.Fast).OnKill(() =>
              {
                  if (parent != null)
                  {
                      parent.UpdateNowKeys();
                  }
              });
        }

        public void Pressing(Vector3 inputPosition)
        {
        }

        public void PressUp(Vector3 inputPosition)
        {
        }
    }
}
