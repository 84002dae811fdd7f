/*
 * Builds data for another-games list. GetInfo is a coroutine callers must start: it downloads a
 * text list and keeps each non-empty line whose last three characters differ from
 * GameInformation's switchID. It then downloads one image per kept line. Results go into static
 * fields, with urls and imas sharing indexes, and Start sets the label from Language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace GameFrame {
    public class GetMoreGameInfo:MonoBehaviour {
        public static string[] urls = null;
        public static List<Sprite> imas;
        public static bool requestFinish = false;
        public static GetMoreGameInfo instance;

        public Coroutine getInfoCor;
        public Text tt;

        private void Start() {
            if (instance==null) {
                instance = this;
            }
            if (tt!=null) {
                tt.text = Language.DownLoadText();
            }
        }

        public IEnumerator GetInfo() {
            // The current UTC time appended as a query string makes each request address
            // different.
            WWW txt = new WWW("http://203.0.113.10/Android_google_1/config.txt?" + System.DateTime.UtcNow);
            yield return txt;
            if (txt.error != null) { Debug.Log(txt.error);
                yield break;
            }
            Debug.Log(txt.text);
            string[] allStr = txt.text.Split('\n');
            List<string> otherGames = new List<string>();
            foreach (string line in allStr) {
                string res = line.Trim();
                if (string.IsNullOrEmpty(res)) {
                    continue;
                }
                // Comparing the last three characters with switchID drops this game's own entry.
                if (res.Substring(res.Length - 3, 3) != GameInformation.gameInformation.switchID) {
                    otherGames.Add(res);
                }
            }
            urls = otherGames.ToArray();
            imas = new List<Sprite>();
            for (int i = 0; i < urls.Length; i++) {
                // The image name is the single character five from the end of the line; for a line
                // ending in Q1234 it is Q.
                string address = "http://203.0.113.10/Android_google_1/" + urls[i].Substring(urls[i].Length - 5, 1) + ".PNG?" + System.DateTime.UtcNow;

                address=address.Trim();

                WWW ima = new WWW(address);
                yield return ima;
                Debug.Log(address);
                if (ima.error!=null) {
                    Debug.Log(ima.error);
                    // A failed image leaves a null in its place, so imas keeps in step with urls.
                    imas.Add(null);
                    continue;
                }
                // The sprite covers the whole texture with its pivot at the centre.
                imas.Add(Sprite.Create(ima.texture, new Rect(0, 0, ima.texture.width, ima.texture.height), new Vector2(0.5f,0.5f)));
            }
            Debug.Log(imas.Count);
            // Set even when some images failed, while a failed list download returns earlier and
            // leaves it false.
            requestFinish = true;
        }


    }
}
