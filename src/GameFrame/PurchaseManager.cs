/*
 * Sells in-game items through a WeChat/Alipay pay panel and records what was bought in
 * PlayerPrefs. A Buy* call shows the spinner (DoRotate) and opens the pay panel for one product id
 * through InitPurchase. The pay manager then reports back by calling ProcessPurchase or
 * OnPurchaseFailed, and both of those hide the spinner. ProcessPurchase sends each id to a
 * Purchase* method that writes the unlock key. Most unlocks are also appended to SaveBuy so
 * RestoreProducts can write them again later. The price getters and the product descriptions read
 * the static dictionaries filled once in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using GameFrame;

namespace GameFrame {
	public class PurchaseManager : MonoBehaviour {

		/// <summary>
		/// Every price getter and Buy* method checks this flag first; when it is false they return
		/// an empty string or do nothing.
		/// </summary>
		public static bool initFinish = true;

		public static PurchaseManager instance;

		public IStoreController controller;
		public IExtensionProvider extensions;

		/// <summary>
		/// Prices in yuan, keyed by product id. The getters append " 元", so AllTipsInGame's 18 is
		/// shown as "18 元".
		/// </summary>
		public static Dictionary<string,float> productPrice = new Dictionary<string, float> ();
		public static Dictionary<string,string> productBoby = new Dictionary<string, string> ();


		/// <summary>
		/// Callback for a pending skip. SkipPuzzle runs it once and clears it, and a failed
		/// purchase or a BuySkip refused by initFinish drops it without running it.
		/// </summary>
		public static normalDelegate skipDelegate;

		public const string AllTipsID1 = "kesulu_tips1";
		public const string AllTipsID2 = "kesulu_tips2";
		public const string AllTipsID3 = "kesulu_tips3";
		public const string AllTipsID4 = "cthulhu_tips4";
		public const string AllTipsID5 = "guo_war_tips5";
		public const string AllTipsID6 = "guo_war_tips6";
		public const string OtherTips = "cthulhu_tipsbranch";
		public const string AllTipsInGame = "kesulu_alltips";
		public const string Skip = "kesulu_skip";
		public const string Level2ID = "mishi18_guo_unlock";
		public const string Level3ID = "room_18_unlock3";
		public const string Level4ID = "room_18_unlock4";
		public const string ADID = "kesulu_ads";
		public const string Golds = "kesulu_golds20";

		private static Dictionary<string,int> bx;

		private void Awake(){

			// The first instance wins. This also keeps the Add calls below from running twice on
			// the static dictionaries, where a repeated key would throw.
			if (instance != null)
				return;
			
			instance = this;
			initproductPrice_byWX_ZFB();
			initFinish = true;
			// The callback method names are passed as strings, so ProcessPurchase and
			// OnPurchaseFailed must keep these exact names.
			WX_ZFB_PayManager.GetInstance ().UsePayManager (gameObject, "ProcessPurchase", "OnPurchaseFailed");

			DontDestroyOnLoad (gameObject);
		}

		/// <summary>
		/// Ends a failed or cancelled payment. It hides the spinner and discards any pending skip
		/// callback, so the skip never runs.
		/// </summary>
		public void OnPurchaseFailed(string info){
			DoRotate.HideRotate();
	        skipDelegate =  null;
		}

		/// <summary>
		/// Success callback from the pay manager. It maps the purchased id to its unlock, then
		/// hides the spinner and plays the congratulation sound.
		/// </summary>
		public void ProcessPurchase(string id)
		{
			switch (id) {
			case AllTipsID1:
				PurchaseTips (1);
				break;
			case AllTipsID2:
				PurchaseTips (2);
				break;
			case AllTipsID3:
				PurchaseTips (3);
				break;
			case AllTipsID4:
				PurchaseTips (4);
				break;
			case AllTipsID5:
				PurchaseTips (5);
				break;
			case AllTipsID6:
				PurchaseTips (6);
				break;
			case AllTipsInGame:
				PurchaseAllTips ();
				break;
			case Level2ID:
				PurchaseLevel (2);
				break;
			case Level3ID:
				PurchaseLevel (3);
				break;
			case Level4ID:
				PurchaseLevel (4);
				break;
			case ADID:
				PurchaseAD ();
				break;
			case Golds:
				PurchaseGold ();
				break;
			case OtherTips:
				GetOtherTips ();
				break;
			case Skip:
				SkipPuzzle ();
				break;
			// An unknown id unlocks nothing but still gets the spinner hidden and the sound played
			// below.
			default:
				break;
			}
			DoRotate.HideRotate();
			SoundsManager.PlaySound_Congratulation ();
		}

		#region Our Side

		/// <summary>
		/// Uses Dictionary.Add, so this must run only once for the lifetime of the static
		/// dictionaries.
		/// </summary>
		void initproductPrice_byWX_ZFB(){
			productPrice.Add (ADID, 6); 
			productPrice.Add (AllTipsID1, 6);
			productPrice.Add (AllTipsID2, 6);
			productPrice.Add (AllTipsID3, 6);
			productPrice.Add (AllTipsID4, 6);
			productPrice.Add (AllTipsID5, 6);
			productPrice.Add (AllTipsID6, 6);
			productPrice.Add (AllTipsInGame, 18);
			productPrice.Add (Golds, 3);
			productPrice.Add (OtherTips, 6);
			productPrice.Add (Skip, 1);

			productBoby.Add (ADID, "去除游戏内广告"); 
			productBoby.Add (AllTipsID1, "第1部分提示");
			productBoby.Add (AllTipsID2, "第2部分提示");
			productBoby.Add (AllTipsID3, "第3部分提示");
			productBoby.Add (AllTipsID4, "第4部分提示");
			productBoby.Add (AllTipsID5, "第5部分提示");
			productBoby.Add (AllTipsID6, "第6部分提示");
			productBoby.Add (Golds, "20个金币");
			productBoby.Add (OtherTips, "支线提示");
			productBoby.Add (AllTipsInGame, "所有提示");
			productBoby.Add (Skip, "跳过");
		}
		#endregion

		public static string GetAllTipsPrice(){
			// `!initFinish == false` holds only when initFinish is true.
			if (!initFinish == false) {
				return productPrice [AllTipsInGame] + " 元";
			} else {
				return String.Empty;
			}
		}

		/// <summary>
		/// Only levels 1 to 4 have a price here; 5, 6 or any other value gives String.Empty.
		/// </summary>
		public static string GetLevelTipsPrice(int level){
			if (!initFinish == false) {
				switch (level) {
				case 1:
					return productPrice [AllTipsID1]+ " 元";

				case 2:
					return productPrice [AllTipsID2]+ " 元";

				case 3:
					return productPrice [AllTipsID3]+ " 元";
		
				case 4:
					return productPrice [AllTipsID4]+ " 元";
				}
			}
			return String.Empty;
		}

		public static string GetADSPrice(){
			if (!initFinish == false) {
				return productPrice [ADID]+ " 元";
			} else {
				return String.Empty;
			}
		}
		public static string GetOtherPrice(){
			if (!initFinish == false) {
				return productPrice [OtherTips]+ " 元";
			} else {
				return String.Empty;
			}
		}
		public static string GetCoinsPrice(){
			if (!initFinish == false) {
				return productPrice [Golds]+ " 元";
			} else {
				return String.Empty;
			}
		}
		public static string GetSkipPrice(){
			if (!initFinish == false) {
				return productPrice [Skip]+ " 元";
			} else {
				return String.Empty;
			}
		}
		public static void BuyAD(){
			// Unlike the other Buy* methods, the spinner is shown before the initFinish check, so
			// it has to be hidden again on the early return.
			DoRotate.ShowRotate ();
			if (initFinish == false) {
				DoRotate.HideRotate ();
				return;
			}

			instance.InitPurchase (ADID);
		}

		public static void BuyOtherTips(){
			DoRotate.ShowRotate ();
			if (initFinish == false) {
				DoRotate.HideRotate ();
				return;
			}
			instance.InitPurchase (OtherTips);
		}
		/// <summary>
		/// Levels 1 to 6 map to the six tip products.
		/// </summary>
		public static void BuyLevelTips(int level){
			if (!initFinish == false) {
				DoRotate.ShowRotate ();

				switch (level) {
				case 1:
					instance.InitPurchase (AllTipsID1);
					break;
				case 2:
					instance.InitPurchase (AllTipsID2);
					break;
				case 3:
					instance.InitPurchase (AllTipsID3);
					break;
				case 4:
					instance.InitPurchase (AllTipsID4);
					break;
				case 5:
					instance.InitPurchase (AllTipsID5);
					break;
				case 6:
					instance.InitPurchase (AllTipsID6);
					break;
				}
			}
		}

		/// <summary>
		/// Only 2, 3 and 4 open a pay panel.
		/// </summary>
		public static void BuyLevels(int l){
			if (initFinish) {
				DoRotate.ShowRotate ();

				if (l== 2) {
					instance.InitPurchase (Level2ID);
				} else  if (l == 3) {
					instance.InitPurchase (Level3ID);
				} else  if (l == 4) {
					instance.InitPurchase (Level4ID);
				}
			}
		}

		public static void BuyAllTips(){
			if (!initFinish == false) {
				DoRotate.ShowRotate ();
				instance.InitPurchase (AllTipsInGame);
			} 
		}
		public static void BuyGolds(){
			if (!initFinish == false) {
				DoRotate.ShowRotate ();
				instance.InitPurchase (Golds);
			}
		}
		public static void BuySkip(){
			if (!initFinish == false) {
				DoRotate.ShowRotate ();
				instance.InitPurchase (Skip);
			}
			else
				skipDelegate =  null;
		}

		/// <summary>
		/// Writes 6 under "TipsG&lt;level&gt;" and appends that key to SaveBuy so RestoreProducts
		/// can rewrite it.
		/// </summary>
		public static void PurchaseTips(int level){
			DoRotate.HideRotate();
			PlayerPrefs.SetInt ("TipsG"+level, 6);
			SaveBuy.instance.Save ("TipsG"+level);
		}

		/// <summary>
		/// Grants tips 1 to 6 one by one and then sets the "AllTipsGet" key. Each key is appended
		/// to SaveBuy.
		/// </summary>
		public static void PurchaseAllTips(){
			DoRotate.HideRotate();
			for (int i = 1; i <= 6; i++) {
				PlayerPrefs.SetInt ("TipsG"+i, 6);
				SaveBuy.instance.Save ("TipsG"+i);
			}
			PlayerPrefs.SetInt ("AllTipsGet", 6);
			SaveBuy.instance.Save ("AllTipsGet");
		}

		public static void PurchaseAD(){
			DoRotate.HideRotate();
			PlayerPrefs.SetInt ("ADS", 6);
			SaveBuy.instance.Save ("ADS");
		}

		/// <summary>
		/// Adds 20 to the stored count, so 5 becomes 25. The count is not appended to SaveBuy.
		/// </summary>
		public static void PurchaseGold(){
			DoRotate.HideRotate();
			PlayerPrefs.SetInt ("Counts", PlayerPrefs.GetInt ("Counts") + 20);
		}

		/// <summary>
		/// Writes 6 under "LevelOpen&lt;level&gt;". It is not appended to SaveBuy and does not hide
		/// the spinner itself; ProcessPurchase does that.
		/// </summary>
		public static void PurchaseLevel(int level){
			PlayerPrefs.SetInt ("LevelOpen" + level, 6);
		}

		/// <summary>
		/// Writes 6 under every key SaveBuy has recorded. Repeated names just write the same key
		/// again.
		/// </summary>
		public static void RestoreProducts(){
			foreach (var item in SaveBuy.instance.GetBuys ()) {
				PlayerPrefs.SetInt (item, 6);
			}
		}

		public static void GetOtherTips(){
			DoRotate.HideRotate();
			PlayerPrefs.SetInt ("OtherTips", 6);
			SaveBuy.instance.Save ("OtherTips");
		}

		/// <summary>
		/// Counts the skip in PlayerPrefs, then runs the pending callback at most once.
		/// </summary>
		public static void SkipPuzzle(){
			PlayerPrefs.SetInt ("SkipPuzzleKey",PlayerPrefs.GetInt("SkipPuzzleKey")+1);
			if (skipDelegate != null) {
				skipDelegate ();
				skipDelegate = null;
			}
		}
		#region SystemF
		/// <summary>
		/// Parents the pay panel prefab under "/Canvas/Panel" when it exists, otherwise under
		/// UIManager's totalPanel. The panel receives the product id to pay for.
		/// </summary>
		public void InitPurchase(string productID)
		{
			GameObject panel = GameObject.Find ("/Canvas/Panel");
			if (panel == null) panel = UIManager.instance.totalPanel.gameObject;
			GameObject go = GameObject.Instantiate (Resources.Load<GameObject> ("WX_ZFB_payPanel"), panel.transform, false);
			go.GetComponent<WX_ZFB_payPanel> ().SetpayItem (productID);
		}
		#endregion
	}

	/// <summary>
	/// Loads tip texts from StreamingAssets/Tips.xml into tipsAll, keyed by TipsInfo.total. tipsAll
	/// is empty until the coroutine finishes.
	/// </summary>
	public class ReadXml:MonoBehaviour{
		public static Dictionary<string,string> tipsAll;//key=gameID+page+language value = text
		void Start(){
			tipsAll = new Dictionary<string, string> ();

			StartRead ();
		}

		private void StartRead(){
			StartCoroutine (OpenXML ());
		}

		/// <summary>
		/// Loading goes through WWW so the file can also be read where StreamingAssets is not a
		/// plain file path. The parse runs only after the download yields.
		/// </summary>
		private IEnumerator OpenXML(){
			string path = Application.streamingAssetsPath + "/Tips.xml";
			// 創建XML解析器
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			document.XmlResolver = null;
			WWW www = new WWW (path);
			yield return www;
			Debug.Log (www.text);

			//讀取 xml 檔
			document.LoadXml (www.text);

			System.Xml.XmlNodeList rows = null;

			// 選擇 某個表單檔案
			foreach (System.Xml.XmlNode xe in document.LastChild.ChildNodes) {
				// Picks the child of the document's last node whose first attribute is "Sheet1";
				// if several match, the last one is used. Its first child's children are the rows.
				if (xe.Attributes.Count > 0 && xe.Attributes [0].Value == "Sheet1") {
					rows = xe.FirstChild.ChildNodes;
				}
			}

			if (rows != null) {
				foreach (System.Xml.XmlNode node in rows) {
					// Rows need at least four cells: language, game id, page and text.
					if (node.ChildNodes.Count < 4)
						continue;
					
					// Cell 1 is the game id, cell 2 the page and cell 0 the language. Cells "中国",
					// "3", "2" give the key "32中国".
					TipsInfo info = new TipsInfo (node.ChildNodes [1].InnerText, node.ChildNodes [2].InnerText, node.ChildNodes [0].InnerText);
					// If a key repeats, the first row's text is kept.
					if (tipsAll.ContainsKey (info.total))
						continue;
					tipsAll.Add (info.total, node.ChildNodes [3].InnerText);
				}
			}
			Debug.Log (tipsAll.Count);
		}

		/// <summary>
		/// Adds nodes depth first, each node before its descendants.
		/// </summary>
		private void GetAllNodes(System.Xml.XmlNodeList xmlNodes, List<System.Xml.XmlNode> nodes) 
		{       //传递一个容器进行遍历    
			foreach (System.Xml.XmlNode n in xmlNodes) {
				nodes.Add(n);      //把遍历的子节点 保存到 这个容器里  （注意这个容器是递归遍历中传递的 nodes）
				if (n.HasChildNodes) {          //判断是否有子节点
					GetAllNodes(n.ChildNodes, nodes); //继续递归子节点 重复上诉步骤    
				}
			}
		}
	}

	/// <summary>
	/// Builds the lookup key used for tipsAll.
	/// </summary>
	public class TipsInfo{
		public string gameID;
		public string page;
		public string language;

		public TipsInfo(string gameID,string page,string language){
			this.gameID = gameID;
			this.page = page;
			this.language = language;
		}

		/// <summary>
		/// Maps the system language to the labels used in the sheet's language column: Chinese
		/// variants to "中国", Japanese to "日本", anything else to "美国".
		/// </summary>
		public TipsInfo(int gameID,int page,SystemLanguage language){
			this.gameID = gameID.ToString ();
			this.page = page.ToString ();
				if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional) {
					this.language = "中国";
				} else if (language == SystemLanguage.Japanese) {
					this.language = "日本";
				} else {
					this.language = "美国";
				}
		}

		/// <summary>
		/// 返回 ID  page  區域
		/// </summary>
		/// <value>The total.</value>
		public string total{
			// Plain concatenation with no separator, matching how OpenXML builds the keys.
			get{ 
				return gameID + page + language;
			}
		}
	}
}
