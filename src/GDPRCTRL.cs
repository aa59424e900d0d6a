/*
 * Drives a privacy window. It opens the window with both scrollbars reset, opens the policy and
 * terms pages in a browser, and on agreement stores consent in PlayerPrefs and hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GDPRCTRL : MonoBehaviour {

    [SerializeField]
    private GameObject privacyWindow;
    public GameObject policy;  //privacy scrollbar
    public GameObject term;    //terms scrollbar

    void Awake () {

    }

    public void OpenPrivacyWindow()
    {
        privacyWindow.SetActive(true);//show隐私窗口
        policy.GetComponent<Scrollbar>().value = 1;
        term.GetComponent<Scrollbar>().value= 1;//重置隐私协议的scrollbar
    }

    public void OpenPrivacyUrl()
    {
        Application.OpenURL("http://www.gamestudio.example/privacy-policy/");
    }

    public void OpenTermsUrl()
    {
        Application.OpenURL("http://www.gamestudio.example/term-of-use/");
    }

    public void AgreePrivacy()
    {
        //弹出MoreGameUI
        if (PlayerPrefs.GetInt("PrivacyPolicy", 0) == 0)
        {
            // The panel shows only on the first agreement, because the flag is still 0 until the
            // SetInt below.
            LJCrossPromoPanel.instance.Show();
        }
        PlayerPrefs.SetInt("PrivacyPolicy", 1);//设置是否已同意隐私协议的整形值
        privacyWindow.SetActive(false);
    }
}
