/*
 * Turns attack hits on a machine into rewards. When a collider tagged attack_col enters, it plays
 * the hit animation, adds the reward for machine_num and spawns the matching pooled popup. The
 * popup reads the same level-based amount to draw its digits.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class object_machine : MonoBehaviour
{
	public int machine_num;

	private Animator object_anim;

	public GameObject attack_effect;

	private void Start()
	{
		object_anim = gameObject.GetComponent<Animator>();
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag("attack_col"))
		{
			object_anim.SetTrigger("attack_col");
			// Machine 0 pays gold and machine 1 pays drug, each by its current level; at level 2,
			// gold grows by machine_arr[0].num[2]. Any other number adds 30 to generator and calls
			// check_PlayerhelthData.
			if (machine_num.Equals(0))
			{
				h.script._world.gold += h.script._all_stats.machine_arr[0].num[h.script._world.machine_level[0]];
				random_soundeffect();
				h.script._objPool.Get("gold_effect");
			}
			else if (machine_num.Equals(1))
			{
				h.script._world.drug += h.script._all_stats.machine_arr[1].num[h.script._world.machine_level[1]];
				random_soundeffect();
				h.script._objPool.Get("pill_effect");
			}
			else
			{
				h.script._world.generator += 30f;
				random_soundeffect();
				h.script._objPool.Get("ZHP_effect");
				h.script._world.check_PlayerhelthData();
			}
		}
		// This runs on every trigger entry, tagged or not.
		h.script._world.check_moneyData();
	}

	private void random_soundeffect()
	{
		// Range(0, 3) returns 0, 1 or 2, so sound 7 plays on about one hit in three and sound 6
		// otherwise.
		if (UnityEngine.Random.Range(0, 3).Equals(0))
		{
			h.script._player_stats.effectsound_play(7);
		}
		else
		{
			h.script._player_stats.effectsound_play(6);
		}
	}
}
