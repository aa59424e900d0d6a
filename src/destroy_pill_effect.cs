/*
 * Pooled popup for the pill machine: when enabled it draws the payout for the machine's current
 * level as two digit sprites at the attack spot, then frees itself after 0.97 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class destroy_pill_effect : MonoBehaviour
{
	public GameObject[] num;

	private void OnEnable()
	{
		// "00" pads single digits, so 7 gives '0','7'; only the first two characters are drawn.
		char[] digits = h.script._all_stats.machine_arr[1].num[h.script._world.machine_level[1]].ToString("00").ToCharArray();
		num[0].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(digits[0].ToString())];
		num[1].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(digits[1].ToString())];
		gameObject.transform.position = h.script._player.atk_spot.transform.position;
		Invoke("Destroy", 0.97f);
	}

	private void Destroy()
	{
		h.script._objPool.Free(gameObject);
	}

	private void OnDisable()
	{
		CancelInvoke();
	}
}
