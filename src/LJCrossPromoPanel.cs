/*
 * Cross-promotion dialog built on FullScreenDialogBase. It pauses the game while shown and
 * publishes itself as a static instance in Awake. Buttons are wired by first removing all
 * listeners and then adding them, so rewiring never stacks duplicate handlers. Confirming, or
 * tapping the window, hides the panel and then opens a link. A toggle button stores a "NoMoreShow"
 * flag in PlayerPrefs and mirrors it in the visibility of its first child.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LJCrossPromoPanel : FullScreenDialogBase
{
    public static LJCrossPromoPanel instance { get; private set; }
    public Button confirmButton;
    public Button closeButton;
    public Button noMoreButton;
    public Button windows;

    private void Awake()
    {
        if (PlayerPrefs.GetInt("NoMoreShow", 0) == 0)
        {
            // The first child serves as the check mark and reflects the saved flag at load.
            noMoreButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            noMoreButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        instance = this;
        showWithPause = true;
        BtnRemove();
        BtnADD();
    }

    //重载listener
    public void BtnADD()
    {
        confirmButton.onClick.AddListener(OnConfirm);
        closeButton.onClick.AddListener(OnClose);
        windows.onClick.AddListener(OnConfirm);
        noMoreButton.onClick.AddListener(NoMoreShowThis);
    }

    public void BtnRemove()
    {
        confirmButton.onClick.RemoveAllListeners();
        closeButton.onClick.RemoveAllListeners();
        windows.onClick.RemoveAllListeners();
        noMoreButton.onClick.RemoveAllListeners();
    }
    
    public void OpenCrossPromoPanel()
    {
        BtnRemove();
        BtnADD();
        windows.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
    }

    void OnConfirm()
    {
        Hide();
        // Invoke counts scaled time and the panel paused the game, so with animation on, the link
        // opens only after Hide's fade restores time scale 1.
        Invoke("LinkMightyHero", 0.1f);
    }

    void LinkMightyHero()
    {
        Application.OpenURL("https://taptap.com/app/68288");
    }

    void NoMoreShowThis()
    {
        // The current state is read from the check mark, not from PlayerPrefs.
        if (noMoreButton.transform.GetChild(0).gameObject.activeSelf)
        {
            PlayerPrefs.SetInt("NoMoreShow", 0);
            noMoreButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("NoMoreShow", 1);
            noMoreButton.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    void OnClose()
    {
        Hide();
    }
}
