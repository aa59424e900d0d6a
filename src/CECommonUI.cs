/*
 * Shows and hides a modal panel in two timed phases. Show activates the object and runs IEShow,
 * which fades a black overlay from transparent to half alpha and, after 0.3 s, reveals the main
 * root and hands it to the animation manager. Hide runs IEHide, which does the same steps in
 * reverse and then deactivates the object. Each phase reports BEFORE_ and AFTER_ events to the
 * triggerActions subscribers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class CECommonUI : MonoBehaviour
{
    public static string BEFORE_SHOW = "BEFORE_SHOW";
    public static string AFTER_SHOW = "AFTER_SHOW";
    public static string BEFORE_HIDE = "BEFORE_HIDE";
    public static string AFTER_HIDE = "AFTER_HIDE";
    public Image blackoverlay;
    public Transform mainUIRoot;

    /// <summary>
    /// Receives this panel and one of the four event strings; when it is null, TriggerEvent does
    /// nothing.
    /// </summary>
    public Action<CECommonUI, string> triggerActions;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        StartCoroutine(IEShow());
    }

    public void Hide()
    {
        StartCoroutine(IEHide());
    }

    public IEnumerator IEShow()
    {
        TriggerEvent(BEFORE_SHOW);
        // The root stays inactive for the first 0.3 s of the 0.5 s overlay fade, and the wait
        // below reactivates it just before the move-in animation.
        mainUIRoot.gameObject.SetActive(false);
        Color c = blackoverlay.color;
        c.a = 0;
        blackoverlay.color = c;
        blackoverlay.DOFade(0.5f, 0.5f);


        yield return new WaitForSeconds(0.3f);
        mainUIRoot.gameObject.SetActive(true);
        CEAnimationManager.Instance.MoveInUI(mainUIRoot);

        TriggerEvent(AFTER_SHOW);
    }

    public IEnumerator IEHide()
    {
        TriggerEvent(BEFORE_HIDE);
        CEAnimationManager.Instance.MoveOutUI(mainUIRoot);
        yield return new WaitForSeconds(0.3f);
        blackoverlay.DOFade(0f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // Deactivation comes after the 0.3 s move-out wait plus the full 0.5 s fade, so AFTER_HIDE
        // fires on an object that is already inactive.
        this.gameObject.SetActive(false);
        TriggerEvent(AFTER_HIDE);
    }

    public void TriggerEvent(string eve)
    {
        if (triggerActions != null)
        {
            triggerActions(this,eve);
        }
    }

    public void BackButtonTapped()
    {
        Hide();
    }
}
