/*
 * Keeps one persistent GameInformation per run: the first instance survives scene loads and, a
 * frame after Start, downloads a JSON config for switchID. The config sets the static switchOpen
 * flag. PJ and MoreGame open the addresses set on that first instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame {
    public class GameInformation:MonoBehaviour {
        public class ConfigInfo {
            public int state;
            public int comment;

            public static ConfigInfo CreateFromJSON(string jsonString) {
                return JsonUtility.FromJson<ConfigInfo>(jsonString);
            }
        }

        public static GameInformation gameInformation = null;

        public string switchID;
        public string PJAddress;
        public string moreGameAddress;

        public static bool switchOpen = false;
        void Start() {
            // Later instances skip all setup, so they neither persist nor download.
            if (gameInformation==null) {
                DontDestroyOnLoad(this.gameObject);
                gameInformation = this;
                StartCoroutine(DownloadConfig());
            }
        }

        IEnumerator DownloadConfig() {
            yield return new WaitForEndOfFrame();
            WWW www = new WWW("http://gameinfo.example/getgameinfo.php?gameid=" + switchID);
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) {
                Debug.Log(www.error);
            } else {
                ConfigInfo ci = ConfigInfo.CreateFromJSON(www.text);
                // switchOpen is true only when state and comment are both 1; a failed request
                // leaves it unchanged, false by default.
                if (ci.state == 1 && ci.comment == 1) {
                    switchOpen = true;
                }else
                    switchOpen = false;
                Debug.Log("pj switch: " + ci.state + " " + ci.comment);
            }
        }

        public static void PJ() {
            Application.OpenURL(gameInformation.PJAddress);
        }

        public static void MoreGame() {
            Application.OpenURL(gameInformation.moreGameAddress);
        }
    }
}
