/*
 * Passes payments between Unity and the Android activity. BuyProduct stores the product ID and
 * calls the activity's WX or ZFB method through AndroidJavaObject. The public PayResult_WX,
 * PayResult_ZFB and PayFail methods receive outcomes and forward them with SendMessage. They reach
 * the callback object and method names that UsePayManager must set beforehand. One instance
 * survives scene loads, and each time the app regains focus it asks the activity to query the
 * order.
 */
using UnityEngine;

public class WX_ZFB_PayManager : MonoBehaviour
{
    static WX_ZFB_PayManager Instance;

    /// <summary>
    /// 回调所在的游戏对象
    /// </summary>
    GameObject CallBOBJ;

    /// <summary>
    /// 成功后回调的方法名称
    /// </summary>
    string CbSuccessMethod;
    /// <summary>
    /// 失败后回到方法
    /// </summary>
    string CbFailMethod;

    string payProductID = string.Empty;
    /// <summary>
    /// The first call creates a GameObject named WX_ZFB_PayManager; AddComponent runs Awake at
    /// once, which stores Instance and keeps the object across scene loads.
    /// </summary>
    public static WX_ZFB_PayManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "WX_ZFB_PayManager";
            Instance = obj.AddComponent<WX_ZFB_PayManager>();
        }
        return Instance;
    }
    public void UsePayManager(GameObject cbOBJ, string successMethod, string FailMethod)
    {
        CallBOBJ = cbOBJ;
        CbSuccessMethod = successMethod;
        CbFailMethod = FailMethod;

    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// type must be exactly "WX" or "ZFB"; any other value stores productID but starts no payment.
    /// </summary>
    public void BuyProduct(string type, string productID, float price, string boby = "")
    {
        payProductID = productID;
        if (type == "WX")
        {
            _PayWX(productID, price);
        }
        else if (type == "ZFB")
        {
            _PayZFB(productID, price, boby);
        }
    }
    /// <summary>
    /// 商品ID组装为商品的描述
    /// </summary>
    /// <param name="productID"></param>
    string GetProductBoby(string productID)
    {
        switch (productID)
        {
            case "XX":
                return "超级大礼包";
            default:
                return productID;
        }
    }

    /// <summary>
    /// 支付失败的时候调用这个，会传递失败的信息，进行支付失败的传递
    /// </summary>
    /// <param name="info"></param>
    public void PayFail(string info)
    {
        // Does nothing until UsePayManager has set a callback object; otherwise CbFailMethod on
        // that object receives the message.
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbFailMethod, info);
        }
    }



    void _PayWX(string productID, float price)
    {
        //1 将productID 转换为商品的描述

        //获取Android端的微信支付的方法
        string productBody = GetProductBoby(productID);              //商品的描述信息
        // Sent to the activity as text multiplied by 100, so a price of 6 becomes "600".
        float amount = price * 100;                                     //商品的价值

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("getPayWeiXin", productBody, amount + "");
    }


    /// <summary>
    /// 扫码完成的回调，返回的是什么
    /// </summary>
    /// <param name="info"></param>
    public void PayResult_WX(string info)
    {
        // Only the exact strings SUCCESS, NOTPAY and PAYERROR are handled, and any other value
        // produces no callback; success reports the product ID stored by the last BuyProduct.
        if (info == "SUCCESS")
        {
            print(payProductID + "  购买成功！");

            if (CallBOBJ != null)
            {
                CallBOBJ.SendMessage(CbSuccessMethod, payProductID);
            }
        }
        else if (info == "NOTPAY")
        {
            PayFail("支付被取消");
        }
        else if (info == "PAYERROR")
        {
            PayFail("支付失败");
        }


    }


    /// <summary>
    /// 支付宝支付，productID 产品ID productBoby 产品描述  price 产品价格
    /// </summary>
    /// <param name="productID"></param>
    /// <param name="productBoby"></param>
    /// <param name="price"></param>
    void _PayZFB(string productID, float price, string productBoby)
    {
        // An empty body falls back to the product ID, and the ZFB path sends the price as given,
        // without the WX path's multiplication by 100.
        if (productBoby == string.Empty)
        {
            productBoby = productID;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Alipay", productBoby, productID, price + "");
    }

    /// <summary>
    /// 支付结果回调
    /// </summary>
    /// <param name="info"></param>
    public void PayResult_ZFB(string info)
    {
        // Every ZFB result, whatever it says, goes to the success method, and the receiver gets
        // the raw info string.
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbSuccessMethod, info);
        }
    }




    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 游戏重新加载的时候，加载游戏的时候，会执行这个方法，在这个方法里面进行调用方法，在支付的时候调用
    /// </summary>
    /// <param name="hasFocus"></param>
    private void OnApplicationFocus(bool hasFocus)
    {
        // Runs on every focus gain, not only after a payment, and calls the activity's
        // reqOrderQuery with no arguments.
        if (hasFocus)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            //创静态类
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            //调用类中的方法 Call+方法的返回值类型
            jo.Call("reqOrderQuery");
        }
    }

    /// <summary>
    /// 通过这个类来进行log工具输出
    /// </summary>
    /// <param name="log"></param>
    public void printLog(string log)
    {
        print(log);
    }


}
