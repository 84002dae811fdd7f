/*
 * Shows a payment choice popup. Awake finds the children of root, tweens root to full scale and
 * routes clicks on the two pay buttons, the panel itself, bg and the close button to Click.
 * SetpayItem must run before a pay button is pressed, since both the label and BuyProduct look up
 * productID in PurchaseManager's body and price tables. Any click closes the panel, and isclose
 * then blocks further clicks while root shrinks and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameFrame;

public class WX_ZFB_payPanel : MonoBehaviour {
       Transform root;
    Transform WXBtn;
    Transform ZFBBtn;
    Transform bg;
    Transform closeBtn;

    string productID;
    bool isclose = false;

    Text productBoby;

    private void Awake()
    {
        root = transform.Find("root");
        productBoby = root.Find("tt").GetComponent<Text>();

        WXBtn = root.Find("WXBtn");
        ZFBBtn = root.Find("ZFBBtn");
        bg = root.Find("bg");
        closeBtn = root.Find("closeBtn");
        root.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.4f).SetEase(Ease.OutSine);
        NewEventInterface.AddOnEvent(WXBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(ZFBBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(transform, Click, "onClick");
        NewEventInterface.AddOnEvent(bg, Click, "onClick");
        NewEventInterface.AddOnEvent(closeBtn, Click, "onClick");
    }

    public void SetpayItem(string productID)
    {
        this.productID = productID;

        productBoby.text = "购买信息：" + PurchaseManager.productBoby[productID] + " " + 
              PurchaseManager.productPrice[productID] + " 元";
    }

    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="tr"></param>
    private void Click(Transform tr)
    {
        if (isclose)
        {
            return;
        }

        // A pay button first shows DoRotate's indicator, then starts the payment; the ZFB path
        // also passes the product body.
        if (tr == WXBtn)
        {
            DoRotate.ShowRotate();
            WX_ZFB_PayManager.GetInstance().BuyProduct("WX", productID, PurchaseManager.productPrice[productID], ""); 
        }
        else if (tr == ZFBBtn)
        {
            DoRotate.ShowRotate();
            WX_ZFB_PayManager.GetInstance().BuyProduct("ZFB", productID, PurchaseManager.productPrice[productID], PurchaseManager.productBoby[productID]);

        }
        Close();

    }

    /// <summary>
    /// 关闭支付窗
    /// </summary>
    private void Close()
    {
        isclose = true;
        // Destroy runs in OnKill, so the panel goes away whether the shrink completes or is
        // killed.
        root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InSine).OnKill(() => {
            Destroy(gameObject);
        });
    }
}
