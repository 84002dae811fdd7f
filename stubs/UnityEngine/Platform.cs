// Stand-ins for platform parts the scripts name: Unity IAP's types (billing is not rebuilt), the standard assets'
// Grayscale image effect (nothing is drawn: it is a component that is on or off), and the Android bridge.
using System;

namespace UnityEngine.Purchasing {
    public interface IStoreController { }
    public interface IExtensionProvider { }
}

namespace UnityEngine.Purchasing.Extension {
    /// <summary>Only named by a using in PurchaseManager.</summary>
    public interface IStore { }
}

namespace UnityStandardAssets.ImageEffects {
    public sealed class Grayscale : UnityEngine.Behaviour { }
}

namespace UnityEngine {
    /// <summary>Stands for the phone's activity (com.unity3d.player.UnityPlayer.currentActivity) with its WeChat and
    /// Alipay pay. No payment is ever made: it answers unpaid, sending the result back to the WX_ZFB_PayManager object
    /// as the phone does. Only a test's own call to SetPaid makes it answer paid.</summary>
    public class AndroidJavaObject {
        static bool paid;
        static bool wxOrder;

        public static void SetPaid(bool value) => paid = value;

        public void Call(string methodName, params object[] args) => Call<string>(methodName, args);
        public T Call<T>(string methodName, params object[] args) {
            switch (methodName) {
                case "getPayWeiXin": wxOrder = true; AnswerWX(); break;
                case "reqOrderQuery": if (wxOrder) AnswerWX(); break;
                case "Alipay":
                    if (paid) UnitySendMessage("PayResult_ZFB", (string)args[1]);
                    else UnitySendMessage("PayFail", "Alipay: not paid");
                    break;
            }
            return default;
        }

        static void AnswerWX() {
            if (paid) wxOrder = false;
            UnitySendMessage("PayResult_WX", paid ? "SUCCESS" : "NOTPAY");
        }
        static void UnitySendMessage(string method, string arg) => GameObject.Find("WX_ZFB_PayManager")?.SendMessage(method, arg);
    }

    public sealed class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject();
    }
}
