/*
 * Snaps a horizontal ScrollRect's content to one child and highlights that child. Start records,
 * for each child, the content x that brings it to the content origin. After DragEnd or a button
 * call, Update lerps the content toward the chosen point. Every frame the chosen child grows to
 * full size and opacity while the others shrink to 0.7 and fade to 0.2, and any index change is
 * sent by SendMessage. OnDrag must run when a drag starts and DragEnd when it ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScrollRectSnap : MonoBehaviour
{
    /// <summary>
    /// One content x per child, filled by Start and RefreshPoints; refresh after children are
    /// added, removed or moved.
    /// </summary>
    private float[] points;
    private ScrollRect scroll;
    private bool LerpH; //控制是否自动滚动
    private float targetH; //目标水平位置
    public int tarIndex; //the child index;
    /// <summary>
    /// Set by the button moves so that nearest-child tracking does not overwrite tarIndex during
    /// the lerp; cleared by OnDrag.
    /// </summary>
    bool isMovingByButton;
    /// <summary>
    /// Starts at -1 so the first UpdateIndex always sends a message.
    /// </summary>
    private int lastIndex = -1;

    /// <summary>
    /// Receives index messages; when null they go to this object and its ancestors.
    /// </summary>
    public Transform target;

    void Start()
    {
        scroll = gameObject.GetComponent<ScrollRect>();
        // With inertia off, the content stops where it is released and only the snap lerp moves
        // it.
        scroll.inertia = false;

        var count = scroll.content.childCount;
        points = new float[count];

        for (int i = 0; i < count; i++)
        {
            Transform child = scroll.content.GetChild(i);
            points[i] = -child.localPosition.x;
        }

        UpdateChildrenScaleInstant();
    }

    public void RefreshPoints()
    {
        var count = scroll.content.childCount;
        points = new float[count];

        for (int i = 0; i < count; i++)
        {
            Transform child = scroll.content.GetChild(i);
            points[i] = -child.localPosition.x;
        }
    }

    void Update()
    {
        if (LerpH)
        {
            // Unscaled time keeps snapping while timeScale is 0. Each frame covers 20 × elasticity
            // × dt of the remaining gap, about 3% at elasticity 0.1 and 60 fps;
            // Mathf.Approximately ends this exponential approach.
            float pointPosH = Mathf.Lerp(scroll.content.transform.localPosition.x, targetH, 20 * scroll.elasticity * Time.unscaledDeltaTime);
            Vector3 pos = scroll.content.transform.localPosition;
            pos.x = pointPosH;
            scroll.content.localPosition = pos;
            if (Mathf.Approximately(scroll.content.transform.localPosition.x, targetH)) EndLerp();
        }

        UpdateIndex();
        UpdateChildren();
    }

    public void EndLerp()
    {
        LerpH = false;
    }

    public void UpdateChildren()
    {
        if (!isMovingByButton)
        {
            tarIndex = FindNearest(scroll.content.transform.localPosition.x, points);
        }
        var count = scroll.content.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = scroll.content.GetChild(i);

            var tarScale = 0.7f;
            var tarAlpha = 0.2f;
            if (i == tarIndex)
            {
                tarScale = 1f;
                tarAlpha = 1f;
            }

            if (!ROHelper.FloatsNearValue(tarScale, child.localScale.x, 0.03f))
            {
                float x = Mathf.Lerp(child.localScale.x, tarScale, (Time.unscaledDeltaTime * 8));
                child.localScale = new Vector3(x, x, 1);
            }
            else
            {
                child.localScale = new Vector3(tarScale, tarScale, 1);
            }

            // Each child needs an Image on itself or a descendant; otherwise reading tarImg.color
            // throws.
            Image tarImg = child.GetComponentInChildren<Image>();
            
            float velocity_fadeSpd = 0f;
            var tarC = tarImg.color;
            tarC.a = Mathf.Min(1f, Mathf.SmoothDamp(tarC.a, tarAlpha, ref velocity_fadeSpd, 0.3f));

            tarImg.color = tarC;
        }
    }

    public void UpdateChildrenScaleInstant()
    {
        tarIndex = FindNearest(scroll.content.transform.localPosition.x, points);
        var count = scroll.content.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = scroll.content.GetChild(i);

            var tarScale = 0.7f;
            var tarAlpha = 0.2f;
            if (i == tarIndex)
            {
                tarScale = 1f;
                tarAlpha = 1f;
            }

            // Scale jumps straight to its target, while alpha still moves only one SmoothDamp
            // step.
            if (!ROHelper.FloatsNearValue(tarScale, child.localScale.x, 0.03f))
            {
                child.localScale = new Vector3(tarScale, tarScale, 1);
            }
            else
            {
                child.localScale = new Vector3(tarScale, tarScale, 1);
            }

            Image tarImg = child.GetComponentInChildren<Image>();
            
            float velocity_fadeSpd = 0.3f;
            var tarC = tarImg.color;
            tarC.a = Mathf.Min(1f, Mathf.SmoothDamp(tarC.a, tarAlpha, ref velocity_fadeSpd, 0.3f));
            tarImg.color = tarC;
        }
    }

    public void DragEnd()
    {
        if (scroll.horizontal) //水平方向停留
        {
            // A button move keeps its chosen index; a drag picks the nearest point.
            tarIndex = isMovingByButton ? tarIndex : FindNearest(scroll.content.transform.localPosition.x, points);
            targetH = points[tarIndex];
            LerpH = true;
        }
    }

    public void OnDrag()
    {
        LerpH = false;
        isMovingByButton = false;
    }

    /// <summary>
    /// Ties keep the lower index because of the strict comparison, and an empty array yields 0. For
    /// f -150 and points [0, -200, -400] it returns 1.
    /// </summary>
    private int FindNearest(float f, float[] array)
    {
        float distance = Mathf.Infinity;
        int output = 0;
        for (int index = 0; index < array.Length; index++)
        {
            if (Mathf.Abs(array[index] - f) < distance)
            {
                distance = Mathf.Abs(array[index] - f);
                output = index;
            }
        }

        return output;
    }

    public void MoveNext()
    {
        var count = scroll.content.childCount;
        // Moves only when a next child exists; at the last child the call does nothing.
        if (tarIndex + 1 < count)
        {
            tarIndex += 1;
            isMovingByButton = true;
            DragEnd();
        }
    }

    public void MovePrevious()
    {
        if (tarIndex - 1 > -1)
        {
            tarIndex -= 1;
            isMovingByButton = true;
            DragEnd();
        }
    }

    public void UpdateIndex()
    {
        // Sends only on a change, so listeners get each new index once as the argument of
        // REC_ScrollRectChangeToIndex.
        if (lastIndex != tarIndex)
        {
            lastIndex = tarIndex;
            if (target != null)
            {
                target.SendMessage("REC_ScrollRectChangeToIndex", lastIndex);
                return;
            }
            SendMessageUpwards("REC_ScrollRectChangeToIndex", lastIndex);
        }
    }

    public void MoveTo(int index)
    {
        isMovingByButton = true;
        tarIndex = index;
        DragEnd();
    }
}
