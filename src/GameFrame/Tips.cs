/*
 * Shows a paged tips panel for the static level, starting at the static activeTipsID, both of
 * which the shop sets before opening it. Each page loads an image from Resources at
 * "Tips{level}/T{index}" and its text from ReadXml.tipsAll, keyed by TipsInfo with a 1-based page
 * number. Next advances only when UIManager.CheckPermission allows the following page; otherwise,
 * if the UI is free, it closes and opens the shop. The previous and next buttons are hidden on the
 * first and last page.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GameFrame {

    /// <summary>
    /// 提示板的管理
    /// </summary>
    public class Tips : MonoBehaviour {

        /// <summary>
        /// Static, so it persists across panel instances; it defaults to 1.
        /// </summary>
        public static int level = 1;

        public GameObject btn_Last;
        public GameObject btn_Next;
        public GameObject btn_Close;
        public Image ima_Tips;
        public Text text_Tips;
        public Text text_TipsPage;
        /// <summary>
        /// Zero-based and static, so a reopened panel resumes on the same page.
        /// </summary>
        public static int activeTipsID; //当前页面的ID
        /// <summary>
        /// Fixed in Start from level, so a level change only takes effect in a new panel.
        /// </summary>
        private int totalPage;

        private void Start() {
            Debug.Log(level);
            totalPage = GetTotalPage();
            text_Tips.font = Resources.Load<Font>("AaWanWan");
            btn_Last.GetComponent<Button>().onClick.AddListener(() => {
                ClickLastTipsButton();
            });
            btn_Next.GetComponent<Button>().onClick.AddListener(() => {
                ClickNextTipsButton();
            });
            btn_Close.GetComponent<Button>().onClick.AddListener(() => {
                if (UIManager.instance.isFree) {
                    CloseTipsPanel();
                }                
            });
            ShowAndHideNextLast();
            if (ima_Tips.sprite == null) {
                ima_Tips.sprite = Resources.Load<Sprite>("Tips" + level + "/T" + activeTipsID);
            }
            if (text_Tips.text == string.Empty) {
                // The text key uses the 1-based page number; index 0 looks up tip 1.
                string key = new TipsInfo(level, activeTipsID + 1, Application.systemLanguage).total;
                if (ReadXml.tipsAll.ContainsKey(key)) {
                    text_Tips.text = ReadXml.tipsAll[key];
                }else {
                    Debug.Log("not exist key" + key);
                }
            }
            UpdateTipsContent();
            UIManager.UpdateGoldCount();
            //动画效果
            transform.localScale = Vector3.zero;
            // The panel starts at scale zero and grows to full size with an overshoot over 0.6 s.
            transform.DOScale(1, .6f).SetEase(Ease.OutBack);
        }
        /// <summary>
        /// 关闭提示面板
        /// </summary>
        private void CloseTipsPanel() {
            UIManager.ScaleToSmall(transform);
        }

        /// <summary>
        /// 对应"下一页按钮"的点击事件
        /// </summary>
        private void ClickNextTipsButton() {
            // Permission is asked for the next index; a refusal sends the player to the shop
            // instead of advancing.
            if (UIManager.CheckPermission(activeTipsID +1)) {
                activeTipsID++;
                UpdateTipsContent();
                ShowAndHideNextLast();
            }else if (UIManager.instance.isFree) {
                CloseTipsPanel();
                UIManager.ShowShopPanel();
            }
            
        }
        /// <summary>
        /// 获取当前等级的总页数
        /// </summary>
        private int GetTotalPage() {

            // These counts must match the sprite resources and the level 4 ranges set in
            // ShopPanel; any other level gets 10.
            if (level == 1) {
                return 14;
            } else if (level == 2) {
                return 38;
            } else if (level == 3) {
                return 26;
            }else if (level == 4) {
                return 78;
            }else {
                return 10;
            }

        }
        /// <summary>
        /// 对应"上一页按钮"的点击事件
        /// </summary>
        private void ClickLastTipsButton() {
            // No lower bound is checked here; btn_Last is hidden at index 0 by
            // ShowAndHideNextLast.
            activeTipsID--;
            UpdateTipsContent();
            ShowAndHideNextLast();
        }
        /// <summary>
        /// 更新当前页内容
        /// </summary>
        private void UpdateTipsContent() {
            ima_Tips.sprite = Resources.Load<Sprite>("Tips"  + level + "/T" + activeTipsID);
            string key = new TipsInfo(level, activeTipsID+1, Application.systemLanguage).total;
            if (ReadXml.tipsAll.ContainsKey(key)) {
                text_Tips.text = ReadXml.tipsAll[key];
            }else {
                Debug.Log("not exist key__" + key);
            }
            // Index 0 of level 2 displays "1/38".
            text_TipsPage.text = (activeTipsID + 1) + "/" + totalPage;
        }
        /// <summary>
        /// 根据页数 隐藏或显示前进Button 后退Button
        /// </summary>
        private void ShowAndHideNextLast() {
            if (activeTipsID == 0) {
                btn_Last.SetActive(false);
            }else {
                btn_Last.SetActive(true);
            }
            // For level 1, totalPage is 14, so Next hides at index 13.
            if (activeTipsID == totalPage-1) {
                btn_Next.SetActive(false);
            }else {
                btn_Next.SetActive(true);
            }


        }


    }
}
