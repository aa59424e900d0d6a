/*
 * Moves a UI root in and out: in grows it from half size with a small overshoot, out shrinks it to
 * nothing; both take 0.3 s, the time CECommonUI waits for them.
 */
using DG.Tweening;
using UnityEngine;

public class CEAnimationManager : MonoBehaviour
{
    private static CEAnimationManager _Instance;

    public static void CreateManager()
    {
        GameObject go = new GameObject("CEAnimationManager");
        _Instance = go.AddComponent<CEAnimationManager>();
        GameObject.DontDestroyOnLoad(go);
    }

    public static CEAnimationManager Instance
    {
        get
        {
            if (!_Instance)
            {
                CreateManager();
            }
            return _Instance;
        }
    }

    public float moveTime = 0.3f;

    public void MoveInUI(Transform ui)
    {
        ui.DOKill();
        ui.localScale = Vector3.one * 0.5f;
        ui.DOScale(1f, moveTime).SetEase(Ease.OutBack);
    }

    public void MoveOutUI(Transform ui)
    {
        ui.DOKill();
        ui.DOScale(0f, moveTime).SetEase(Ease.InBack);
    }
}
