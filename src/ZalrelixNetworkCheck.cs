/*
 * Decides whether the game may start and publishes the outcome in the static CheckState: 1 allows
 * start, -1 means the build is older than the minimum version, -2 a rejected signature and -3 no
 * usable network. Start runs StartAndroidCheck, which after a 1.5 s delay optionally probes
 * connectivity. It then posts app details to fetch feature switches into static and instance
 * fields. When key1 is on, the app's signing-certificate fingerprint is RSA-encrypted and posted
 * for verification, and a success leads into the minimum-version comparison. Otherwise CheckState
 * is set to 1 directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

[Serializable]
public class ZalrelixNetworkCheck : MonoBehaviour
{
    private bool isServerOnline = false;
    private bool isNetworkUseable = false;
    private bool isCheckSignOn = false;

    public static bool key_1 = false;
    public static bool key_2 = false;
    public static bool key_3 = false;
    public static bool redeemCodeSwitch = false;
    private bool antiAddictionSwitch = false;

    /// <summary>
    /// While false, as initialized, connectivity probing is skipped, and a failed verification
    /// request still lets the game start.
    /// </summary>
    private bool isNeedNetwork = false;

    /// <summary>
    /// Static, so the result outlives this component. It stays 0 when no branch sets it, such as a
    /// verification request error while network is required or an unrecognized result code.
    /// </summary>
    public static int CheckState = 0;
    public static string ServerBase = "https://api.gamestudio.example";

    public bool RedeemCodeSwitch { get => redeemCodeSwitch; }

    public bool AntiAddictionSwitch { get => antiAddictionSwitch; }

    public void Start()
    {
        StartCoroutine(StartAndroidCheck());
    }

    private IEnumerator StartIOSCheck()
    {
        yield return GetZalrelixSwitchState();
        ReadyStartGame();
    }

    private IEnumerator StartAndroidCheck()
    {
        yield return new WaitForSeconds(1.5f);
        if(isNeedNetwork)
        {
            if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowConnectNetworkTips();
                yield break;
            }
            else
            {
                // If the game server answers, flow falls through to the switch request. If not, a
                // second host decides between the no-network state and going straight to the
                // version check with the built-in minimum.
                yield return PingCheck("api.gamestudio.example", (b) => { isServerOnline = b; });
                if (!isServerOnline)
                {
                    yield return PingCheck("www.baidu.com", (b) => { isNetworkUseable = b; });
                    if (!isNetworkUseable)
                    {
                        ShowConnectNetworkTips();
                        yield break;
                    }
                    ReadyStartGame();
                    yield break;
                }
            }
        }
        
        yield return GetZalrelixSwitchState();
        // key_1 comes from the switch response; if that request failed, it keeps its previous
        // value (false by default) and CheckState becomes 1 without any version check.
        if (key_1)
        {
            yield return CheckSignAndStart();
        }
        else
        {
            CheckState = 1;
        }
    }

    private IEnumerator CheckSignAndStart()
    {
        // GetSign calls Android APIs through AndroidJavaClass, so this path relies on the Android
        // player.
        string sign = GetSign();
        Debug.Log("jj: sign = " + sign);
        string encrtyptSign = RSAEncrypt(signPublicKey, sign);
        string url = ServerBase + "/studio/game/antiCheatVerification";
        Dictionary<string, string> postDict = new Dictionary<string, string>
        {
            { "appName"     , signAppName       },
            { "channelId"   , signChannelId     },
            { "sign"        , encrtyptSign      }
        };
        string jsonBody = DictionaryToJsonString(postDict);
        var bodyRaw = System.Text.Encoding.UTF8.GetBytes(jsonBody);
        UnityWebRequest webRequest = new UnityWebRequest(url, "POST");
        webRequest.uploadHandler = new UploadHandlerRaw(bodyRaw);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        yield return webRequest.SendWebRequest();
        // When network is not required, a failed request is treated like success and continues to
        // the version check.
        if(webRequest.isHttpError || webRequest.isNetworkError)
        {
            //Network not ready
            if(!isNeedNetwork)
            {
                ReadyStartGame();
            }
        }
        else
        {
            JSONNode json = JSON.Parse(webRequest.downloadHandler.text);
            // A missing resultCode defaults to 233, which falls to the generic error branch and
            // leaves CheckState unchanged.
            int resultCode = json.GetValueOrDefault("resultCode", 233);
            if (resultCode == 0)
            {
                ReadyStartGame();
            }
            else if (resultCode == 99)
            {
                ShowSignErrorTips();
            }
            else
            {
                //Request error
                Debug.Log("jj: error = " + (string)json.GetValueOrDefault("message", "获取不到错误信息"));
            }
        }
    }

    public static string RSAEncrypt(string pubKey, string content)
    {
        MyRSA.RSA rsa = new MyRSA.RSA();
        return rsa.EncryptByPublicKey(content, pubKey);
    }

    private void ShowConnectNetworkTips()
    {
        CheckState = -3;
    }

    private void ReadyStartGame()
    {
        CheckMinVersion();
    }

    private void ShowSignErrorTips()
    {
        CheckState = -2;
    }

    private void CheckMinVersion()
    {
        string serverMinVer = serverMinVersion;
        string currentVer = Application.version;
        Debug.Log(string.Format("当前游戏版本号:{0},网络可运行版本号:{1}", currentVer, serverMinVer));
        if (CheckCurrentCanStart(serverMinVer, currentVer))
        {
            CheckState = 1;
        }
        else
        {
            CheckState = -1;
        }
    }

    /// <summary>
    /// Compares dotted major.minor.patch numbers field by field, and the first differing field
    /// decides. For example, current 1.2.0 against minimum 1.1.9 gives true at the middle field,
    /// while 1.1.8 against 1.1.9 gives false. Each string needs at least three numeric parts or
    /// indexing or int.Parse throws, and parts beyond the third are ignored.
    /// </summary>
    private bool CheckCurrentCanStart(string targetVersion, string currentVersion)
    {
        string[] tarSplits = targetVersion.Split('.');
        int tarMaxVer = int.Parse(tarSplits[0]);
        int tarMidVer = int.Parse(tarSplits[1]);
        int tarMinVer = int.Parse(tarSplits[2]);

        string[] curSplits = currentVersion.Split('.');
        int curMaxVer = int.Parse(curSplits[0]);
        int curMidVer = int.Parse(curSplits[1]);
        int curMinVer = int.Parse(curSplits[2]);

        if(curMaxVer != tarMaxVer)
        {
            return curMaxVer > tarMaxVer;
        }
        if(curMidVer != tarMidVer)
        {
            return curMidVer > tarMidVer;
        }
        if(curMinVer >= tarMinVer)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the SHA-1 of the first signing certificate as uppercase hex pairs joined by colons,
    /// e.g. bytes AB CD give "AB:CD"; with no signatures it returns the literal "null sign".
    /// </summary>
    public string GetSign()
    {
        //Get app context
        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        //Get pakcgeManager and packageName
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = currentActivity.Call<string>("getPackageName");

        //Get signatures
        int GET_SIGNATURES = packageManager.GetStatic<int>("GET_SIGNATURES");
        AndroidJavaObject[] signatures = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES)
            .Get<AndroidJavaObject[]>("signatures");

        if(signatures != null && signatures.Length != 0)
        {
            byte[] cert = signatures[0].Call<byte[]>("toByteArray");
            string signature = GetSha(cert);
            signature = signature.ToUpper();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < signature.Length; i++)
            {
                // A colon goes before every even index except 0, so each two hex digits form one
                // group.
                if (i > 0 && i % 2 == 0)
                {
                    sb.Append(':');
                }
                sb.Append(signature[i]);
            }
            return sb.ToString();
        }


        return "null sign";
    }

    private string GetSha(byte[] bytedata)
    {
        try
        {
            //创建SHA1对象
            SHA1 Sha = new SHA1CryptoServiceProvider();
            //获取hash输入的Byte数组
            byte[] sha = Sha.ComputeHash(bytedata);
            //将hash后的字节数组转化为字符串，并加密输出
            StringBuilder outPutStr = new StringBuilder();
            for (int i = 0; i < sha.Length; i++)
            {
                // "x2" yields two zero-padded lowercase hex digits per byte, so the 20 SHA-1 bytes
                // make a 40-character string.
                outPutStr.Append(sha[i].ToString("x2"));
            }
            return outPutStr.ToString();
        }
        catch (Exception e)
        {
            throw new Exception("GetSha1 fail,error:" + e.Message);
        }
    }

    /// <summary>
    /// Posts app name, channel, platform and language, and on success copies the ON/OFF switches
    /// into fields. A missing key throws inside the try, which stops the assignments at that point
    /// but keeps the earlier ones. key_3 is forced false whatever the server sends.
    /// </summary>
    private IEnumerator GetZalrelixSwitchState()
    {
        string url = ServerBase + "/studio/game/crossEncryption";
        Dictionary<string, string> postDict = new Dictionary<string, string>
        {
            { "appName"     , appName       },
            { "channel"     , channel       },
            { "platform"    , platform      },
            { "language"    , language      }
        };
        string jsonBody = DictionaryToJsonString(postDict);
        var bodyRaw = System.Text.Encoding.UTF8.GetBytes(jsonBody);
        UnityWebRequest webRequest = new UnityWebRequest(url, "POST");
        webRequest.uploadHandler = new UploadHandlerRaw(bodyRaw);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log("SendPost:" + webRequest.error);
        }
        else
        {
            try
            {
                Dictionary<string, string> switchDict = JsonStringToDictionary(webRequest.downloadHandler.text);
                antiAddictionSwitch = switchDict["antiAddiction"].Equals("ON");
                redeemCodeSwitch = switchDict["redeemCode"].Equals("ON");
                key_1 = switchDict["key1"].Equals("ON");
                key_2 = switchDict["key2"].Equals("ON");
                key_3 = false;
                // An empty or whitespace miniVersion keeps the current minimum.
                if (!string.IsNullOrWhiteSpace(switchDict["miniVersion"]))
                {
                    serverMinVersion = switchDict["miniVersion"];
                }
            }
            catch (System.Exception)
            {

            }
        }
    }

    /// <summary>
    /// Polls up to 20 times at 0.1 s, about 2 s in all, and reports true whenever isDone is set
    /// within that window; the measured ping time is never read.
    /// </summary>
    private IEnumerator PingCheck(string ip, Action<bool> callback)
    {
        Ping ping = new Ping(ip);
        for (int addTimes = 0; !ping.isDone && addTimes < 20; addTimes++)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (ping.isDone)
        {
            callback?.Invoke(true);
            Debug.Log("jj is tong" + ip);
        }
        else
        {
            callback?.Invoke(false);
            Debug.Log("jj is butong" + ip);
        }
    }

    public static string DictionaryToJsonString(Dictionary<string, string> dict)
    {
        JSONObject jsonObj = new JSONObject();
        foreach(KeyValuePair<string, string> kv in dict)
        {
            JSONString jsonStr = new JSONString(kv.Value);
            jsonObj.Add(kv.Key, jsonStr);
        }
        return jsonObj.ToString();
    }

    /// <summary>
    /// Only top-level keys are read, and each value is stored through SimpleJSON's implicit string
    /// conversion.
    /// </summary>
    public static Dictionary<string, string> JsonStringToDictionary(string jsonData)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        JSONNode jsonNode = JSON.Parse(jsonData);
        JSONString defaultJson = new JSONString("");
        foreach (string key in jsonNode.Keys)
        {
            result.Add(key, jsonNode.GetValueOrDefault(key, defaultJson));
        }
        return result;
    }

    /// <summary>
    /// Sent to the switch endpoint; signAppName and signChannelId below go to the verification
    /// endpoint instead.
    /// </summary>
    private string appName      =   "monsterwife";
    private string channel      =   "offical";
    private string platform     =   "android";
    private string language     =   "chinese";

    private string signAppName      =   "monsterwife";
    private string signChannelId    =   "12";
    private string signPublicKey    =   "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQClZkMthcrR9vTd3aaR0Ntj02jVCpeYOmIlAkL5T+iq2bSQdXYxDcQMMX0+z5mqphjAcuB9aY212+LUI7DPI4hpnoKSL1DEFLeCi++2SJpyG3rFc6/VQmdqxaxNKuf2/CC4LaaMnBiq20pTj323uxkPyv913/SfmSFbXU8nudX5fwIDAQAB";

    /// <summary>
    /// The minimum CheckMinVersion uses when the server sends none or the switch request fails.
    /// </summary>
    private string serverMinVersion = "1.0.0";

    private string testSHA = "D6:93:A1:37:FB:D1:1E:E0:0E:BE:E6:F5:86:14:50:39:21:14:E4:8C";
}
