/*
 * Connects the game to the Android host activity. Each outgoing call gets UnityPlayer's
 * currentActivity through JNI and calls a Java method by name. The public instance methods that
 * take a string receive callbacks from that activity and pass purchase and redeem results to the
 * shared world object at h.script._world. Both directions are matched only by method-name strings,
 * so renaming a method on either side breaks the link at runtime.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ZombieWifeExternal : MonoBehaviour
{

    [DllImport("__Internal")]
    private static extern void buyProduct(string arg);

    [DllImport("__Internal")]
    private static extern void getProducts();

    public void BuyProduct(string arg)
    {
        // Each call creates a new AndroidJavaClass and passes arg through unchanged. The Java
        // method name must match the activity's method exactly.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("BuyProduct", arg);
    }

    public void GetProducts() { }

    public void ShowRedeem()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowRedeem");
    }

    public void RedeemCodeCallback(string arg)
    {
        // The activity reports success as the string "0". Any other value, including null or
        // empty, shows system text 22.
        if (arg == "0")
        {
            Debug.Log("robin unity兑换码兑换成功");
            h.script._world.RedeemCodeCallBack();
        }
        else
        {
            h.script._world.effect_systemtext(22);
        }
    }

    /// <summary>
    /// Both overloads call the Java method showInterstialAd. This one passes an empty string as the
    /// ad id.
    /// </summary>
    public static void ShowInterstialAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("showInterstialAd", "");
    }

    public static void ShowIncentivizeAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("showIncentivizeAd");
    }

    public static void ShowInterstialAd(string Ad_id)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("showInterstialAd", Ad_id);
    }

    public static void QuitGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("QuitGame");
    }

    public void PurchaseComplete (string _args)
    {
        Debug.LogWarning(string.Format("=========== the args is {0} ========== ", _args));
        // Compares the product id from the purchase callback against five fixed ids. An unlisted
        // id does nothing beyond the warning log.
        if (_args == "monsterwife.gems100") {
            h.script._world.BuyDia200CallBack();
        }
        else if ( _args == "monsterwife.gems3000")
        {
            h.script._world.BuyDia3000CallBack();
        }
        else if( _args == "monsterwife.gift1" ) {
            h.script._world.GetOneDollarGiftCallBack();
            Debug.Log("java回调android");
        }
        else if( _args == "monsterwife.gift2" ) {
            h.script._world.GetSixDollarGiftCallBack();
            Debug.Log("java回调android");
        }
        else if( _args == "monsterwife.gift3" ) {
            h.script._world.GetSixtyDollarGiftCallBack();
            Debug.Log("java回调android");
        }
    }

    public void HidePurchaseLoading(string _args)
    {
        // Clears the world's isPurchasing flag before hiding the loading panel. The string
        // argument only fits the callback signature and is ignored.
        h.script._world.isPurchasing = false;
        h.script._world.HideLoadingPanel();
    }
}
