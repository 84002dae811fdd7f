/*
 * Keeps a list of purchased PlayerPrefs keys as JSON under "SaveBuy". PurchaseManager appends to
 * it after a purchase, and RestoreProducts reads it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace GameFrame{
	public class  SaveBuy : MonoBehaviour {
		public static SaveBuy instance;
		private SaveBuyData data;

		void Start(){
			if (instance == null) {
				instance = this;
				// An empty stored string leaves data null, and Save creates it on first use.
				if (PlayerPrefs.GetString ("SaveBuy") != String.Empty) {
					instance.data = JsonUtility.FromJson<SaveBuyData> (PlayerPrefs.GetString ("SaveBuy"));
				}

			}

		}
		/// <summary>
		/// Rebuilds the whole array with the new name appended, repeats allowed, and rewrites the
		/// JSON. Null is ignored.
		/// </summary>
		public void Save(string str){
			if (str == null) return;
			List<string> names = new List<string> ();
			if (instance.data == null) {
				instance.data = new SaveBuyData ();
			} else if (instance.data.names != null && instance.data.names.Length > 0) {
				names.AddRange (instance.data.names);
			}
			names.Add (str);
			instance.data.names = names.ToArray ();
			PlayerPrefs.SetString ("SaveBuy", JsonUtility.ToJson (instance.data));
		}

		/// <summary>
		/// Returns an empty array when nothing has been saved.
		/// </summary>
		public string[] GetBuys(){
			if (instance.data == null || instance.data.names == null)
				return new string[0];
			
			return instance.data.names;
		}

		private class SaveBuyData{
			public string[] names;
		}
	}
}
