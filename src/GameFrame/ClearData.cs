/*
 * Drives a confirm-to-clear dialog: Start fills its texts in the current language and wires the
 * buttons. No and close only destroy the dialog; yes wipes saved progress while keeping purchases,
 * then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameFrame
{
    public class ClearData : MonoBehaviour
    {
        public Text clearText;
        public Text yes;
        public Text no;
        public Button yesB;
        public Button noB;
        public Button close;

        private void Start()
        {
            clearText.text = Language.ClearDate();
            yes.text = Language.Yes();
            no.text = Language.No();
            noB.onClick.AddListener(delegate
            {
                Destroy(gameObject);
            });
            yesB.onClick.AddListener(delegate
            {
                Clear();
            });
            close.onClick.AddListener(delegate
            {
                Destroy(gameObject);
            });
        }

        private void Clear()
        {
            // Wipes every saved key but the record of purchases, which is written back.
            string buys = PlayerPrefs.GetString("SaveBuy");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("SaveBuy", buys);
            Steps.ClearSteps();
            // Each name SaveBuy returns gets 6 again, the mark PuzzleSolve writes for shown
            // objects.
            foreach (var item in SaveBuy.instance.GetBuys())
            {
                PlayerPrefs.SetInt(item, 6);
            }
            Destroy(gameObject);
        }
    }
}
