/*
 * The on-screen move stick. Pointer down and drag set the horizontal axis from the pointer's offset
 * to the stick's centre (radius pixels give a full push), clamped to -1..1; pointer up returns it to
 * 0 and sets the player back to idle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class chr_joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
    public RectTransform handle;    // the knob, moved with the axis
    private float horizontal;

    public float Horizontal()
    {
        return horizontal;
    }

    public void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public void OnDrag(PointerEventData ped)
    {
        SetAxis(Mathf.Clamp((ped.position.x - transform.position.x) / radius, -1f, 1f));
    }

    public void OnPointerUp(PointerEventData ped)
    {
        SetAxis(0f);
        h.script._world.chr_movestats = 0;
    }

    private void SetAxis(float x)
    {
        horizontal = x;
        if (handle)
        {
            handle.anchoredPosition = new Vector2(x * radius, 0f);
        }
    }
}
