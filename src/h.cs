/// <summary>
/// 전역으로 사용해야할 스크립트의 경우 아래와 같이 h로 하고.
/// h.script._player.XXXXXXXXXXXXX 하는 식으로 불러오면됨.
/// </summary>
using UnityEngine;

public class h : MonoBehaviour {

    /// <summary>
    /// Static field shared without an h instance; GameScript.Awake assigns it.
    /// </summary>
    public static GameScript script;

}
