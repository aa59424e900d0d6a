/*
 * Pooled effect that moves to the attack spot when enabled and frees itself back to the pool after
 * 0.97 seconds; being disabled cancels the pending free.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class destroy_object : MonoBehaviour
{
	private void OnEnable()
	{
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
