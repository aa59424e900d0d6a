/*
 * Asks a remote server on background threads whether sharing and code redemption are switched on,
 * and checks redeem codes. Each request stores its parsed answer in a static field, and a
 * coroutine on the main thread polls that field once a second and, once it is set, switches the
 * matching buttons or hint. Game objects are changed only by those coroutines. A redeem check
 * stores a result even when the request fails, so its waiting coroutine can finish.
 */
using HttpClient;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class share_control : MonoBehaviour
{
    /// <summary>
    /// Stays null unless an answer with resultCode 0 arrives, in which case ShareOnOff keeps
    /// polling for as long as the object lives.
    /// </summary>
    private static Dictionary<string, string> _result = null;
    private static Dictionary<string, string> _redeemOnOffResult = null;
    private static Dictionary<string, string> _redeemResult = null;
    /// <summary>
    /// Must be set through redeemCode before CheckRedeem, as the worker thread reads it when it
    /// runs.
    /// </summary>
    private static string _redeemCode = "";
    public static string TestServer = "http://203.0.113.10:8080/gamestudio/game/cross";
    public static string VerifyServer = "http://203.0.113.10:8080/gamestudio/game/verify";
    public GameObject _androidGameProgressButton;
    public GameObject _iosGameProgressButton;
    public GameObject redeemBtn;
    public Transform redeemHint;

    /// <summary>
    /// Write-only and backed by a static field, so the value is shared by every instance.
    /// </summary>
    public string redeemCode
    {
        set
        {
            _redeemCode = value;
        }
    }

    private void Start()
    {
        Thread th = new Thread(CheckShareOnOff);
        th.Start();
        StartCoroutine(ShareOnOff());
        Thread th2 = new Thread(CheckRedeemOnOff);
        th2.Start();
        StartCoroutine(RedeemOnOff());
    }

    private IEnumerator ShareOnOff()
    {
        while (_result == null)
        {
            yield return new WaitForSeconds(1);
        }
        // The Android button is on only when key1 is exactly ON, and the iOS button likewise
        // follows key2; both keys must be in the answer for the indexer to succeed.
        if ((_result["key1"] ?? "") == "ON")
        {
            _androidGameProgressButton.SetActive(true);
        }
        else
        {
            _androidGameProgressButton.SetActive(false);
        }
        if ((_result["key2"] ?? "") == "ON")
        {
            _iosGameProgressButton.SetActive(true);
        }
        else
        {
            _iosGameProgressButton.SetActive(false);
        }
    }

    private IEnumerator RedeemOnOff()
    {
        while (_redeemOnOffResult == null)
        {
            yield return new WaitForSeconds(1);
        }
        // The redeem button follows key2 of its own answer.
        if ((_redeemOnOffResult["key2"] ?? "") == "ON")
        {
            redeemBtn.SetActive(true);
        }
        else
        {
            redeemBtn.SetActive(false);
        }
    }

    private static void CheckShareOnOff()
    {
        HttpClients client = new HttpClients();
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Both on/off requests send the same four form values to the same address; only the field
        // that keeps the answer differs.
        form.Add("appName", "monsterwife_share");
        form.Add("platform", "android");
        form.Add("language", "chinese");
        form.Add("channel", "offical");
        try
        {
            byte[] buffer = client.OpenPostUrl(TestServer, null, form);
            string result = buffer.GetContent("utf-8");
            Dictionary<string, string> res = client.JsonToDict(result);
            // Only resultCode 0 is kept; anything else leaves the field null.
            if (int.Parse(res["resultCode"]) == 0)
            {
                _result = res;
            }
        }
        catch (System.Exception)
        {
            // A failed request or an unreadable answer leaves the buttons as they are, as a refusal does.
        }
    }

    private static void CheckRedeemOnOff()
    {
        HttpClients client = new HttpClients();
        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("appName", "monsterwife_share");
        form.Add("language", "chinese");
        form.Add("platform", "android");
        form.Add("channel", "offical");
        try
        {
            byte[] buffer = client.OpenPostUrl(TestServer, null, form);
            string result = buffer.GetContent("utf-8");
            Dictionary<string, string> res = client.JsonToDict(result);
            if (int.Parse(res["resultCode"]) == 0)
            {
                _redeemOnOffResult = res;
            }
        }
        catch (System.Exception)
        {
            // A failed request or an unreadable answer leaves the buttons as they are, as a refusal does.
        }
    }

    private static void CheckRedeemCode()
    {
        Debug.Log("dev:CheckRedeemCode");
        HttpClients client = new HttpClients();
        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("appName", "monsterwife");
        form.Add("redeemCode", _redeemCode);
        try
        {
            byte[] buffer = client.OpenPostUrl(VerifyServer, null, form);
            string result = buffer.GetContent("utf-8");
            // Any parsed answer is stored whatever its code; WaitForRedeemVerify decides success.
            _redeemResult = client.JsonToDict(result);
        }
        catch (System.Exception)
        {
            // A failed request or an unreadable answer is a refusal.
            _redeemResult = new Dictionary<string, string> { { "resultCode", "-1" } };
        }
        UnityEngine.Debug.Log("dev:CheckRedeemCode " + _redeemResult);
    }

    private IEnumerator WaitForRedeemVerify()
    {
        while (_redeemResult == null)
        {
            Debug.Log("dev:WaitForRedeemVerify");
            yield return new WaitForSeconds(1);
        }
        // Code 0 hides the first hint child, shows the second and forwards the code to the
        // PurchasedManager object through SendMessage; any other code shows the first child.
        // Clearing the result lets the next check wait for a fresh answer.
        if (int.Parse(_redeemResult["resultCode"]) == 0)
        {
            redeemHint.GetChild(0).gameObject.SetActive(false);
            redeemHint.GetChild(1).gameObject.SetActive(true);
            GameObject.Find("PurchasedManager").SendMessage("RedeemCodeCallback", _redeemResult["resultCode"]);
        }
        else
        {
            redeemHint.GetChild(0).gameObject.SetActive(true);
            redeemHint.GetChild(1).gameObject.SetActive(false);
        }
        _redeemResult = null;
    }

    public void CheckRedeem()
    {
        // Each call starts its own thread and waiting coroutine, which meet through _redeemResult.
        Thread th = new Thread(CheckRedeemCode);
        th.Start();
        StartCoroutine(WaitForRedeemVerify());
    }
}
