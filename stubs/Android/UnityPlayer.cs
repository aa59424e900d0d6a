// Stand-in for the Android (Java) side reached through AndroidJavaClass("com.unity3d.player.UnityPlayer"): the game's activity
// (billing that answers unpaid, a redeem dialog that refuses, ads, quit, share) and the package manager with a placeholder signing certificate.
using System.Text;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        // What the last ShareApp call would have shared: text, title, file.
        public static string[] LastShare;

        // Billing stand-in: never completes a purchase, only tells the game to hide its loading view.
        public void BuyProduct(string productId)
        {
            Debug.Log("[billing stand-in] " + productId + " not purchased");
            UnitySendMessage("PurchasedManager", "HidePurchaseLoading", productId);
        }

        // Redeem dialog stand-in: every code is refused.
        public void ShowRedeem()
        {
            Debug.Log("[redeem stand-in] code refused");
            UnitySendMessage("PurchasedManager", "RedeemCodeCallback", "1");
        }

        public void showInterstialAd(string adId)
        {
            AndroidSDK.Instance.ShowInterstitial();
        }

        public void showIncentivizeAd()
        {
            AndroidSDK.Instance.ShowRewardVideo();
        }

        public void QuitGame()
        {
            Application.Quit();
        }

        public void ShareApp(string text, string title, string file)
        {
            LastShare = new string[] { text, title, file };
            Debug.Log("[share stand-in] " + title + ": " + text + " (" + file + ")");
        }

        public PackageManager getPackageManager()
        {
            return new PackageManager();
        }

        public string getPackageName()
        {
            return "com.example.game";
        }

        static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(method, arg);
        }
    }

    public class PackageManager
    {
        public const int GET_SIGNATURES = 64;

        public PackageInfo getPackageInfo(string packageName, int flags)
        {
            return new PackageInfo();
        }
    }

    public class PackageInfo
    {
        public Signature[] signatures = { new Signature() };
    }

    // A blank placeholder certificate, not a real key.
    public class Signature
    {
        public byte[] toByteArray()
        {
            return Encoding.ASCII.GetBytes("placeholder");
        }
    }
}
