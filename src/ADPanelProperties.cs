/*
 * Fills a dialog's texts from Language and wires its two buttons: close only destroys the dialog,
 * while purchase calls PurchaseManager.BuyAD and then destroys it.
 */
using GameFrame;
using UnityEngine;
using UnityEngine.UI;

public class ADPanelProperties : MonoBehaviour
{
    [SerializeField]
    public Button closebtn;
    [SerializeField]
    public Button purchasebtn;
    [SerializeField]
    public Text text;
    [SerializeField]
    public Text head;
    [SerializeField]
    public Text noT;
    // Use this for initialization
    void Start()
    {
        text.text = Language.ADMaiGuangGaoBa();
        head.text = Language.YouQingTiShi();
        closebtn.onClick.AddListener(() => { Destroy(gameObject); });
        // The dialog is destroyed right after BuyAD is called, without waiting for any purchase
        // result.
        purchasebtn.onClick.AddListener(() => { PurchaseManager.BuyAD(); Destroy(gameObject); });
        noT.text = Language.No();

    }

}
