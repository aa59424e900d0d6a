/*
 * Alert windows built in code (no prefab): CreatePopoutAlert puts a panel with the title, the
 * message and a confirm button on the scene's canvas; the button runs onConfirm and closes the
 * window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each window is built from scratch with no prefab. The controller sits on the window's root
/// object, so when Confirm destroys that object the title, the message and the button all go with
/// it.
/// </summary>
public class ROPopoutController : MonoBehaviour
{
    public enum PopoutWindowAlertType
    {
        ConfrimMessage
    }

    public Action onConfirm;

    /// <summary>
    /// The type argument is not read, so every window gets the same 600 by 400 layout. Only an
    /// empty confirmText falls back to the built-in label. If the scene has no Canvas, the window
    /// is created at the scene root.
    /// </summary>
    public static ROPopoutController CreatePopoutAlert(string title, string content, PopoutWindowAlertType type, Action onConfirm, string confirmText)
    {
        Canvas canvas = FindObjectOfType(typeof(Canvas)) as Canvas;
        GameObject window = CreateUI("PopoutAlert", canvas ? canvas.transform : null, Vector2.zero, new Vector2(600f, 400f));
        window.AddComponent<Image>();
        ROPopoutController popout = window.AddComponent<ROPopoutController>();
        popout.onConfirm = onConfirm;
        CreateText("Title", window.transform, title, new Vector2(0f, 150f), new Vector2(560f, 60f));
        CreateText("Content", window.transform, content, new Vector2(0f, 20f), new Vector2(560f, 180f));
        GameObject button = CreateUI("ConfirmButton", window.transform, new Vector2(0f, -140f), new Vector2(200f, 70f));
        button.AddComponent<Image>().color = Color.gray;
        button.AddComponent<Button>().onClick.AddListener(popout.Confirm);
        CreateText("Text", button.transform, confirmText == "" ? "确定" : confirmText, Vector2.zero, new Vector2(200f, 70f));
        return popout;
    }

    /// <summary>
    /// The callback runs before Destroy, so it can still use the window. Destroy only takes effect
    /// at the end of the frame.
    /// </summary>
    public void Confirm()
    {
        if (onConfirm != null)
        {
            onConfirm();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Passing false to SetParent keeps the anchored position and size relative to the new parent
    /// instead of recomputing them from world space.
    /// </summary>
    private static GameObject CreateUI(string name, Transform parent, Vector2 position, Vector2 size)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.anchoredPosition = position;
        rect.sizeDelta = size;
        return go;
    }

    private static void CreateText(string name, Transform parent, string s, Vector2 position, Vector2 size)
    {
        Text text = CreateUI(name, parent, position, size).AddComponent<Text>();
        // The shared font is applied only when ROTextHelper.Instance exists; otherwise the Text
        // component keeps whatever font it starts with.
        if (ROTextHelper.Instance)
        {
            text.font = ROTextHelper.Instance.font;
        }
        text.fontSize = 30;
        text.color = Color.black;
        text.alignment = TextAnchor.MiddleCenter;
        text.text = s;
    }
}
