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
		Vector3 position = h.script._player.atk_spot.transform.position;
		base.gameObject.transform.position = position;
		base.Invoke("Destroy", 0.97f);
	}

	private void Destroy()
	{
		h.script._objPool.Free(base.gameObject);
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}
}
