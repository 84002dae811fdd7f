/*
 * Builds the shop panel once in Start: it fills the localized labels, shows the coin count and
 * wires every button. The all-tips pack and the three level packs each check a PlayerPrefs flag
 * (AllTipsGet, TipsG1 to TipsG3). While the flag is not 6, the button shows a price and starts a
 * purchase. Once it is 6, the button sets the shared static Tips.level and Tips.activeTipsID and
 * opens the tips panel, which reads them when it starts. Because wiring happens only in Start, a
 * purchase does not switch its button to the open action until the panel is created again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GameFrame {

    /// <summary>
    /// 商店面板的方法管理
    /// </summary>
    public class ShopPanel : MonoBehaviour {
        
        public Text unlockText;                               // aa字体 各种提示每个5个币
        public Text freeTipsT;                                // aa字体 免费获得提示
        public Text viewTipsWithGoldText;                     // aa字体 观看视频获取金币
        public Text alltipsT;                                 // aa字体 全部通关保存好道具
        public Text levelTipsT;                               // aa字体 土著的差异
        public Text otherTipsT;                               // aa这个要做自动换行:意识的排列--出口的通道
        public Text otherTipsT2;                              // aa字体 穿越意识──平衡的艺术

        public Text allTipsBuyText;                           // aa字体 全部通关保存好道具的价格
        public Text levelTipsBuyText;                         // aa字体 土著的差异的价格
        public Text otherTipsBuyText;                         // aa字体 意识的排列──出口的通道的价格
        public Text otherTipsBuyText2;                        // aa字体 穿越意识──平衡的艺术的价格
        public Text notEnoughText;                            // aa字体 金币不够

        public Text goldCountText;                            // 金币的数量 IAP的价格

        public Button getFreeTips;
        public Button viewTipsWithGold;
        public Button getAllTips;
        public Button getlevelTips;
        public Button getOtherTips;
        public Button getOtherTips2;

        public Button close;

        private void Start()
        {
            UpdateGoldCount();

            unlockText.text = Language.GetEachTipsText();
            freeTipsT.text = Language.GetCoins();
            viewTipsWithGoldText.text = Language.WatchTipsWithCoins();
            alltipsT.text = Language.AllTips();
            levelTipsT.text = Language.Tips1();
            otherTipsT.text = Language.Tips2();
            otherTipsT2.text = Language.Tips3();

            // Close and free-coins act only while UIManager.instance.isFree is set, so clicks
            // during another UI action are ignored.
            close.onClick.AddListener(() => {
                if (UIManager.instance.isFree) {
                    CloseShop();
                }
            });
            getFreeTips.onClick.AddListener(() => {
                if (UIManager.instance.isFree) {
                    PurchaseManager.BuyGolds();
                    CloseShop();
                }
            });

            viewTipsWithGold.onClick.AddListener(() => {

                // The page index resets only when switching to another level, so reopening the
                // same level resumes on its last page.
                if (Tips.level != 4) {
                    Tips.activeTipsID = 0;
                }
                Tips.level = 4;

                // Copies owned packs into the combined level 4 page flags. Pack 1 covers pages 0
                // to 13 (14 pages), pack 2 covers 14 to 51 (38) and pack 3 covers 52 to 77 (26),
                // matching the page counts in Tips.GetTotalPage.
                if (PlayerPrefs.GetInt("TipsG1") == 6) {
                    for (int i = 0; i < 14; i++) {
                        PlayerPrefs.SetInt("TipsG4T" + i, 6);
                    }
                }
                if (PlayerPrefs.GetInt("TipsG2") == 6) {
                    for (int i = 14; i < 52; i++) {
                        PlayerPrefs.SetInt("TipsG4T" + i, 6);
                    }
                }
                if (PlayerPrefs.GetInt("TipsG3") == 6) {
                    for (int i = 52; i < 78; i++) {
                        PlayerPrefs.SetInt("TipsG4T" + i, 6);
                    }
                }
                // If permission for page 0 is refused, the panel stays open and the message is
                // typed out over 0.8 s, then faded over 0.4 s.
                if (UIManager.CheckPermission(0)) {
                    UIManager.ShowTipsPanel();
                    CloseShop();
                }else {
                    // DOKill(false) stops running tweens without completing them, so repeated
                    // clicks restart the animation; the fade's OnKill hides the text once the fade
                    // ends or is killed.
                    notEnoughText.DOKill(false);
                    notEnoughText.gameObject.SetActive(true);
                    notEnoughText.color = Color.white;
                    notEnoughText.text = string.Empty;
                    notEnoughText.DOText(Language.GetEachTipsText(), .8f, true, ScrambleMode.None, null).OnComplete(() => {
                        notEnoughText.DOFade(0, .4f).OnKill(() => {
                            notEnoughText.gameObject.SetActive(false);
                        });
                    });
                }
            });

            // Only the value 6 marks ownership; any other value, including the default 0, shows
            // the price.
            if (PlayerPrefs.GetInt("AllTipsGet") != 6) {
                allTipsBuyText.text = Language.GetPurchaseText() + "\n" + PurchaseManager.GetAllTipsPrice();
                getAllTips.onClick.AddListener(() => {
                    PurchaseManager.BuyAllTips();
                    CloseShop();
                });
            }else {
                allTipsBuyText.text = Language.GetCheckText();
                getAllTips.onClick.AddListener(() => {

                    if (Tips.level != 4) {
                        Tips.activeTipsID = 0;
                        Debug.Log(Tips.level);
                    }
                    // Level 4 is the combined 78-page set.
                    Tips.level = 4;

                    UIManager.ShowTipsPanel();
                    CloseShop();
                });
            }
            if (PlayerPrefs.GetInt("TipsG1") != 6) {
                levelTipsBuyText.text = Language.GetPurchaseText() + "\n" + PurchaseManager.GetLevelTipsPrice(1);
                getlevelTips.onClick.AddListener(() => {
                    PurchaseManager.BuyLevelTips(1);
                    CloseShop();
                });
            }else {
                levelTipsBuyText.text = Language.GetCheckText();
                getlevelTips.onClick.AddListener(() => {
                    if (Tips.level != 1) {
                        Tips.activeTipsID = 0;
                    }
                    Tips.level = 1;

                    UIManager.ShowTipsPanel();
                    CloseShop();
                });
            }
            if (PlayerPrefs.GetInt("TipsG2") != 6) {
                otherTipsBuyText.text = Language.GetPurchaseText() + "\n" + PurchaseManager.GetLevelTipsPrice(2);
                getOtherTips.onClick.AddListener(() => {
                    PurchaseManager.BuyLevelTips(2);
                    CloseShop();
                });
            }else {
                otherTipsBuyText.text = Language.GetCheckText();
                getOtherTips.onClick.AddListener(() => {
                    if (Tips.level != 2) {
                        Tips.activeTipsID = 0;
                    }
                    Tips.level = 2;

                    UIManager.ShowTipsPanel();
                    CloseShop();
                });
            }
            if (PlayerPrefs.GetInt("TipsG3") != 6) {
                otherTipsBuyText2.text = Language.GetPurchaseText() + "\n" + PurchaseManager.GetLevelTipsPrice(3);
                getOtherTips2.onClick.AddListener(() => {
                    PurchaseManager.BuyLevelTips(3);
                    CloseShop();
                });
            }else {
                otherTipsBuyText2.text = Language.GetCheckText();
                getOtherTips2.onClick.AddListener(() => {
                    if (Tips.level != 3) {
                        Tips.activeTipsID = 0;
                    }
                    Tips.level = 3;

                    UIManager.ShowTipsPanel();
                    CloseShop();
                });
            }
        }

        private void CloseShop() {
            UIManager.ScaleToSmall(transform);
        }

        public void UpdateGoldCount() {
            // Shows 0 when "Counts" was never saved; this is public so other code can refresh it
            // after coins change.
            goldCountText.text = PlayerPrefs.GetInt("Counts").ToString();
        }
    }
}
