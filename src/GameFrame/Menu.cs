/*
 * Runs the main menu. On start it stores itself as the shared instance, caps the frame rate at 60
 * and downloads a per-game config that can open an update panel. Button handlers forward to
 * purchase, rating and more-games helpers, open panels loaded from Resources, or start play by
 * setting GameController.level and loading scene 1. The first press of Play only runs the intro
 * animation and saves a PlayerPrefs flag, and later presses go straight to level 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace GameFrame
{
    public class Menu : MonoBehaviour
    {
        /// <summary>
        /// Set in Start, so it stays null until a Menu has started.
        /// </summary>
        public static Menu instance;
        public GameObject guochang;
        public Animator anim;
        public GameObject menuP2;
        /// <summary>
        /// Filled from the second line of the downloaded config; it stays unset if the download
        /// fails.
        /// </summary>
        public static string address;
        /// <summary>
        /// Filled from the first line of the config; it stays 0 if the download fails.
        /// </summary>
        public static int version=0;
        // Start is called before the first frame update
        void Start()
        {
            instance = this;
            Application.targetFrameRate = 60;
            Debug.Log(Application.version);
            StartCoroutine(DownloadConfig());
        }

        IEnumerator DownloadConfig() {
            // This time-based query value makes each request URL differ, which keeps a cached copy
            // from being returned.
            string random = System.DateTime.Now.ToString("yyyymmddhhmmss");
            string url = "http://203.0.113.10/android_updata/" + GameInformation.gameInformation.switchID + ".txt?v=" + random;
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error)){
                print(www.error);
            }
            else{
                string text = www.text;
                // Expects at least two lines: line one a whole number, line two stored in address.
                version = int.Parse(text.Split('\n')[0]);
                address = text.Split('\n')[1];
            
                // The update panel appears only when the remote number is greater, e.g. remote 12
                // against app version 11.
                if (version > int.Parse(Application.version)) {
                    GameObject panel = GameObject.Find("/Canvas/Panel");
                    // Falls back to UIManager's panel when the scene has no /Canvas/Panel.
                    if (panel == null) panel = UIManager.instance.totalPanel.gameObject;
                    Instantiate(Resources.Load<GameObject>("upDataPanel"), panel.transform, false);
                }
            }
           
        }

        public static void PlayGame(int level) {
            SoundsManager.PlaySound_Pick();
            // Set before LoadScene so scene 1 finds the chosen level already stored.
            GameController.level = level;
            SceneManager.LoadScene(1);
        }

        /// <summary>
        /// On the first press the flag is missing, so the intro animation runs instead of loading a
        /// level.
        /// </summary>
        public void ClickPlay() {
            if (PlayerPrefs.GetString("hasStartGame") != "true")
            {
                anim.enabled = true;
                menuP2.SetActive(false);
                PlayerPrefs.SetString("hasStartGame", "true");
            }
            else {
                PlayGame(1);
            }
        }

        public void GameStart() {
            if(guochang!=null)
            guochang.SetActive(true);
            Destroy(this.gameObject);
            
        }

        public void BuyAD()
        {
            PurchaseManager.BuyAD();
        }

        public void ReStart() {
            Instantiate(Resources.Load("UIRes/ClearDataPanel"), transform, false);
        }

        public void Restore() {
            PurchaseManager.RestoreProducts();
        }

        public void Zan() {
            GameInformation.PJ();
        }

        public void AboutUs() {
            Instantiate(Resources.Load("UIRes/AboutMePanel"), transform, false);
        }

       

        public void MoreGame()
        {
            GameInformation.MoreGame();
        }

        public void ShowMoreNewGames() {//显示新游戏推荐

            StartCoroutine(WaitForInfo());
        }

        IEnumerator WaitForInfo()
        {
            yield return GetMoreGameInfo.instance.GetInfo();
            // The panel is created only when GetInfo left at least one URL; otherwise nothing is
            // shown.
            if (GetMoreGameInfo.urls != null&&GetMoreGameInfo.urls.Length>0)
            {
                Instantiate(Resources.Load<GameObject>("UIRes/MoreGamePanel"), GameObject.Find("/Canvas/Panel").transform, false);
            }
        }
	}
}
