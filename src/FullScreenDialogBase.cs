/*
 * Base for full-screen dialogs. Show fades in a background and fades or slides in the window; Hide
 * reverses this and can run a callback when it finishes. Start must run before Show or Hide,
 * because it adds the window's CanvasGroup if missing and caches the Image and RectTransform they
 * use. Tweens call SetUpdate(true) so they run on unscaled time and still play while showWithPause
 * holds Time.timeScale at 0. Update closes the dialog through Cancel on Escape and moves focus
 * through inputList on Tab. Confirm and Cancel both just hide, for subclasses to override.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 打开基类
/// 提供动画与黑色背景，集成选择的相关操作
/// </summary>
public class FullScreenDialogBase : MonoBehaviour
{
    private const float DEFAULT_TWEEN_DURATION = 0.25f;

    /// <summary>
    /// 默认动画偏移的X距离
    /// </summary>
    private const float DEFAULT_OFFSET = -20f;

    public CanvasGroup background;

    public Transform window;

    private CanvasGroup m_WindowCG;  //用于做渐变的CanvasGroup组件

    private RectTransform m_WindowRect;  //用于做滑动的window组件

    protected bool m_IsShow;

    public float fadeTime { get; set; }

    public float animateTime { get; set; }

    public float offset { get; set; }

    /// <summary>
    /// 显示时是否暂停游戏
    /// </summary>
    public bool showWithPause;

    public bool isShow
    {
        get
        {
            return m_IsShow;
        }
        set
        {
            m_IsShow = value;
        }
    }

    [Obsolete]
    public bool isAnimating { get; set; }

    private Image m_BGImage;

    public List<InputField> inputList = new List<InputField>();

    public bool useAnimation = true;

    public bool useOffsetAnimation = true;

    [SerializeField]
    protected bool m_ESCEnable = true;  

    protected virtual void Start()
    {
        // Start resets the timings and offset, overwriting any values set through these properties
        // before it ran.
        animateTime = fadeTime = DEFAULT_TWEEN_DURATION;
        offset = DEFAULT_OFFSET;

        background.gameObject.SetActive(false);

        m_WindowCG = window.GetComponent<CanvasGroup>();
        if(m_WindowCG == null)
        {
            m_WindowCG = window.gameObject.AddComponent<CanvasGroup>();
        }

        m_WindowRect = window.GetComponent<RectTransform>();
        // The window starts hidden and ignores clicks until a Show fade completes.
        m_WindowCG.gameObject.SetActive(false);
        m_WindowCG.blocksRaycasts = false;
        m_BGImage = background.GetComponent<Image>();
    }

    public virtual void Show()
    {
        Show(0f);
    }

    public virtual void Show(float delay)
    {
        if (showWithPause)
        {
            Time.timeScale = 0;
        }

        m_BGImage.enabled = true;

        background.gameObject.SetActive(true);  //打开整个对话框
        background.alpha = 0;

        m_WindowCG.alpha = 0;

        // Killing a running hide fade stops its completion callback, which would otherwise
        // deactivate the background right after this show.
        background.DOKill();
        background.DOFade(1, fadeTime).SetUpdate(true).SetDelay(delay);   //背景渐变

        m_WindowCG.gameObject.SetActive(true);  //激活CanvasGroup对象
        isShow = true;                          //激活后设置状态
        if (useAnimation)
        {
            m_WindowCG.DOKill();
            if (useOffsetAnimation)
            {
                // The window starts at x = offset (default -20) and slides to 0.
                m_WindowRect.anchoredPosition = new Vector2(offset, 0);  //归位
                m_WindowRect.DOAnchorPosX(0, animateTime).SetUpdate(true);    //进行X轴滑动动画
            }

            // Clicks are enabled only once the fade finishes, so the window cannot be used
            // mid-animation.
            m_WindowCG.DOFade(1, animateTime).SetDelay(delay).OnComplete(() =>
            {
                m_WindowCG.blocksRaycasts = true;
            }).SetUpdate(true);  //渐变过程中的事件
        }
        else
        {
            m_WindowCG.alpha = 1;
            m_WindowCG.blocksRaycasts = true;
        }
    }

    public virtual void Hide()
    {
        // Calling this while hidden does nothing; Hide(Action) itself has no such check.
        if (isShow)
        {
            Hide(null);
        }
    }

    public virtual void Hide(Action action)
    {
        // Alpha is forced to 1 so the fade-out always starts from fully opaque.
        background.alpha = 1;

        m_WindowCG.blocksRaycasts = false;

        //背景渐变
        background.DOFade(0, fadeTime).OnComplete(() => { background.gameObject.SetActive(false); }).SetUpdate(true);

        if (useAnimation)
        {
            m_WindowCG.DOKill();
            if (useOffsetAnimation)
            {
                //进行X轴滑动动画
                m_WindowRect.DOAnchorPosX(offset, animateTime).SetUpdate(true);
            }
            //主体渐变隐藏
            m_WindowCG.DOFade(0, animateTime).OnComplete(() =>
            {
                // State, time scale and the callback change only when the fade-out ends, so isShow
                // stays true during the animation.
                m_WindowCG.gameObject.SetActive(false);
                m_IsShow = false;
                if (showWithPause)
                {
                    Time.timeScale = 1;
                }
                if (action != null)
                {
                    action();
                }
            }).SetUpdate(true);
        }
        else
        {
            if (showWithPause)
            {
                Time.timeScale = 1;
            }

            m_WindowCG.gameObject.SetActive(false);
            m_WindowCG.alpha = 0;
            m_IsShow = false;
            if (action != null)
            {
                action();
            }
        }
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && m_ESCEnable)  //打开的界面可以由按下Esc来关闭
        {
            if (isShow)
            {
                Cancel();
            }
        }

        if (isShow && Input.GetKeyDown(KeyCode.Tab))  //如果当前界面isShow状态为true,那么可以通过按下Tab快捷键使界面自动将光点切换到下一个输入框上
        {
            ChangeActiveInput();
        }
    }

    protected virtual void ChangeActiveInput()  //此函数实现了当用户按下Tab按键时，选中下一个输入框
    {
        if (inputList.Count <= 0)  //如果输入框的个数为0个，则不进行切换
        {
            return;
        }
        // index stays -1 when no field has focus; the negative remainder below is then clamped to
        // 0.
        int index = -1;
        for (int i = 0; i < inputList.Count; i++)  //如果按下Tab，则判断这些输入框中是否有已经选中的，如果有则选中下一个，如果没有则重置到第0个
        {
            if (inputList[i].isFocused)
            {
                index = i + 1;
                break;
            }
        }
        // With 3 fields and the last one focused, index 3 wraps to 0.
        index = index % (inputList.Count);
        //确保都不小于0
        if (index < 0)
        {
            index = 0;
        }
        EventSystem.current.SetSelectedGameObject(inputList[index].gameObject);
    }

    /// <summary>
    /// 如果有做确定 的操作实现后台的逻辑
    /// </summary>
    public virtual void Confirm()
    {
        Hide();
    }

    /// <summary>
    /// 如果取消操作则隐藏界面
    /// </summary>
    public virtual void Cancel()
    {
        Hide();
    }
}
