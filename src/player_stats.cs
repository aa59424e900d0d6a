/*
 * Stores the player's level, experience, skill points and per-skill levels, and keeps their texts
 * and gauges in step. btn_stats_up spends 3 level points to add 1.9 experience to one skill, and
 * skilllevel_up turns each 10 experience into a skill level. check_player_stats and
 * check_player_level refresh the UI and save through the world after each change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;

public class player_stats : MonoBehaviour
{
	[System.Serializable]
	public class player_stats_arr
	{
		public string name;

		public int player_skilllevel;

		public int max_skilllevel;

		public float player_skillexp;

		public Text text_skilllevel;

		public Image gage_skillexp;

		public GameObject max;
	}

	[SerializeField]
	public player_stats_arr[] player_arr;

	public int level_point;

	public Text text_level_point;

	public int atk_plus_onoff;

	public GameObject atk_on_object;

	public Text text_atk_plustime;

	public int atk_plustime;

	public int player_level;

	public Text text_player_level;

	public GameObject icon_levelup;

	public float player_exp;

	public Image gage_player_exp;

	public float player_atk;

	public float player_def;

	public float player_speed;

	public float atklevelplus;

	public float hplevelplus;

	[HideInInspector]
	public float itemeffect_atk;

	[HideInInspector]
	public float itemeffect_speed;

	[HideInInspector]
	public bool itemeffect_exp;

	[HideInInspector]
	public bool itemeffect_fevertime;

	[HideInInspector]
	public bool itemeffect_helth;

	[HideInInspector]
	public bool itemeffect_masic;

	[HideInInspector]
	public bool itemeffect_bat;

	public float speedlevelplus;

	[HideInInspector]
	public float speed_down;

	private AudioSource Audio_effect;

	public AudioClip[] sound_effect;

	public int randomint (int a, int b) 
	{
		int randomint = Random.Range (a, b);
		return randomint;
	}

	public float randomfloat (float a, float b) 
	{
		float randomfloat = Random.Range (a, b);
		return randomfloat;
	}

	public void effectsound_play (int a)
	{
		GetComponent<AudioSource>().PlayOneShot (sound_effect[a], 1.0F);
	}

	public void btn_stats_up (int a) 
	{
		if (player_arr [a].player_skilllevel < player_arr [a].max_skilllevel) 
		{
			if (level_point >= 3)
			{
				level_point = level_point - 3;
				// At 1.9 per press, a level takes six presses: 6 × 1.9 = 11.4, leaving 1.4. Only
				// 10 is subtracted per call, so one press raises at most one level.
				player_arr [a].player_skillexp = player_arr [a].player_skillexp + 1.9f;
				skilllevel_up (a);
				check_player_stats ();
			} 
			else 
			{
                h.script._world.effect_systemtext(4);
			}
		}
	}

	void skilllevel_up (int b)
	{
		if (player_arr[b].player_skillexp >= 10)
		{
			player_arr[b].player_skillexp = player_arr[b].player_skillexp - 10;
			player_arr[b].player_skilllevel++;
            h.script._world.effect(8);
            h.script._world.check_stats_info();
		} 
		else 
		{
            h.script._world.sound_play(14);
		}
	}

	public void check_player_stats () 
	{
		for (int i = 0; i < player_arr.Length; i++)
		{
			if (player_arr [i].player_skilllevel < player_arr [i].max_skilllevel) 
			{
				player_arr [i].text_skilllevel.text = System.String.Format (
					"<color=#4BCBFFFF>{0}</color>", player_arr [i].player_skilllevel);
				// The fill is experience × 0.1 because 10 experience makes one level.
				player_arr [i].gage_skillexp.fillAmount = player_arr [i].player_skillexp * 0.1f;
			} 
			else 
			{
				player_arr [i].text_skilllevel.text = System.String.Format (
					"<color=#F3E6D5FF>{0}</color>", player_arr [i].player_skilllevel);
				player_arr [i].gage_skillexp.fillAmount = 1;
				player_arr [i].max.SetActive (true);
			}
		}
		text_level_point.text = level_point.ToString ();
		check_icon_levelup ();
        h.script._world.Save_playerdata();
	}

	public void check_player_level ()
	{
		// The threshold is 3 + level × 3.6; for example, level 5 needs 21 experience. At most one
		// level is gained per call, and level_up drops any excess by resetting experience to 0.
		if (player_exp >= 3 + (player_level * 3.6f)) 
		{
			level_up ();
		}
		gage_player_exp.fillAmount = player_exp / (3 + (player_level * 3.6f));
		text_player_level.text = player_level.ToString ();
        h.script._battle.battle_lv_text[0].text = player_level.ToString();
        check_icon_levelup ();
        h.script._world.Save_playerdata();
	}

	void level_up ()
	{
        h.script._world.effect_level();
		player_exp = 0;
		player_level++;
		// Each level grants 10 points, enough for three skill presses with 1 left over.
		level_point = level_point + 10;
        h.script._quest.quest_plus (19, 1);
	}

	public void check_atkplus ()
	{
		// Shows the remaining boost time while atk_plustime is at least 1. Otherwise it turns the
		// attack boost off and refreshes the stats info.
		if (atk_plustime >= 1) 
		{
			text_atk_plustime.text = string.Format("{0}", h.script._world.timestring_return (atk_plustime));
		}
		else
		{
            atk_plus_onoff = 0;
            h.script._world.check_stats_info();
		}
	}

	void check_icon_levelup ()
	{
		// The icon appears once there are enough points for one skill press, which costs 3.
		if (level_point >= 3) 
		{
			icon_levelup.SetActive(true);
		} 
		else 
		{
			icon_levelup.SetActive(false);
		}
	}
}
