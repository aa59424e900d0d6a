/*
 * Pooled popup that shows the gold from one coin-machine hit as digit sprites at the attack spot,
 * then returns itself to the pool after 0.97 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class destroy_gold_effect : MonoBehaviour
{
	public GameObject[] num;

	private void OnEnable()
	{
		// ToString("000") pads to three characters, so 45 gives '0','4','5'; each character's
		// digit value indexes num_image.
		char[] digits = h.script._all_stats.machine_arr[0].num[h.script._world.machine_level[0]].ToString("000").ToCharArray();
		for (int i = 0; i < digits.Length; i++)
		{
			num[i].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(digits[i].ToString())];
		}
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
