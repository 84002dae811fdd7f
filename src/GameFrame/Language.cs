/*
 * Returns the game's UI strings in the device's system language, one method per phrase. Each
 * method walks an if/else chain that compares the shared field sl with SystemLanguage values and
 * returns a literal. The first matching branch wins, and any language without a branch gets the
 * English text in the final else. sl is captured from Application.systemLanguage when the class is
 * first used. Six methods reassign it before testing, which also changes what every other method
 * sees afterwards. The languages covered vary by method, from only Simplified and generic Chinese
 * up to Chinese, German, Korean, French, Japanese and Russian.
 */
using UnityEngine;
namespace GameFrame
{
    public class Language
    {
		/// <summary>
		/// Every method reads this field, and the static initializer sets it from
		/// Application.systemLanguage. Because it is public and static, assigning it anywhere
		/// changes the language of every later call, including the six methods below that refresh
		/// it. For example, setting it to SystemLanguage.Japanese makes Yes() return the Japanese
		/// string even on an English device.
		/// </summary>
		public static SystemLanguage sl=Application.systemLanguage;
        /// <summary>
        /// The three Chinese values share one string and Japanese has its own. Any other language,
        /// for example Korean or German, returns "Our New Games".
        /// </summary>
        public static string NewGameShow()
        {
            
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseTraditional)
                return "新游戏推荐";
            else if (sl == SystemLanguage.Japanese)
                return "新しいゲームの推薦";
            else
                return "Our New Games";

        }
        /// <summary>
        /// Uses the same three-way split as NewGameShow: the Chinese variants together, then
        /// Japanese, then English for everything else.
        /// </summary>
        public static string DownLoadText()//下载游戏
        {
           
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseTraditional)
                return "马上下载";
            else if (sl == SystemLanguage.Japanese)
                return "ダウンロード";
            else
                return "Download";
        }
        /// <summary>
        /// The Chinese variants share one string and Japanese has its own. All other languages get
        /// the English line.
        /// </summary>
        public static string FreeToSeeNext()
        {
         
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseTraditional)
                return "免费查看下一页提示";
            else if (sl == SystemLanguage.Japanese)
                return "次のページを無料で確認してください";
            else
                return "Get the next tips for free";
        }
        /// <summary>
        /// Handles the Chinese variants and Japanese, with English for the rest, so a French device
        /// gets "Yes".
        /// </summary>
        public static string Yes()
        {
           
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseTraditional)
                return "好的";
            else if (sl == SystemLanguage.Japanese)
                return "いい";
            else
                return "Yes";
        }
        /// <summary>
        /// Follows the same pattern as Yes(), so a prompt built from both stays in one language as
        /// long as sl does not change between the two calls.
        /// </summary>
        public static string No()
        {
     
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseTraditional)
                return "不";
            else if (sl == SystemLanguage.Japanese)
                return "いいえ";
            else
                return "No";
        }
        /// <summary>
        /// Covers more languages than the methods above. Simplified and generic Chinese share the
        /// first branch, Traditional Chinese has separate characters, and German, Korean, French,
        /// Japanese and Russian each have a line before the English fallback.
        /// </summary>
        public static string LevelTips()
        {
            
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese)
                return "购买当前关卡的所有提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "購買當前關卡的所有提示";
            else if (sl == SystemLanguage.German)
                return "All aktuelle Stand des Kauftipps";
            else if (sl == SystemLanguage.Korean)
                return "구매 팁의 모든 현재 수준";
            else if (sl == SystemLanguage.French)
                return "Tout le niveau actuel des conseils d'achat";
            else if (sl == SystemLanguage.Japanese)
                return "購入のヒントのすべての現在のレベル";
            else if (sl == SystemLanguage.Russian)
                return "Текущий уровень советы покупки";
            else
                return "Buy all tips in this level";
        }
        /// <summary>
        /// Simplified and generic Chinese are tested in separate branches but return the same text,
        /// so merging them would not change any result. Traditional Chinese, German, Korean,
        /// French, Japanese and Russian follow, else English.
        /// </summary>
        public static string GetReStoreText()
        {
    
            if (sl == SystemLanguage.ChineseSimplified)
                return "恢复购买";
            else if (sl == SystemLanguage.Chinese)
                return "恢复购买";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "恢復購買";
            else if (sl == SystemLanguage.German)
                return "wiederherstellen";
            else if (sl == SystemLanguage.Korean)
                return "복원";
            else if (sl == SystemLanguage.French)
                return "restaurer";
            else if (sl == SystemLanguage.Japanese)
                return "後で復元";
            else if (sl == SystemLanguage.Russian)
                return "ребай";
            else
                return "Restore Purchase";
        }
        /// <summary>
        /// Covers the Chinese variants, German, Korean, French and Japanese. Russian has no branch
        /// here, so a Russian device gets the English "View Raiders".
        /// </summary>
        public static string WatchTipsWithCoins()
        {
            
            if (sl == SystemLanguage.ChineseSimplified)
                return "查看提示";
            else if (sl == SystemLanguage.Chinese)
                return "查看提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "查看攻略";
            else if (sl == SystemLanguage.German)
                return "Raiders anzeigen";
            else if (sl == SystemLanguage.Korean)
                return "해적보기";
            else if (sl == SystemLanguage.French)
                return "Voir Raiders";
            else if (sl == SystemLanguage.Japanese)
                return "レイダースを見る";
            else
                return "View Raiders";
        }
        /// <summary>
        /// Covers all eight checked languages, Russian included; anything else returns "Buy".
        /// </summary>
        public static string GetPurchaseText()
        {
        
            if (sl == SystemLanguage.ChineseSimplified)
                return "购买";
            else if (sl == SystemLanguage.Chinese)
                return "购买";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "購買";
            else if (sl == SystemLanguage.German)
                return "Kauf";
            else if (sl == SystemLanguage.Korean)
                return "구매";
            else if (sl == SystemLanguage.French)
                return "achat";
            else if (sl == SystemLanguage.Japanese)
                return "購入";
            else if (sl == SystemLanguage.Russian)
                return "купить";
            else
                return "Buy";
        }
        /// <summary>
        /// All three Chinese branches return the same string. German, Korean, French, Japanese and
        /// Russian each differ, and the fallback is "View".
        /// </summary>
        public static string GetCheckText()
        {
          
            if (sl == SystemLanguage.ChineseSimplified)
                return "查看";
            else if (sl == SystemLanguage.Chinese)
                return "查看";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "查看";
            else if (sl == SystemLanguage.German)
                return "Ansicht";
            else if (sl == SystemLanguage.Korean)
                return "전망";
            else if (sl == SystemLanguage.French)
                return "vue";
            else if (sl == SystemLanguage.Japanese)
                return "ビュー";
            else if (sl == SystemLanguage.Russian)
                return "вид";
            else
                return "View";
        }
        /// <summary>
        /// Simplified and generic Chinese share a branch and Traditional Chinese has its own,
        /// followed by German, Korean, French and Japanese. There is no Russian branch, so Russian
        /// falls to English.
        /// </summary>
        public static string AllMainTips()
        {
        
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese)
                return "所有主线攻略";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "所有主線攻略";
            else if (sl == SystemLanguage.German)
                return "Alle Hauptlinie Raiders";
            else if (sl == SystemLanguage.Korean)
                return "모든 메인 라인 해적";
            else if (sl == SystemLanguage.French)
                return "Tous les raiders de la ligne principale";
            else if (sl == SystemLanguage.Japanese)
                return "すべてのメインラインレイダース";
            else
                return "All the main line Raiders";
        }

        /// <summary>
        /// Covers the same language set as AllMainTips, but here the Traditional Chinese branch
        /// returns the same characters as the Simplified one.
        /// </summary>
        public static string AllTips()
        {

            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.Chinese)
                return "所有攻略";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "所有攻略";
            else if (sl == SystemLanguage.German)
                return "Alle Räuber";
            else if (sl == SystemLanguage.Korean)
                return "모든 해적";
            else if (sl == SystemLanguage.French)
                return "Tous les Raiders";
            else if (sl == SystemLanguage.Japanese)
                return "すべてのレイダース";
            else
                return "All Raiders";
        }

        /// <summary>
        /// Simplified and generic Chinese return the same text, while Traditional Chinese uses a
        /// longer phrase. There is no Russian branch, so Russian gets English.
        /// </summary>
        public static string NowTips()
        {
        
            if (sl == SystemLanguage.ChineseSimplified)
                return "当前提示";
            else if (sl == SystemLanguage.Chinese)
                return "当前提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "當前場景提示";
            else if (sl == SystemLanguage.German)
                return "Die aktuelle Szene-Tipps";
            else if (sl == SystemLanguage.Korean)
                return "현재 장면 팁";
            else if (sl == SystemLanguage.French)
                return "Les Conseils de la scène en cours";
            else if (sl == SystemLanguage.Japanese)
                return "現在のシーンのヒント";
            else
                return "Tips of the current scene";
        }
        /// <summary>
        /// Includes a Russian branch placed before the Japanese one. Since sl holds a single enum
        /// value, the order of these equality tests does not affect the result.
        /// </summary>
        public static string OtherTips()
        {
            
            if (sl == SystemLanguage.ChineseSimplified)
                return "支线提示";
            else if (sl == SystemLanguage.Chinese)
                return "支线提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "支線提示";
            else if (sl == SystemLanguage.German)
                return "Zweigspitzen";
            else if (sl == SystemLanguage.Korean)
                return "지점 팁";
            else if (sl == SystemLanguage.French)
                return "Conseils de la branche";
            else if (sl == SystemLanguage.Russian)
                return "Советы отделения";
            else if (sl == SystemLanguage.Japanese)
                return "支店のヒント";
            else
                return "Extension Tips";
        }
        /// <summary>
        /// Covers all eight checked languages including Russian; other languages get "Free Tips".
        /// </summary>
        public static string GetFreeTipsText()
        {
          
            if (sl == SystemLanguage.ChineseSimplified)
                return "免费提示";
            else if (sl == SystemLanguage.Chinese)
                return "免费提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "免費提示";
            else if (sl == SystemLanguage.German)
                return "Kostenlose Tipps";
            else if (sl == SystemLanguage.Korean)
                return "무료 팁";
            else if (sl == SystemLanguage.French)
                return "Conseils gratuits";
            else if (sl == SystemLanguage.Japanese)
                return "無料のヒント";
            else if (sl == SystemLanguage.Russian)
                return "Бесплатные советы";
            else
                return "Free Tips";
        }
        /// <summary>
        /// Unlike most methods here this is an instance method, so callers need a Language object,
        /// though it still reads the static sl. Covers all eight languages, Russian included.
        /// </summary>
        public string GetPJT()//评价
        {

            if (sl == SystemLanguage.ChineseSimplified)
                return "给五星好评看免费提示";
            else if (sl == SystemLanguage.Chinese)
                return "给五星好评看免费提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "給五星好評看免費提示";
            else if (sl == SystemLanguage.German)
                return "Fünf-Sterne-Lob ,Siehe kostenlose Tipps";
            else if (sl == SystemLanguage.Korean)
                return "다섯 성급 칭찬 , 무료 도움말을 참조";
            else if (sl == SystemLanguage.French)
                return "éloges Cinq étoiles , Voir conseils gratuits";
            else if (sl == SystemLanguage.Japanese)
                return "五つ星の賞賛,無料のヒントを参照してください。";
            else if (sl == SystemLanguage.Russian)
                return "Пятизвездочный похвалы，Смотрите бесплатные советы";
            else
                return "Please give us a five-star rating to get the free tips";
        }
        /// <summary>
        /// Instance method. The German branch and the English fallback both return "Gold", so
        /// German devices see the same word as English ones.
        /// </summary>
        public string GetGoldText()
        {
           
            if (sl == SystemLanguage.ChineseSimplified)
                return "金币";
            else if (sl == SystemLanguage.Chinese)
                return "金币";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "金幣";
            else if (sl == SystemLanguage.German)
                return "Gold";
            else if (sl == SystemLanguage.Korean)
                return "금";
            else if (sl == SystemLanguage.French)
                return "or";
            else if (sl == SystemLanguage.Japanese)
                return "貨幣";
            else if (sl == SystemLanguage.Russian)
                return "богатство";
            else
                return "Gold";
        }
        /// <summary>
        /// Static method that refreshes sl before testing. There is no Russian branch, so Russian
        /// devices get the English sentence.
        /// </summary>
        public static string PJToGetCoins()//评价得金币
        {
            // Re-reads the system language so that a change since the class was first used is
            // picked up. Because sl is shared, every later call to the other methods also uses
            // this new value.
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "给五星好评送5金币";
            else if (sl == SystemLanguage.Chinese)
                return "给五星好评送5金币";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "給五星好評送5金幣";
            else if (sl == SystemLanguage.German)
                return "Um das Fünf-Sterne-Lob zu senden 5 Goldmünzen";
            else if (sl == SystemLanguage.Korean)
                return "5 금화를 보내 5 성급 칭찬에";
            else if (sl == SystemLanguage.French)
                return "À la louange cinq étoiles pour envoyer 5 pièces d'or";
            else if (sl == SystemLanguage.Japanese)
                return "5つの金のコインを送るために5つ星の賞賛に";
            else
                return "To the five-star praise you will get 5 gold coins";
        }
        /// <summary>
        /// Also covers Russian. The coin count 5 is written into each literal, so changing it means
        /// editing every branch.
        /// </summary>
        public static string GetEachTipsText()//每个提示需要多少金币
        {
            // Performs the same refresh as PJToGetCoins, keeping sl current for this call and the
            // ones after it.
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "五个金币可以解锁一页提示";
            else if (sl == SystemLanguage.Chinese)
                return "五个金币可以解锁一页提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "五個金幣可以解鎖一頁提示";
            else if (sl == SystemLanguage.German)
                return "Die Freischaltung jeder Seite erfordert 5 Goldmünzen";
            else if (sl == SystemLanguage.Korean)
                return "각 페이지의 잠금을 해제하려면 5 개의 금화가 필요합니다.";
            else if (sl == SystemLanguage.French)
                return "Débloquer chaque page nécessite 5 pièces d'or";
            else if (sl == SystemLanguage.Japanese)
                return "各ページのロックを解除するには5個の金貨が必要です";
            else if (sl == SystemLanguage.Russian)
                return "5 золото отпереть один подсказка";
            else
                return "Each tips can be unlocked with 5 gold coins";
        }
        /// <summary>
        /// Refreshes sl, then only the Chinese variants and Japanese have text. Everything else,
        /// including German and Korean, gets the English prompt.
        /// </summary>
        public static string PJToIfYouLike()//感觉此文显示
        {
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "点此评价游戏";
            else if (sl == SystemLanguage.Chinese)
                return "点此评价游戏";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "點擊此處評價遊戲";
            else if (sl == SystemLanguage.Japanese)
                return "ここをクリック";
            else
                return "Click to give a rating";
        }
        /// <summary>
        /// Refreshes sl before the checks and includes a Russian branch.
        /// </summary>
        public static string GetVedioRewardText()//获得视频奖励显示
        {
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "看视频可获得奖励";
            else if (sl == SystemLanguage.Chinese)
                return "看视频可获得奖励";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "看視頻可獲得獎勵";
            else if (sl == SystemLanguage.German)
                return "Sehen Sie sich das Video Anreize";
            else if (sl == SystemLanguage.Korean)
                return "비디오 가능한 인센티브를보기";
            else if (sl == SystemLanguage.French)
                return "Regardez les incitations disponibles vidéo";
            else if (sl == SystemLanguage.Japanese)
                return "ビデオ可能なインセンティブを見ます";
            else if (sl == SystemLanguage.Russian)
                return "Смотрите видео доступные стимулы";
            else
                return "Watch the video to get rewards";
        }
        /// <summary>
        /// Also refreshes sl. Covers Chinese, German, Korean, French and Japanese, so Russian falls
        /// to English.
        /// </summary>
        public static string GetVedioRewardText3()//2倍奖励显示
        {
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "看视频并下载游戏获得双倍奖励";
            else if (sl == SystemLanguage.Chinese)
                return "看视频并下载游戏获得双倍奖励";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "看視頻並下載遊戲獲得雙倍獎勵";
            else if (sl == SystemLanguage.German)
                return "Sehen Sie das Video und laden Sie das Spiel eine doppelte Belohnung zu erhalten";
            else if (sl == SystemLanguage.Korean)
                return "동영상보기 및 이중 보상을 얻을 수있는 게임을 다운로드";
            else if (sl == SystemLanguage.French)
                return "Regardez la vidéo et télécharger le jeu pour obtenir une double récompense";
            else if (sl == SystemLanguage.Japanese)
                return "ビデオを見ると二重の報酬を得るためにゲームをダウンロード";
            else
                return "Watch the video and download the game to get double reward";
        }
        /// <summary>
        /// The last of the six methods that refresh sl before their checks. There is no Russian
        /// branch.
        /// </summary>
        public static string ADNotReady()
        {
           
            sl = Application.systemLanguage;
            if (sl == SystemLanguage.ChineseSimplified)
                return "广告尚未准备好，请稍等片刻";
            else if (sl == SystemLanguage.Chinese)
                return "广告尚未准备好，请稍等片刻";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "廣告尚未準備好，請稍等片刻";
            else if (sl == SystemLanguage.German)
                return "Werbung ist noch nicht bereit, bitte warten";
            else if (sl == SystemLanguage.Korean)
                return "광고는 아직 준비가되지 않았 기다려주십시오";
            else if (sl == SystemLanguage.French)
                return "La publicité est pas encore prêt, s'il vous plaît attendre";
            else if (sl == SystemLanguage.Japanese)
                return "広告はまだ準備ができていない、しばらくお待ちください";
            else
                return "Advertisement is not ready,please wait for a while";
        }

        /// <summary>
        /// Instance method that does not refresh sl, so it returns text for whatever language was
        /// last stored there. There is no Russian branch.
        /// </summary>
        public string TimesOut()
        {
           
            if (sl == SystemLanguage.ChineseSimplified)
                return "观看视频广告的次数已经用完了。";
            else if (sl == SystemLanguage.Chinese)
                return "观看视频广告的次数已经用完了。";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "觀看視頻廣告的次數已經用完了。";
            else if (sl == SystemLanguage.German)
                return "Die Anzahl der Beobachtungsvideos AD wurde ausgelaufen.";
            else if (sl == SystemLanguage.Korean)
                return "동영상 시청 횟수가 다되었습니다.";
            else if (sl == SystemLanguage.French)
                return "Le nombre de fois de regarder la vidéo AD a été épuisé.";
            else if (sl == SystemLanguage.Japanese)
                return "ビデオADの視聴回数がなくなった。";
            else
                return "The number of times of watching video AD has been run out.";
        }
        /// <summary>
        /// Instance method in which only Chinese, German and Japanese have text, so Korean, French
        /// and Russian get "Unlock".
        /// </summary>
        public string UnlockLevelText()//解锁关卡
        {

            if (sl == SystemLanguage.ChineseSimplified)
                return "提前解锁";
            else if (sl == SystemLanguage.Chinese)
                return "提前解锁";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "提前解鎖";
            else if (sl == SystemLanguage.German)
                return "Schalte Voraus";
            else if (sl == SystemLanguage.Japanese)
                return "アンロック";
            else
                return "Unlock";
        }
        /// <summary>
        /// Instance method with only Chinese and Japanese branches before the English fallback.
        /// </summary>
        public string UnlockBeforeText()//先解锁上一关
        {
           
            if (sl == SystemLanguage.ChineseSimplified)
                return "请先完成上一关内容";
            else if (sl == SystemLanguage.Chinese)
                return "请先完成上一关内容";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "請先完成上一關內容";
            else if (sl == SystemLanguage.Japanese)
                return "先の完成で関内容";
            else
                return "Please finish the previous level";
        }
        /// <summary>
        /// Instance method covering the Chinese variants and Japanese, with English for all else.
        /// </summary>
        public string EscapePJT()//不解锁直接回主页
        {
            
            if (sl == SystemLanguage.ChineseSimplified)
                return "感谢您下载我的游戏，您可以点击下方的按钮进行评价";
            else if (sl == SystemLanguage.Chinese)
                return "感谢您下载我的游戏，您可以点击下方的按钮进行评价";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "感謝您下載我的遊戲，您可以點擊下方的按鈕進行評價";
            else if (sl == SystemLanguage.Japanese)
                return "私のゲームをダウンロードいただきありがとうございます、あなたは評価するために、下のボタンをクリックすることができます";
            else
                return "Thank you for downloading my game, you can click on the button below to evaluate";
        }
        /// <summary>
        /// Instance method with Chinese and Japanese branches; other languages get "You will get:".
        /// </summary>
        public string YouWillGet()//您将获得
        {
            
            if (sl == SystemLanguage.ChineseSimplified)
                return "您将获得：";
            else if (sl == SystemLanguage.Chinese)
                return "您将获得：";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "您將獲得";
            else if (sl == SystemLanguage.Japanese)
                return "報酬：";
            else
                return "You will get:";
        }

        /// <summary>
        /// Has only Chinese and Japanese branches; other languages return "Get coins".
        /// </summary>
        public static string GetCoins()//"获取金币"
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "获取金币";
            else if (sl == SystemLanguage.Chinese)
                return "获取金币";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "獲取金幣";
            else if (sl == SystemLanguage.Japanese)
                return "金を得る";
            else
                return "Get coins";
        }

        /// <summary>
        /// The Japanese branch returns the same "Skip" as the fallback, so only the Chinese
        /// branches change the output.
        /// </summary>
        public static string GetSkip()//"跳过"
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "跳过";
            else if (sl == SystemLanguage.Chinese)
                return "跳过";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "跳過";
            else if (sl == SystemLanguage.Japanese)
                return "Skip";
            else
                return "Skip";
        }

        /// <summary>
        /// Tips1, Tips2 and Tips3 share one structure: the Chinese variants, then Japanese, then
        /// English.
        /// </summary>
        public static string Tips1()
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "第一部分提示";
            else if (sl == SystemLanguage.Chinese)
                return "第一部分提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "第壹部分提示";
            else if (sl == SystemLanguage.Japanese)
                return "最初の部分のヒント";
            else
                return "The first part tips";
        }
        /// <summary>
        /// Uses the same branches as Tips1 with the second-part wording.
        /// </summary>
        public static string Tips2()
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "第二部分提示";
            else if (sl == SystemLanguage.Chinese)
                return "第二部分提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "第贰部分提示";
            else if (sl == SystemLanguage.Japanese)
                return "第2部のヒント";
            else
                return "The second part tips";
        }
        /// <summary>
        /// Uses the same branches as Tips1 with the third-part wording.
        /// </summary>
        public static string Tips3()
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "第三部分提示";
            else if (sl == SystemLanguage.Chinese)
                return "第三部分提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "第叁部分提示";
            else if (sl == SystemLanguage.Japanese)
                return "第3部のヒント";
            else
                return "The third part tips";
        }

        /// <summary>
        /// Covers only the Chinese variants and Japanese; other languages get the English
        /// confirmation question.
        /// </summary>
        public static string ClearDate()//清除数据
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "是否清除游戏数据，不可恢复！";
            else if (sl == SystemLanguage.Chinese)
                return "是否清除游戏数据，不可恢复！";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "是否清除遊戲數據，不可恢復！";
            else if (sl == SystemLanguage.Japanese)
                return "ゲームデータをクリアするかどうか、復元することはできません！";
            else
                return "Are you sure you want to clear the data which is not restorable?";
        }
        /// <summary>
        /// Each branch builds a three-line message by joining literals with "\n", so the result
        /// contains two line breaks. The English fallback puts its second "\n" inside the last
        /// literal rather than between pieces, which still yields the same three lines.
        /// </summary>
        public static string ADMaiGuangGaoBa()//买广告吧
        {
         
            if (sl == SystemLanguage.ChineseSimplified)
                return "你好，本游戏为免费游戏，游戏中包含广告！\n"+"为了保证你拥有更好的游戏体验，你可以购买“移除广告”来关闭广告\n"+"感谢你的理解和支持！";
            else if (sl == SystemLanguage.Chinese)
                return "你好，本游戏为免费游戏，游戏中包含广告！\n" + "为了保证你拥有更好的游戏体验，你可以购买“移除广告”来关闭广告\n" + "感谢你的理解和支持！";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "你好，本遊戲為免費遊戲，遊戲中包含廣告！\n" + "為了保證你擁有更好的遊戲體驗，你可以購買“移除廣告”來關閉廣告\n" + "感謝你的理解和支持！";
            else if (sl == SystemLanguage.Japanese)
                return "こんにちは、このゲームは無料ゲームです、ゲームには広告が含まれています！ \n" + "あなたのゲーム体験をより確実にするために、広告を取り除くために「広告を削除する」を購入することができます。\n" + "ご理解とご支援をいただきありがとうございます！";
            else
                return "Hello, this game is a free game, the game contains ads! \n" + "To ensure you have a better gaming experience, you can buy ''Remove Ads'' to turn off ads \n Thanks for your understanding and support!";
        }

        /// <summary>
        /// All three Chinese branches return the same characters and Japanese has its own. Every
        /// other language gets "Friendly Reminder".
        /// </summary>
        public static string YouQingTiShi()
        {
           
            if (sl == SystemLanguage.ChineseSimplified)
                return "友情提示";
            else if (sl == SystemLanguage.Chinese)
                return "友情提示";
            else if (sl == SystemLanguage.ChineseTraditional)
                return "友情提示";
            else if (sl == SystemLanguage.Japanese)
                return "フレンドリーなヒント";
            else
                return "Friendly Reminder";
        }

        /// <summary>
        /// Only Simplified and generic Chinese are tested. Traditional Chinese and Japanese both
        /// fall through to "End...".
        /// </summary>
        public static string EndGame()//游戏结束
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "游戏结束...";
            else if (sl == SystemLanguage.Chinese)
                return "游戏结束...";
            else
                return "End...";
        }

        /// <summary>
        /// Uses the same two-branch pattern as EndGame, so Traditional Chinese devices get "Back To
        /// Menu".
        /// </summary>
        public static string BackToMenu()//返回主页
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "返回主页";
            else if (sl == SystemLanguage.Chinese)
                return "返回主页";
            else
                return "Back To Menu";
        }

        /// <summary>
        /// Matches BackToMenu: Simplified and generic Chinese share the text, and every other
        /// language returns "More Games".
        /// </summary>
        public static string MoreGame()//更多游戏
        {
            if (sl == SystemLanguage.ChineseSimplified)
                return "更多游戏";
            else if (sl == SystemLanguage.Chinese)
                return "更多游戏";
            else
                return "More Games";
        }
    }
}
