/*
 * The on-screen move stick. Pointer down and drag set the horizontal axis from the pointer's offset
 * to the stick's centre (radius pixels give a full push), clamped to -1..1; pointer up returns it to
 * 0, stops the player and sets it back to idle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class chr_joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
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
        horizontal = Mathf.Clamp((ped.position.x - transform.position.x) / radius, -1f, 1f);
    }

    public void OnPointerUp(PointerEventData ped)
    {
        horizontal = 0f;
        Rigidbody2D body = h.script._player.player_object_one.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(0f, body.velocity.y);
        h.script._world.chr_movestats = 0;
    }
}
