/*
 * Keeps a column of tool items evenly spaced as children are added, using the spacing between
 * tool1 and tool2 at Start, and grows the panel height by 103 per child.
 */
using UnityEngine;

public class RightToolSizeAdjust : MonoBehaviour {

	public Transform tool1;
	public Transform tool2;
	float distance ;
	// Use this for initialization
	void Start () {
		// Spacing measured once, in world units.
		distance = tool1.position.y - tool2.position.y;
	}

	void OnTransformChildrenChanged(){
		// Needs at least two children. It moves the last child one spacing below the one before
		// it.
		transform.GetChild (transform.childCount - 1).position =  
			transform.GetChild (transform.childCount - 2).position + Vector3.down * distance;
		RectTransform rt = GetComponent<RectTransform> ();
		// Seven children give a height of 721.
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, transform.childCount * 103);
		if (transform.childCount > 5) {
			// From index 5 on, child i goes i spacings below tool1, e.g. index 6 with a spacing of
			// 100 ends up 600 below tool1.
			for (int i = 5; i < transform.childCount; i++) {
				transform.GetChild (i).position = new Vector3 (tool1.position.x, tool1.position.y - distance * i, tool1.position.z);

			}
		}
	}
}
