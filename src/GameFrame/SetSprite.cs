/*
 * Assigns a sprite loaded from Resources at spritePath to this object's Image on Start. A path
 * that loads nothing assigns null.
 */
using UnityEngine;
using GameFrame;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameFrame {
	public class SetSprite : MonoBehaviour {
		public string spritePath;
		// Use this for initialization
		void Start () {
			
			if (spritePath != null &&spritePath != string.Empty) {
				Debug.Log ("ss");

				Sprite s = Resources.Load<Sprite>(spritePath);
				Debug.Log(s==null);

				GetComponent<Image> ().sprite = s;
			}
		}
	}
}
