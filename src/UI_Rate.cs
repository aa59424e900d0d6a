/*
 * Connects the panel's first two child buttons: the first opens UI 48 and the second closes UI 47,
 * both with sound.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UI_Rate : MonoBehaviour {
    void Start()
    {
        // The order of the found buttons decides which button gets which action.
        var btns = transform.GetComponentsInChildren<Button>();

        btns[0].onClick.AddListener(GoToLink);
        btns[1].onClick.AddListener(CloseSelf);
    }

    //새로운 홍보창 추가
    public void GoToLink()
    {
        h.script._world.ui_enter_with_sound(48);

    }


    public void CloseSelf()
    {
        Debug.Log("面板关闭");
        h.script._world.ui_exit_with_sound(47);
    }
}
