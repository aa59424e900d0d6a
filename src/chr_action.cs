/*
 * Drives the on-screen attack button: a press shows the pressed sprite and calls the player's
 * attack, and a release restores the idle sprite and clears the world's attack_on flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chr_action : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	public virtual void OnPointerDown(PointerEventData ped)
	{
		h.script._player.btn_move[2].GetComponent<Image>().sprite = h.script._player.btn_move_downimg[5];
		h.script._player.attack();
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{
		// With auto-play on, a release is ignored, so the pressed sprite and attack_on keep their
		// values.
		if (h.script._player.canAutoPlay)
		{
			return;
		}
		h.script._player.btn_move[2].GetComponent<Image>().sprite = h.script._player.btn_move_downimg[4];
		h.script._world.attack_on = 0;
	}
}
