/*
 * Drags this object and followTar together under the pointer: a left button press whose 2D ray
 * hits this transform starts following, and each frame while following both are moved to the
 * pointer's world x and y, keeping followTar's z.
 */
using UnityEngine;

namespace GameContent
{
    public class DragToFollow : MonoBehaviour
    {
        public Camera cam;
        public Transform followTar;

        public bool following = false;

        private void Start()
        {
            if (cam==null)
            {
                cam = Camera.main;
            }
        }

        private void Update()
        {
            if(Input.GetMouseButtonDown(0))
            {
                // The ray runs only 0.1 units from the pointer's world point, so it tests what
                // lies at the pointer; the hit must be this exact transform.
                RaycastHit2D hit2D = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.up, .1f);

                if (hit2D && hit2D.transform == transform)
                {
                    following = true;
                }
            }
            else if(Input.GetMouseButtonUp(0) || Input.touchCount>1)
            {
                // Releasing the button, or more than one touch, ends following just as OnDisable
                // does.
                following = false;
            }

            if (following)
            {
                Vector3 rawPos = cam.ScreenToWorldPoint(Input.mousePosition);
                Vector3 targetPos = new Vector3(rawPos.x, rawPos.y, followTar.position.z);
                transform.position = targetPos;
                followTar.position = targetPos;
            }
        }

        private void OnDisable()
        {
            following = false;
        }
    }
}
