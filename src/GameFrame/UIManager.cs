/*
 * Runs the in-game UI as a singleton. Awake stores the instance that every static helper goes
 * through. Start wires the option bar, tips, backdrop and ad buttons, shows the gold count and
 * starts a three-second auto-hide of the bar. Popup panels come from Resources and pass through
 * ScaleToBig, which keeps one currentOpenPanel, shows bigBlackBG and holds isFree false until the
 * grow tween ends. Button handlers check isFree, so clicks during a tween are ignored. InitTool
 * fills slots under toolRoot, and gold lives in PlayerPrefs under "Counts".
 */
using DG.Tweening;
using GameFrame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameFrame
{
    public class UIManager : MonoBehaviour
    {
        public static UIManager instance;

        //总的UIPanel
        public Transform totalPanel;
        /// <summary>
        /// 使用物品的父响应内容
        /// </summary>
        public Transform usingRoot;
        /// <summary>
        /// 商店的父响应内容
        /// </summary>
        public Transform shopRoot;
        /// <summary>
        /// 小提示的父响应内容
        /// </summary>
        public Transform tipsRoot;
        /// <summary>
        /// 工具的父响应内容
        /// </summary>
        public Transform toolRoot;
        public GameObject bigBlackBG;
        /// <summary>
        /// Set by ShowShopPanel; once that panel is destroyed, Unity's overloaded == makes this
        /// compare equal to null, so UpdateGoldCount skips it.
        /// </summary>
        private Transform shopPanel;//如果商店出现了，在初始化物品管理器的时候，可以更新金币的状态

        /// <summary>
        /// 当前显示的panel的信息的tr
        /// </summary>
        private Transform currentOpenPanel;

        public Button tipsButton;

        public Button unityADButton;

        /// <summary>
        /// Starts true; each tween that takes the lock sets it false, and the tween's OnKill sets
        /// it true again, which also happens when the tween is killed early.
        /// </summary>
        private bool _isFree = true;
        /// <summary>
        /// 当前UI控制是否自由
        /// </summary>
        public bool isFree { get => _isFree; private set => _isFree = value; }

        /// <summary>
        /// 告诉弹出提示的panel，弹出哪里的提示，目前唯一一个点击时将物品显示的Text
        /// </summary>
        public Text toolNameShowText;

        /// <summary>
        /// 显示那个所有的option
        /// </summary>
        public Transform optionsContent;
        public Transform movePointA;
        public Transform movePointB;

        /// <summary>
        /// 显示金币数量的text
        /// </summary>
        public Transform goldCountText;
        /// <summary>
        /// 打开options的按钮
        /// </summary>
        public Button optionButton;
        /// <summary>
        /// 获取金币的按钮
        /// </summary>
        public Button goldCreateButton;
        /// <summary>
        /// 回到菜单的按钮
        /// </summary>
        public Button backToMenuButton;

        public Button moreGameButton;


        /// <summary>
        /// 购买广告权限
        /// </summary>
        public Button ADButton;
        /// <summary>
        /// 回到主菜单上一个界面的按钮
        /// </summary>
        public Button backToMain;


        private Transform _choosingTool;         //当前选中的道具名称
        public Transform choosingTool { get => _choosingTool; private set => _choosingTool = value; }        //当前选中的道具的根Transform
        public Sprite choosingToolSprite;

        private Coroutine optionsCorourtine;  //执行关闭选项栏的信息
        private void Awake()
        {
            instance = this;
        } 
        void Start()
        {
            SetOptionsButtons();
            SetTipsButton();
            SetBlackBGButton();
            UpdateGoldCount();
            SetUnityADButton();
            //默认三秒后关闭顶部
            optionsCorourtine = StartCoroutine(HideOptionCoroutine());
        }

        /// <summary>
        /// 设置打开和关闭选项栏的按钮
        /// </summary>
        public void SetOptionsButtons()
        {
            // The lock is taken here and released by the slide tween's OnKill, so a second click
            // while the bar is moving does nothing.
            optionButton.onClick.AddListener(() => {
                if (!isFree) { return; }
                isFree = false;
                if (!optionsContent.gameObject.activeInHierarchy)
                {
                    ShowOption();
                }
                else
                {
                    HideOption();
                }
            });
            goldCreateButton.onClick.AddListener(() => {
                if (!isFree) { return; }
                if (!GameInformation.switchOpen)
                { 
                    ShowShopPanel();
                }
                else
                {
                    ShowUnityADPanel();
                }
            });
            moreGameButton.onClick.AddListener(() => {
                GameInformation.MoreGame();
            });
            backToMenuButton.onClick.AddListener(() => {
                SceneManager.LoadScene("MenuScene");
            });
            ADButton.onClick.AddListener(() => {
                PurchaseManager.BuyAD();
            });
            backToMain.onClick.AddListener(() => {
                // When GameController is busy this press does not go back; it only calls
                // GameController.SetFreeDelay(0.6f), and the user has to press again.
                if (GameController.gameController.isFree)
                {
                    BackToMainDo();
                }
                else
                {
                    GameController.SetFreeDelay(0.6f);
                }
            });
        }

        /// <summary>
        /// Undoes one layer per call. While deleteList has entries, its last entry is hidden and
        /// removed; a null or destroyed entry is only removed, so that press changes nothing on
        /// screen. Only an empty list leads to CleanSecondary and hiding the back button. Example:
        /// with two live objects listed, three presses hide the second, hide the first, then clean
        /// up.
        /// </summary>
        public void BackToMainDo()
        {
            if (GameController.gameController.deleteList.Count > 0)
            {
                GameObject go = GameController.gameController.deleteList[GameController.gameController.deleteList.Count - 1];
                if (go != null)
                {
                    go.SetActive(false);
                    GameController.gameController.deleteList.Remove(go);
                }
                else
                {
                    GameController.gameController.deleteList.Remove(go);
                }
            }
            else
            {
                GameController.CleanSecondary();
                backToMain.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 隐藏整个选择栏目
        /// </summary>
        void HideOption()
        {
            // The gold label hides at once, but the bar is deactivated only when its 0.6 s slide
            // to movePointA's x ends or is killed.
            goldCountText.gameObject.SetActive(false);
            optionsContent.DOMoveX(movePointA.position.x, 0.6f).SetEase(Ease.InSine).OnKill(() => {
                isFree = true;
                optionsContent.gameObject.SetActive(false);
            });
        }
        /// <summary>
        /// 展示整个选择栏目
        /// </summary>
        void ShowOption()
        {
            UpdateGoldCount();
            // optionsCorourtine is set in Start, so from then on each opening stops the old
            // countdown and starts a new three-second one.
            if (optionsCorourtine != null)
            {
                StopCoroutine(optionsCorourtine);
                optionsCorourtine = StartCoroutine(HideOptionCoroutine());//将关闭选择栏目的协程再次启动
            }
            // DOKill comes before SetActive(true) because killing a running hide tween fires its
            // OnKill, which deactivates the bar; activating afterwards keeps it visible.
            optionsContent.DOKill();
            optionsContent.gameObject.SetActive(true);
            optionsContent.DOMoveX(movePointB.position.x, 0.6f).SetEase(Ease.OutSine).OnKill(() => {
                isFree = true;
                goldCountText.gameObject.SetActive(true);
            });
        }

        IEnumerator HideOptionCoroutine()
        {
            // The wait uses scaled game time, so a Time.timeScale of zero keeps the bar open.
            yield return new WaitForSeconds(3f);
            HideOption();
        }

        /// <summary>
        /// 设置点击打开提示面板器件
        /// </summary>
        public void SetTipsButton()
        {
            tipsButton.onClick.AddListener(() => {
                // Ignored while the lock is held or while the open panel's name contains
                // TipsPanel; otherwise this button calls ShowShopPanel.
                if (isFree && !GetCurrentPanelName().Contains("TipsPanel"))
                {
                    ShowShopPanel();
                }
            });
        }
        public void SetUnityADButton()
        {
            unityADButton.gameObject.SetActive(false);
        }

        private void SetBlackBGButton()
        {
            bigBlackBG.GetComponent<Button>().onClick.AddListener(() =>
            {
                // A backdrop click destroys the open panel at once, without the shrink tween, and
                // hides the backdrop; currentOpenPanel then compares equal to null.
                if (currentOpenPanel != null)
                {
                    Destroy(currentOpenPanel.gameObject);
                }
                bigBlackBG.SetActive(false);
            });
        }

        /// <summary>
        /// 获取当前界面上显示的panel的名称
        /// </summary>
        /// <returns></returns>
        public string GetCurrentPanelName()
        {
            return currentOpenPanel == null ? string.Empty : currentOpenPanel.name;          //如果当前没有开启任何的panel面板，返回字符串的空
        }
        public string GetCurrentToolName()
        {
            return choosingTool == null ? string.Empty : choosingTool.name;
        }

        public void ShowToolName(string toolName)
        {
            // The lookup key is GameController.level, then toolName, then a fixed word picked by
            // system language: one for the three Chinese settings, one for Japanese, one for all
            // others. Example: if level prints as 3 and toolName is Key, the key is "3Key" plus
            // that word.
            string country = string.Empty;
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                country = "中国";
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                country = "日本";
            }
            else
            {
                country = "美国";
            }

            // The label is reset to active, clear and empty before the lookup, so when
            // ReadXml.tipsAll is null it stays active but shows nothing.
            toolNameShowText.DOKill();
            toolNameShowText.gameObject.SetActive(true);
            toolNameShowText.color = Color.clear;
            toolNameShowText.text = string.Empty;
            if (ReadXml.tipsAll == null)
            {
                return;
            }
            toolNameShowText.text = ReadXml.tipsAll[GameController.level +toolName + country];
            // Fades in to white over 0.6 s; the fade to 0.8 alpha over 2 s starts from the first
            // tween's OnKill, and the label hides when that fade ends.
            toolNameShowText.DOColor(Color.white, 0.6f).OnKill(() =>
            {
                toolNameShowText.DOFade(0.8f, 2f).OnKill(() =>
                {
                    toolNameShowText.gameObject.SetActive(false);
                });
            });
        }

        public static void ShowUnityADPanel()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("UIRes/UnityADPanel"), instance.shopRoot, false);
            ScaleToBig(go.transform);
        }

        public static void ShowTipsPanel()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("UIRes/TipsPanel"), instance.tipsRoot, false);
            ScaleToBig(go.transform);
        }
        public static void ShowShopPanel()
        {
            // Shop and tips panels both go under tipsRoot; only the shop is kept in shopPanel, so
            // UpdateGoldCount can refresh its balance.
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("UIRes/ShopPanel"), instance.tipsRoot, false);
            instance.shopPanel = go.transform;
            ScaleToBig(go.transform);
        }

        public static void ShowToolPanel(string toolName)
        {
            if (instance.currentOpenPanel != null)
            {
                Object.Destroy(instance.currentOpenPanel.gameObject);
            }

            // When no prefab is named after the tool, the generic UsingThings/Paper prefab is
            // used, showing the Tools/<toolName> sprite on its Image.
            GameObject toolGo = Resources.Load<GameObject>("UsingThings/" + toolName);
            GameObject go = null;
            if (toolGo == null)
            {
                go = Object.Instantiate(Resources.Load<GameObject>("UsingThings/Paper"), instance.usingRoot, false);
                Sprite usePic = Resources.Load<Sprite>("Tools/" + toolName);
                go.GetComponent<Image>().sprite = usePic;
            }
            else
            {
                go = Object.Instantiate(toolGo, instance.usingRoot, false);
            }
            // Named after the tool so GetCurrentPanelName returns toolName while this panel is
            // open.
            go.name = toolName;
            // Assigned before ScaleToBig, so ScaleToBig sees the same transform and skips
            // shrinking an old panel, which was already destroyed above.
            instance.currentOpenPanel = go.transform;
            ScaleToBig(go.transform);

            GameSave.OpenHideObjs(go.transform);
        }



        /// <summary>
        /// 把tr的transform弄大
        /// </summary>
        /// <param name="tr"></param>
        public static void ScaleToBig(Transform tr)
        {
            // Keeps one panel open: a different previous panel shrinks over 0.2 s and is
            // destroyed, while the new one grows from zero to full size over 0.4 s. ttr captures
            // the old panel so its callback destroys that one even after currentOpenPanel is
            // replaced.
            if (instance.currentOpenPanel != null && instance.currentOpenPanel != tr)
            {
                Transform ttr = instance.currentOpenPanel;
                ttr.DOScale(0f, 0.2f).OnKill(() =>
                {
                    Object.Destroy(ttr.gameObject);
                });
            }
            instance.isFree = false;
            instance.bigBlackBG.SetActive(true);
            instance.currentOpenPanel = tr;
            tr.localScale = Vector3.zero;
            tr.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutSine).OnKill(() =>
            {
                instance.isFree = true;
                instance.bigBlackBG.SetActive(true);
            });
        }
        /// <summary>
        /// 把tr的transform弄小
        /// </summary>
        /// <param name="tr"></param>
        public static void ScaleToSmall(Transform tr)
        {
            // Does nothing for null. The lock is held during the 0.4 s shrink, and
            // currentOpenPanel is left unchanged; after the destroy it compares equal to null, so
            // GetCurrentPanelName returns empty.
            if (tr != null)
            {
                instance.isFree = false;
                tr.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InSine).OnKill(() =>
                {
                    instance.isFree = true;
                    instance.bigBlackBG.SetActive(false);
                    // Checked again because the panel can be destroyed elsewhere during the
                    // shrink, such as by a backdrop click.
                    if (tr != null)
                    {
                        Object.Destroy(tr.gameObject);
                    }
                });
            }
        }

        public static Transform GetEmptyGrid()
        {
            for (int i = 0; i < instance.toolRoot.childCount; i++)
            {
                Transform child = instance.toolRoot.GetChild(i);
                if (child.childCount == 0)
                {
                    return child;
                }
            }
            // With every slot full, toolRoot moves up by the gap between its first two slots over
            // 0.1 s, and a fresh EmptyTool slot is added. Example: slots at y 100 and 80 move the
            // root by 20. This needs at least two slots.
            instance.toolRoot.DOKill();
            instance.toolRoot.DOMoveY(instance.toolRoot.position.y + (instance.toolRoot.GetChild(0).position.y - instance.toolRoot.GetChild(1).position.y), 0.1f);
            return Object.Instantiate(Resources.Load<GameObject>("UIRes/EmptyTool"), instance.toolRoot, false).transform;
        }
        /// <summary>
        /// 创建工具道具
        /// </summary>
        /// <param name="toolName">里面是道具的名字</param>
        public static Transform InitTool(string toolName, int useTimes, string readName = null)
        {
            // Fills the first free slot and returns it. The slot prefab must carry ClickOnTools,
            // which gets the use count, the sprite for toolName and readName; readName falls back
            // to toolName when it is null or empty.
            Transform empty = GetEmptyGrid();
            empty.name = toolName;
            GameObject toolPic = Object.Instantiate(Resources.Load<GameObject>("UIRes/ToolPic"), empty, false);
            // Named so the positioned InitTool overload can find it with Find("ToolPic").
            toolPic.name = "ToolPic";
            ClickOnTools cot = empty.GetComponent<ClickOnTools>();
            cot.useTimes = useTimes;
            cot.SetPicSprite(toolName);
            if (!string.IsNullOrEmpty(readName))
            {
                cot.readName = readName;
            }else
            {
                cot.readName = toolName;
            }
            //初始化按钮，所有单机都能弄出来对应的文章
            GameObject readButton = Object.Instantiate(Resources.Load<GameObject>("UIRes/ReadTool"), empty, false);
            readButton.GetComponent<Button>().onClick.AddListener(() => {
                if (instance.isFree)
                {
                    ShowToolPanel(toolName);
                }
            });
            return empty;
        }

        public static Transform InitTool(string toolName, int useTime, Vector3 position, string readName = null)
        {
            
            Transform toolInited = InitTool(toolName, useTime, readName);
            GameObject pic = toolInited.Find("ToolPic").gameObject;

            // The slot is filled at once, but its picture stays hidden while a copy under
            // totalPanel starts at position, grows to 1.6 over 0.2 s, then flies to the slot over
            // 0.4 s. Then the real picture is shown and the copy is destroyed.
            GameObject pic2 = Object.Instantiate(pic, instance.totalPanel, false);
            pic.SetActive(false);
            pic2.transform.position = position;
            pic2.transform.DOScale(1.6f, 0.2f).OnComplete(() =>
            {
                pic2.transform.DOMove(toolInited.position, 0.4f).OnKill(() =>
                {
                    pic.SetActive(true);
                    Object.Destroy(pic2);
                });
            });
            
            return toolInited;
        }

        /// <summary>
        /// 设置当前选中的道具Transform，将旧的取消
        /// </summary>
        /// <param name="tool">道具的根Transform</param>
        public void SetChooseTool(Transform tool)
        {
            // Only stores the reference; nothing is called on the previously chosen tool.
            choosingTool = tool;
        }

        /// <summary>
        /// 当前没有选中的道具的时候，清空旧的
        /// </summary>
        public void UnChooseTool()
        {
            if (choosingTool != null)
            {
                choosingTool.GetComponent<ClickOnTools>().UnChooseTool();
                choosingTool = null;
            }
        }

        /// <summary>
        /// 更新金币数量的显示
        /// </summary>
        public static void UpdateGoldCount()
        {
            // Refreshes an open shop first, then the bar label: 12 gold shows as X12, and a
            // missing Counts key reads as 0.
            if (instance.shopPanel != null)
            {
                instance.shopPanel.GetComponent<ShopPanel>().UpdateGoldCount();
            }
            instance.goldCountText.GetComponent<Text>().text ="X" + PlayerPrefs.GetInt("Counts");
        }

        /// <summary>
        /// 检测该小提示是否有权限打开
        /// </summary>
        public static bool CheckPermission(int id)
        {
            // A tip is open if its own key (TipsG2T3 for level 2, tip 3) or the whole-level key
            // TipsG2 holds 6. Otherwise it costs 5 gold. With 7 gold the balance drops to 2, the
            // tip key becomes 6, SaveBuy records it, the label updates and true is returned. With
            // 4 gold nothing changes and false is returned.
            string str = "TipsG" + Tips.level + "T" + id;
            //如果已经购买该小提示
            if (PlayerPrefs.GetInt(str) == 6 || PlayerPrefs.GetInt("TipsG" + Tips.level) == 6)
            {
                return true;
            }
            if (PlayerPrefs.GetInt("Counts") >= 5)
            {
                PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") - 5);
                PlayerPrefs.SetInt(str, 6);
                SaveBuy.instance.Save(str);
                UpdateGoldCount();
                return true;
            }
            return false;
        }
    }
}
