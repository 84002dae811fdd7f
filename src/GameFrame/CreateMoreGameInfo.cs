using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace GameFrame
{
    public class CreateMoreGameInfo : MonoBehaviour
    {
        public static CreateMoreGameInfo instance;
        public GameObject moreGamePre;
        public Transform content;
        public Text loading;
        public Button close;

        void Start()
        {
            instance = this;
            // The list is built at once if the request has already finished. Otherwise the loading
            // text stays up until it has.
            if (GetMoreGameInfo.requestFinish)
            {
                Destroy(loading.gameObject);
                ShowPics();
            }
            else
            {
                StartCoroutine(WaitForRequest());
            }
            close.onClick.AddListener(delegate
            {
                Destroy(gameObject);
            });
        }

        IEnumerator WaitForRequest()
        {
            yield return GetMoreGameInfo.instance.GetInfo();
            Destroy(loading.gameObject);
            ShowPics();
        }

        private void ShowPics()
        {
            Debug.Log(GetMoreGameInfo.urls.Length);
            for (int i = 0; i < GetMoreGameInfo.urls.Length; i++)
            {
                GameObject go = Instantiate(moreGamePre,content,false);
                // imas has one entry per url (null where the picture failed to load).
                go.GetComponent<Image>().sprite = GetMoreGameInfo.imas[i];
                string url = GetMoreGameInfo.urls[i];
                // Drops the last 6 characters of each URL, so every URL must be at least 6
                // characters long.
                url = url.Remove(url.Length - 6, 6);
                // url is a fresh local on each pass, so every button opens its own link.
                go.GetComponent<Button>().onClick.AddListener(delegate 
                {
                    Application.OpenURL(url);
                    Debug.Log(url);
                });
                
            }
        }
    }

}
