/*
 * The game world every script reports to: money, health, inventory, machines, the zombie and its
 * collection, the UI panels and effects of the game scene, and the saves of all of them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// check_moneyData, check_PlayerhelthData, check_inven and check_pocket each redraw their part of
/// the UI and then call Save_playerdata. Other scripts therefore commit a change by setting a field
/// and calling the matching check method.
/// </summary>
public class world_stats : MonoBehaviour
{
	//재화
	public long gold;

	public int dia;

	public int drug;

	public Text text_gold;

	public Text text_dia;

	public Text text_drug;

	//체력, 좀비 배고픔/목마름, 발전기
	public float player_HP = 120f;

	public float zombie_food = 100f;

	public float zombie_water = 100f;

	/// <summary>
	/// Only clamped at zero; there is no upper bound.
	/// </summary>
	public float generator;

	public Image gage_player_HP;

	public Text text_player_HP;

	public Image gage_zombie_food;

	public Image gage_zombie_water;

	public Text text_generator;

	//인벤토리
	public float player_weight;

	public Text text_weight;

	public Image gage_weight;

	public long tmp_all_sellprice;

	public Text text_sellprice;

	public int buy_pocket_sheet_data;

	//UI 패널 (0 ~ 48), NPC 대화 패널 (0 ~ 16)
	public GameObject[] ui_arr;

	public GameObject[] ui_sub_arr;

	public GameObject panel_loading;

	public bool isPurchasing;

	public static bool isDiary;

	//이펙트 (0 ~ 8), 시스템 메시지 (0 ~ 40)
	public GameObject[] effect_arr;

	public GameObject[] systemtext_arr;

	public GameObject effect_success_object;

	public GameObject effect_yum_object;

	public GameObject effect_damage_object;

	public GameObject effect_level_object;

	public GameObject effect_refresh_object;

	public GameObject effect_complete_object;

	//사운드: 효과음 (0 ~ 17), 메뉴 열기/닫기, NPC 대화 (패널 번호)
	public AudioClip[] sound_effect;

	public AudioClip[] sound_menu;

	public AudioClip[] sound_talk;

	//월드 상태
	public int use_cart;

	/// <summary>
	/// Each entry ranges from 0 to 9, and 9 is the maximum. The value indexes machine_upgrade_arr
	/// and machine_arr[a].num, and check_machine also reads num[level + 1], so num needs at least
	/// ten entries.
	/// </summary>
	public int[] machine_level = new int[3];

	/// <summary>
	/// Index of the minimap_mark that check_minimee shows.
	/// </summary>
	public int playerGPS = 22;

	public int playerGPS_target;

	public GameObject[] minimap_mark;

	public int safe_broke;

	public int time_stats;

	public int attack_on;

	/// <summary>
	/// When set to 1, Update counts attack_time and then clears it back to 0.
	/// </summary>
	public int chr_attackstop;

	public float attack_time = 0.3f;

	public float chr_movestats;

	/// <summary>
	/// Fraction of cart capacity in use, kept between 0 and 1 by check_weight.
	/// </summary>
	public float trash_stauts;

	public int cameralimit_stats;

	public bool fever_onoff;

	public float fever_time = 30f;

	public float fever_time_item = 60f;

	public GameObject fever_object;

	/// <summary>
	/// Entry 0 selects the zombie_condition_arr object that is shown. The value 8 makes
	/// check_inven_button show revive instead of feed.
	/// </summary>
	public int[] zombie_stats = new int[1];

	public GameObject[] zombie_condition_arr;

	/// <summary>
	/// Holds 1 while the zombie_change coroutine waits, and 0 once it finishes.
	/// </summary>
	public int zombie_change_ing;

	public int zombie_change_group;

	public float zombie_change_time = 10f;

	public GameObject[] vaccine_effect_arr;

	public Image image_change_result;

	public Text text_change_result;

	/// <summary>
	/// Number of vaccine changes per zombie group. Load_playerdata recreates it with one entry per
	/// group.
	/// </summary>
	public int[] each_achieve;

	public long Interval;

	/// <summary>
	/// Read from plain PlayerPrefs, not from SecurityPlayerPrefs.
	/// </summary>
	public int IsShowDrinkBtn;

	public GameObject drinkbtn;

	public Sprite[] num_image;

	public Sprite[] object_hpbar_frame;

	public GameObject[] itemget_object;

	public Text[] itemget_text;

	public GameObject actionbutton_icon;

	public Sprite[] action_icon;

	public GameObject[] autoplayhint;

	public GameObject npc_buy_food_boy;

	public GameObject npc_coin_to_gems;

	//인벤 버튼 (아이템 / 좀비 돌보기)
	public GameObject btn_item_group;

	public GameObject btn_feed;

	public GameObject btn_revive;

	//스탯 정보
	public Text text_stats_atk;

	public Text text_stats_def;

	public Text text_stats_speed;

	public Text text_stats_hp;

	//주사위 게임
	public Text text_dice;

	private float attack_timer;

	public bool IsInFever
	{
		get
		{
			return fever_onoff;
		}
	}

	//초기 세팅
	private void Start()
	{
		// The three loads must run before any check method, because several check methods save.
		// Saving first would overwrite the stored values with the inspector defaults. Loading
		// first also gives max_HP the saved skill levels.
		Load_playerdata();
		Load_questdata();
		Load_machinedata();
		singletone.Instance.Check_time_GM();
		IsShowDrinkBtn = PlayerPrefs.GetInt("showdrink", 0);
		drinkbtn.SetActive(IsShowDrinkBtn == 1);
		h.script._tuto.Load_tuto_completed();
		h.script._tuto.check_tutorial();
		h.script._quest.check_all_quest();
		h.script._player_stats.check_player_stats();
		h.script._player_stats.check_player_level();
		check_moneyData();
		check_PlayerhelthData();
		check_inven();
		check_pocket();
		check_invenprice();
		check_cart();
		check_machine();
		check_minimee();
		check_stats_info();
		check_zombie_stats();
		InitLocksAndTujian();
	}

	//공격 후 다시 움직이기
	private void Update()
	{
		if (chr_attackstop.Equals(1))
		{
			// The timer only advances while chr_attackstop is 1. With attack_time at 0.3 it resets
			// after about 18 frames at 60 fps.
			attack_timer += Time.deltaTime;
			if (attack_timer >= attack_time)
			{
				attack_timer = 0f;
				chr_attackstop = 0;
			}
		}
	}

	private void OnApplicationQuit()
	{
		singletone.Instance.Check_lasttime_GM();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// The time is recorded on pause as well as on quit, so it is also stored when the app
			// is sent to the background rather than closed.
			singletone.Instance.Check_lasttime_GM();
		}
	}

	//---------------- 재화 / 체력

	public void check_moneyData()
	{
		text_gold.text = Currency.currency(gold);
		text_dia.text = Currency.currency(dia);
		text_drug.text = Currency.currency(drug);
		// Every currency redraw also saves, so a currency change is stored immediately.
		Save_playerdata();
	}

	private float max_HP()
	{
		// The base of 120 grows with the skill level of player_arr[0]. For example, skill level 3
		// with hplevelplus 10 gives 120 + 30 = 150.
		return 120f + (float)h.script._player_stats.player_arr[0].player_skilllevel * h.script._player_stats.hplevelplus;
	}

	public void check_PlayerhelthData()
	{
		// Values are clamped before they are drawn, so a lower maximum also cuts current HP. Food
		// and water stay in the range 0 to 100.
		player_HP = Mathf.Clamp(player_HP, 0f, max_HP());
		zombie_food = Mathf.Clamp(zombie_food, 0f, 100f);
		zombie_water = Mathf.Clamp(zombie_water, 0f, 100f);
		generator = Mathf.Max(generator, 0f);
		gage_player_HP.fillAmount = player_HP / max_HP();
		// The cast truncates, so 149.7 of 150 shows as "149/150".
		text_player_HP.text = string.Format("{0}/{1}", (int)player_HP, (int)max_HP());
		gage_zombie_food.fillAmount = zombie_food / 100f;
		gage_zombie_water.fillAmount = zombie_water / 100f;
		text_generator.text = Currency.currency((int)generator);
		Save_playerdata();
	}

	//---------------- 인벤토리

	//기계의 현재 레벨 재료인가
	private bool is_material(int item)
	{
		// An item counts as a material if any machine below level 9 needs it as item0 or item1 at
		// its current level. Maxed machines need nothing.
		for (int x = 0; x < machine_level.Length; x++)
		{
			if (machine_level[x] < 9 && (item.Equals(h.script._all_stats.machine_upgrade_arr[machine_level[x]].item0) || item.Equals(h.script._all_stats.machine_upgrade_arr[machine_level[x]].item1)))
			{
				return true;
			}
		}
		return false;
	}

	public void check_inven()
	{
		inven_stats.inven[] inven = h.script._inven_stats.inven_arr;
		for (int i = 0; i < inven.Length; i++)
		{
			// A slot whose count has fallen to zero or below is emptied. A used slot therefore
			// never shows a count of 0.
			if (inven[i].item_num <= 0)
			{
				inven[i].stats = 0;
				inven[i].item_num = 0;
			}
			bool used = inven[i].stats.Equals(1);
			inven[i].inven_object.SetActive(used);
			inven[i].inven_num_object.SetActive(used);
			if (used)
			{
				all_stats.source_stats source = h.script._all_stats.source_arr[inven[i].item];
				// Current upgrade materials are shown with the sprite_up variant.
				inven[i].inven_object.GetComponent<Image>().sprite = is_material(inven[i].item) ? source.sprite_up : source.sprite;
				inven[i].inven_num_text.text = Currency.currency(inven[i].item_num);
			}
		}
		//판매 금액 표시만 갱신 (tmp_all_sellprice는 판매 버튼이 정함)
		text_sellprice.text = Currency.currency(price(false));
		Save_playerdata();
	}

	public void check_pocket()
	{
		inven_stats.pocket[] pocket = h.script._inven_stats.pocket_arr;
		for (int i = 0; i < pocket.Length; i++)
		{
			pocket[i].pocket_object.SetActive(pocket[i].stats.Equals(1));
			if (pocket[i].stats.Equals(1))
			{
				pocket[i].pocket_object.GetComponent<Image>().sprite = h.script._all_stats.item_arr[pocket[i].item].sprite;
			}
		}
		//마법 상점 물건 (21 ~ 27)은 주머니에 있는 동안 효과
		player_stats ps = h.script._player_stats;
		all_stats.item_stats[] item = h.script._all_stats.item_arr;
		// Attack and speed take the item's effect value, or 0 when it is not carried. The other
		// five items only set on/off flags.
		ps.itemeffect_atk = carried(21) ? item[21].effect : 0f;
		ps.itemeffect_speed = carried(22) ? item[22].effect : 0f;
		ps.itemeffect_exp = carried(23);
		ps.itemeffect_fevertime = carried(24);
		ps.itemeffect_helth = carried(25);
		ps.itemeffect_masic = carried(26);
		ps.itemeffect_bat = carried(27);
		check_weight();
		Save_playerdata();
	}

	private bool carried(int item)
	{
		// The first match is enough, so carrying the same item twice counts once.
		foreach (inven_stats.pocket slot in h.script._inven_stats.pocket_arr)
		{
			if (slot.stats.Equals(1) && slot.item.Equals(item))
			{
				return true;
			}
		}
		return false;
	}

	public void check_weight()
	{
		// Inventory slots add weight times count, and each used pocket slot adds its item's weight
		// once. For example, 3 items of weight 2 plus a pocket item of 5 gives 11. Against a cart
		// of 20 that shows "11/20" with the gauge at 0.55.
		player_weight = 0f;
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr)
		{
			if (slot.stats.Equals(1))
			{
				player_weight += h.script._all_stats.source_arr[slot.item].weight * slot.item_num;
			}
		}
		foreach (inven_stats.pocket slot in h.script._inven_stats.pocket_arr)
		{
			if (slot.stats.Equals(1))
			{
				player_weight += h.script._all_stats.item_arr[slot.item].weight;
			}
		}
		float capacity = h.script._all_stats.cart_arr[use_cart].weight;
		text_weight.text = string.Format("{0:0}/{1:0}", player_weight, capacity);
		gage_weight.fillAmount = player_weight / capacity;
		trash_stauts = Mathf.Clamp01(player_weight / capacity);
		//무거우면 느려짐
		h.script._player_stats.speed_down = player_weight < capacity ? 1f : 0.5f;
	}

	//안 쓰는 물건 (재료 아닌 것: 스프라이트 이름 11자가 아닌 것)
	private bool is_unUseful(inven_stats.inven slot)
	{
		// This reads the sprite check_inven last assigned. check_inven must run after inventory
		// changes for the result to match the current items.
		return slot.inven_object.GetComponent<Image>().sprite.name.Length != 11;
	}

	private long price(bool unUseful_only)
	{
		// Each price is cast to long before multiplying, so large counts do not overflow int. For
		// example, 250 times 40 adds 10,000.
		long sum = 0L;
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr)
		{
			if (slot.stats.Equals(1) && (!unUseful_only || is_unUseful(slot)))
			{
				sum += (long)h.script._all_stats.source_arr[slot.item].sell_price * slot.item_num;
			}
		}
		return sum;
	}

	private void sum_price(bool unUseful_only)
	{
		// Unlike check_inven, this also stores the total that the sell button uses.
		tmp_all_sellprice = price(unUseful_only);
		text_sellprice.text = Currency.currency(tmp_all_sellprice);
	}

	public void check_invenprice()
	{
		sum_price(false);
	}

	public void check_inventprice_unUseful()
	{
		sum_price(true);
	}

	private void clear_slots(bool unUseful_only)
	{
		foreach (inven_stats.inven slot in h.script._inven_stats.inven_arr)
		{
			if (slot.stats.Equals(1) && (!unUseful_only || is_unUseful(slot)))
			{
				slot.stats = 0;
				slot.item_num = 0;
			}
		}
		// check_inven does not recompute weight, so check_weight follows it.
		check_inven();
		check_weight();
	}

	public void clear_inven()
	{
		clear_slots(false);
	}

	public void clear_inven_unUseful()
	{
		clear_slots(true);
	}

	public void drop_inven(int slot)
	{
		// Slots 0 to 29 address inven_arr and 30 and above address pocket_arr, so slot 32 is
		// pocket 2. A pocket slot keeps its item id, which is ignored once stats is 0.
		if (slot < 30)
		{
			h.script._inven_stats.inven_arr[slot].stats = 0;
			h.script._inven_stats.inven_arr[slot].item_num = 0;
		}
		else
		{
			h.script._inven_stats.pocket_arr[slot - 30].stats = 0;
		}
		h.script._store_stats.frame_drop.SetActive(false);
		check_inven();
		check_pocket();
		check_invenprice();
	}

	public void check_inven_button(int mode)
	{
		// Mode 0 shows the item buttons. Mode 1 shows feed, or revive when zombie_stats[0] is 8.
		btn_item_group.SetActive(mode.Equals(0));
		btn_feed.SetActive(mode.Equals(1) && !zombie_stats[0].Equals(8));
		btn_revive.SetActive(mode.Equals(1) && zombie_stats[0].Equals(8));
	}

	//---------------- 패널

	public void ui_enter(int a)
	{
		ui_arr[a].SetActive(true);
	}

	public void ui_exit(int a)
	{
		ui_arr[a].SetActive(false);
	}

	public void ui_enter_with_sound(int a)
	{
		play(sound_menu[0]);
		ui_enter(a);
	}

	public void ui_exit_with_sound(int a)
	{
		play(sound_menu[1]);
		ui_exit(a);
	}

	public void ui_enter_with_talk(int a)
	{
		// The talk clip is chosen by the same number as the panel.
		play(sound_talk[a]);
		ui_enter(a);
	}

	public void ui_sub_enter(int a)
	{
		// Only the sub-panel at index a stays active; an index outside the array hides them all.
		for (int i = 0; i < ui_sub_arr.Length; i++)
		{
			ui_sub_arr[i].SetActive(i.Equals(a));
		}
	}

	public void ui_clear()
	{
		foreach (GameObject panel in ui_arr)
		{
			panel.SetActive(false);
		}
		foreach (GameObject panel in ui_sub_arr)
		{
			panel.SetActive(false);
		}
	}

	public void HideLoadingPanel()
	{
		panel_loading.SetActive(false);
	}

	public void SetBuyFoodBoyState(bool state)
	{
		npc_buy_food_boy.SetActive(state);
	}

	public void SetCoinsNpcState(bool state)
	{
		npc_coin_to_gems.SetActive(state);
	}

	//---------------- 이펙트 / 사운드

	//이펙트 다시 재생
	private void restart(GameObject target)
	{
		// Turning the object off and on in the same frame runs its enable logic again, so an
		// effect that is still showing restarts from the beginning.
		target.SetActive(false);
		target.SetActive(true);
	}

	public void effect(int a)
	{
		restart(effect_arr[a]);
	}

	public void effect_systemtext(int a)
	{
		// All system messages are hidden first, so only one is ever visible.
		foreach (GameObject text in systemtext_arr)
		{
			text.SetActive(false);
		}
		restart(systemtext_arr[a]);
	}

	public void effect_success()
	{
		restart(effect_success_object);
	}

	public void effect_yum()
	{
		restart(effect_yum_object);
	}

	public void effect_damage()
	{
		restart(effect_damage_object);
	}

	public void effect_level()
	{
		restart(effect_level_object);
	}

	public void effect_refresh()
	{
		restart(effect_refresh_object);
	}

	public void effect_complete()
	{
		restart(effect_complete_object);
	}

	private void play(AudioClip clip)
	{
		//1이면 효과음 끔
		if (!singletone.Instance.effect_sound_onoff.Equals(1))
		{
			// PlayOneShot on this object's AudioSource lets sounds overlap instead of cutting each
			// other off.
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	public void sound_play(int a)
	{
		play(sound_effect[a]);
	}

	//---------------- 화면 갱신

	public void check_cart()
	{
		GameObject[] cart = h.script._player.cart_object;
		for (int i = 0; i < cart.Length; i++)
		{
			// Only the cart at index use_cart stays visible. Its capacity changes, so the weight
			// is recomputed.
			cart[i].SetActive(i.Equals(use_cart));
		}
		h.script._player.cart_set();
		check_weight();
	}

	public void check_machine()
	{
		all_stats stats = h.script._all_stats;
		for (int a = 0; a < stats.machine_ui_arr.Length; a++)
		{
			all_stats.machine_ui ui = stats.machine_ui_arr[a];
			int level = machine_level[a];
			// Levels are stored from 0 and shown from 1.
			ui.level.text = (level + 1).ToString();
			ui.current_effect.text = Currency.currency(stats.machine_arr[a].num[level]);
			bool max = level >= 9;
			// At level 9 the next effect reads "MAX" and the material gauges are hidden. Below
			// that, progress is a float ratio, so 3 of 10 fills 0.3.
			ui.next_effect.text = max ? "MAX" : Currency.currency(stats.machine_arr[a].num[level + 1]);
			ui.item0.SetActive(!max);
			ui.item1.SetActive(!max);
			if (!max)
			{
				all_stats.machine_upgrade upgrade = stats.machine_upgrade_arr[level];
				ui.gage_item0.fillAmount = (float)stats.machine_arr[a].item0_now / upgrade.item0_max;
				ui.text_item0_now.text = string.Format("{0}/{1}", stats.machine_arr[a].item0_now, upgrade.item0_max);
				ui.gage_item1.fillAmount = (float)stats.machine_arr[a].item1_now / upgrade.item1_max;
				ui.text_item1_now.text = string.Format("{0}/{1}", stats.machine_arr[a].item1_now, upgrade.item1_max);
			}
		}
	}

	public void check_minimee()
	{
		for (int i = 0; i < minimap_mark.Length; i++)
		{
			minimap_mark[i].SetActive(i.Equals(playerGPS));
		}
	}

	public void check_stats_info()
	{
		player_stats ps = h.script._player_stats;
		// Attack adds the skill level of player_arr[1] times atklevelplus and the carried item's
		// effect. Speed uses player_arr[2] and speedlevelplus in the same way.
		text_stats_atk.text = (ps.player_atk + ps.player_arr[1].player_skilllevel * ps.atklevelplus + ps.itemeffect_atk).ToString("0.#");
		text_stats_def.text = ps.player_def.ToString("0.#");
		text_stats_speed.text = (ps.player_speed + ps.itemeffect_speed + ps.player_arr[2].player_skilllevel * ps.speedlevelplus).ToString("0.##");
		text_stats_hp.text = max_HP().ToString("0");
		ps.atk_on_object.SetActive(ps.atk_plus_onoff.Equals(1));
		// Max HP may have changed with the skill levels, so health is redrawn and clamped again.
		check_PlayerhelthData();
	}

	public void check_zombie_stats()
	{
		for (int i = 0; i < zombie_condition_arr.Length; i++)
		{
			zombie_condition_arr[i].SetActive(i.Equals(zombie_stats[0]));
		}
	}

	public string timestring_return(int seconds)
	{
		return ROHelper.ConvertTimeToStrMS(seconds);
	}

	//도감
	public void InitLocksAndTujian()
	{
		foreach (all_stats.zombie_group group in h.script._all_stats.zombie_group_arr)
		{
			foreach (all_stats.zombie_stats zombie in group.zombie_group_arr)
			{
				// The sprite is set even for locked zombies, so it is already in place once open
				// becomes 1. Locked names show "???".
				zombie.image.SetActive(zombie.open.Equals(1));
				zombie.image.GetComponent<Image>().sprite = zombie.sprite;
				zombie.text_name.text = zombie.open.Equals(1) ? zombie.name : "???";
			}
		}
	}

	//---------------- 피버 / 백신

	//인자는 쓰지 않음 (늘 false)
	public void start_fever(bool a)
	{
		fever_onoff = true;
		fever_object.SetActive(true);
		// Cancelling first restarts the timer, so starting fever during fever resets it to the
		// full length instead of stacking. The length is 60 s with item 24 carried, otherwise 30
		// s.
		CancelInvoke("end_fever");
		Invoke("end_fever", h.script._player_stats.itemeffect_fevertime ? fever_time_item : fever_time);
	}

	private void end_fever()
	{
		fever_onoff = false;
		fever_object.SetActive(false);
	}

	public void start_zombie_change(int group)
	{
		zombie_change_ing = 1;
		zombie_change_group = group;
		StartCoroutine(zombie_change(group));
		// Tutorial step 4 completes when the change starts; step 5 completes when the coroutine
		// ends.
		tuto_step_done(4);
	}

	//튜토리얼 4: 백신 만들기, 5: 변신 결과 보기 (다른 곳에서는 완료되지 않음)
	private void tuto_step_done(int step)
	{
		// Only the current tutorial step can be completed here. A different step number does
		// nothing.
		if (singletone.Instance.On_tutorial.Equals(step))
		{
			h.script._tuto.tutorial_arr[step].tuto_completed = 1;
			effect_success();
			h.script._tuto.check_tutorial();
		}
	}

	private IEnumerator zombie_change(int group)
	{
		yield return new WaitForSeconds(zombie_change_time);
		all_stats.zombie_stats[] zombies = h.script._all_stats.zombie_group_arr[group].zombie_group_arr;
		// The integer Random.Range excludes its upper bound, so every zombie in the group is
		// equally likely, including ones already opened.
		all_stats.zombie_stats zombie = zombies[Random.Range(0, zombies.Length)];
		zombie.open = 1;
		each_achieve[group]++;
		image_change_result.sprite = zombie.sprite;
		text_change_result.text = zombie.name;
		vaccine_effect_arr[group].SetActive(false);
		InitLocksAndTujian();
		ui_enter(31);
		effect_complete();
		zombie_change_ing = 0;
		// Saving here keeps the newly opened zombie and the achievement count.
		Save_playerdata();
		tuto_step_done(5);
	}

	public void vaccine_effect_color(int group)
	{
		for (int i = 0; i < vaccine_effect_arr.Length; i++)
		{
			vaccine_effect_arr[i].SetActive(i.Equals(group));
		}
	}

	//주사위 결과: 4 이상이면 건 돈만큼 얻고, 아니면 잃는다
	public void cookie_result_event()
	{
		long price = h.script._all_stats.cookie_price_arr[h.script._store_stats.target_num_cookie];
		// The dice gives 1 to 6, and 4, 5 or 6 win, which is an even chance. With a price of
		// 1,000, gold goes up or down by 1,000.
		int dice = Random.Range(1, 7);
		text_dice.text = dice.ToString();
		if (dice >= 4)
		{
			gold += price;
			effect(5);
			sound_play(11);
		}
		else
		{
			gold -= price;
		}
		check_moneyData();
	}

	//---------------- 결제 / 쿠폰

	private void add_dia(int reward)
	{
		// Each purchase or code callback adds its fixed amount through here, which redraws, saves
		// and plays effect 6.
		dia += reward;
		check_moneyData();
		effect(6);
	}

	public void BuyDia200CallBack()
	{
		add_dia(200);
	}

	public void BuyDia3000CallBack()
	{
		add_dia(3000);
	}

	public void GetOneDollarGiftCallBack()
	{
		add_dia(100);
	}

	public void GetSixDollarGiftCallBack()
	{
		add_dia(600);
	}

	public void GetSixtyDollarGiftCallBack()
	{
		add_dia(6000);
	}

	public void RedeemCodeCallBack()
	{
		add_dia(50);
	}

	//---------------- 저장 (a,b,c 형식)

	private void save_list(string key, int count, System.Func<int, object> value)
	{
		string[] list = new string[count];
		for (int i = 0; i < count; i++)
		{
			// The invariant culture writes floats with a "." rather than a ",", which would break
			// the split on load. For example, values 1, 0 and 3 are saved as "1,0,3".
			list[i] = System.Convert.ToString(value(i), CultureInfo.InvariantCulture);
		}
		SecurityPlayerPrefs.SetString(key, string.Join(",", list));
	}

	//저장된 값이 없으면 지금 값 그대로
	private void load_list(string key, int count, System.Action<int, string> set)
	{
		// A missing key gives "", which splits into one empty entry that is skipped, so the fields
		// keep their current values. A stored "5,,2" sets entries 0 and 2 only. Entries beyond
		// count are ignored.
		string[] str = SecurityPlayerPrefs.GetString(key, "").Split(',');
		for (int i = 0; i < count && i < str.Length; i++)
		{
			if (str[i].Length > 0)
			{
				set(i, str[i]);
			}
		}
	}

	private static float to_float(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	private static string to_text(float f)
	{
		return f.ToString(CultureInfo.InvariantCulture);
	}

	public void Save_playerdata()
	{
		player_stats ps = h.script._player_stats;
		inven_stats.inven[] inven = h.script._inven_stats.inven_arr;
		inven_stats.pocket[] pocket = h.script._inven_stats.pocket_arr;
		// Each save writes every key and then calls Save once at the end. The keys and their order
		// must match Load_playerdata.
		SecurityPlayerPrefs.SetString("Gold", gold.ToString());
		SecurityPlayerPrefs.SetString("Dia", dia.ToString());
		SecurityPlayerPrefs.SetString("Drug", drug.ToString());
		SecurityPlayerPrefs.SetString("Player_level", ps.player_level.ToString());
		SecurityPlayerPrefs.SetString("Player_exp", to_text(ps.player_exp));
		SecurityPlayerPrefs.SetString("Level_point", ps.level_point.ToString());
		save_list("Skill_level", ps.player_arr.Length, i => ps.player_arr[i].player_skilllevel);
		save_list("Skill_exp", ps.player_arr.Length, i => ps.player_arr[i].player_skillexp);
		save_list("Cart_get", h.script._all_stats.cart_arr.Length, i => h.script._all_stats.cart_arr[i].get);
		SecurityPlayerPrefs.SetString("Use_cart", use_cart.ToString());
		save_list("Inven_stats", inven.Length, i => inven[i].stats);
		save_list("Inven_item", inven.Length, i => inven[i].item);
		save_list("Inven_num", inven.Length, i => inven[i].item_num);
		save_list("Pocket_stats", pocket.Length, i => pocket[i].stats);
		save_list("Pocket_item", pocket.Length, i => pocket[i].item);
		SecurityPlayerPrefs.SetString("Pocket_sheet", buy_pocket_sheet_data.ToString());
		SecurityPlayerPrefs.SetString("Player_HP", to_text(player_HP));
		SecurityPlayerPrefs.SetString("Zombie_food", to_text(zombie_food));
		SecurityPlayerPrefs.SetString("Zombie_water", to_text(zombie_water));
		SecurityPlayerPrefs.SetString("Generator", to_text(generator));
		save_list("Zombie_stats", zombie_stats.Length, i => zombie_stats[i]);
		save_list("Each_achieve", each_achieve.Length, i => each_achieve[i]);
		// Open flags are stored in flattened group order, so reordering the zombie data would
		// shift which zombie each saved flag belongs to.
		List<all_stats.zombie_stats> zombies = all_zombies();
		save_list("Zombie_open", zombies.Count, i => zombies[i].open);
		SecurityPlayerPrefs.Save();
	}

	private void Load_playerdata()
	{
		player_stats ps = h.script._player_stats;
		inven_stats.inven[] inven = h.script._inven_stats.inven_arr;
		inven_stats.pocket[] pocket = h.script._inven_stats.pocket_arr;
		// The current value is the default, so a missing or undecryptable entry leaves the field
		// as it is. An entry that decrypts but does not parse makes Parse throw.
		gold = long.Parse(SecurityPlayerPrefs.GetString("Gold", gold.ToString()));
		dia = int.Parse(SecurityPlayerPrefs.GetString("Dia", dia.ToString()));
		drug = int.Parse(SecurityPlayerPrefs.GetString("Drug", drug.ToString()));
		ps.player_level = int.Parse(SecurityPlayerPrefs.GetString("Player_level", ps.player_level.ToString()));
		ps.player_exp = to_float(SecurityPlayerPrefs.GetString("Player_exp", to_text(ps.player_exp)));
		ps.level_point = int.Parse(SecurityPlayerPrefs.GetString("Level_point", ps.level_point.ToString()));
		load_list("Skill_level", ps.player_arr.Length, (i, s) => ps.player_arr[i].player_skilllevel = int.Parse(s));
		load_list("Skill_exp", ps.player_arr.Length, (i, s) => ps.player_arr[i].player_skillexp = to_float(s));
		load_list("Cart_get", h.script._all_stats.cart_arr.Length, (i, s) => h.script._all_stats.cart_arr[i].get = int.Parse(s));
		use_cart = int.Parse(SecurityPlayerPrefs.GetString("Use_cart", use_cart.ToString()));
		load_list("Inven_stats", inven.Length, (i, s) => inven[i].stats = int.Parse(s));
		load_list("Inven_item", inven.Length, (i, s) => inven[i].item = int.Parse(s));
		load_list("Inven_num", inven.Length, (i, s) => inven[i].item_num = int.Parse(s));
		load_list("Pocket_stats", pocket.Length, (i, s) => pocket[i].stats = int.Parse(s));
		load_list("Pocket_item", pocket.Length, (i, s) => pocket[i].item = int.Parse(s));
		buy_pocket_sheet_data = int.Parse(SecurityPlayerPrefs.GetString("Pocket_sheet", buy_pocket_sheet_data.ToString()));
		player_HP = to_float(SecurityPlayerPrefs.GetString("Player_HP", to_text(player_HP)));
		zombie_food = to_float(SecurityPlayerPrefs.GetString("Zombie_food", to_text(zombie_food)));
		zombie_water = to_float(SecurityPlayerPrefs.GetString("Zombie_water", to_text(zombie_water)));
		generator = to_float(SecurityPlayerPrefs.GetString("Generator", to_text(generator)));
		load_list("Zombie_stats", zombie_stats.Length, (i, s) => zombie_stats[i] = int.Parse(s));
		// The array is recreated with one entry per group before loading, which drops the
		// inspector values.
		each_achieve = new int[h.script._all_stats.zombie_group_arr.Length];
		load_list("Each_achieve", each_achieve.Length, (i, s) => each_achieve[i] = int.Parse(s));
		List<all_stats.zombie_stats> zombies = all_zombies();
		load_list("Zombie_open", zombies.Count, (i, s) => zombies[i].open = int.Parse(s));
	}

	private List<all_stats.zombie_stats> all_zombies()
	{
		List<all_stats.zombie_stats> list = new List<all_stats.zombie_stats>();
		foreach (all_stats.zombie_group group in h.script._all_stats.zombie_group_arr)
		{
			list.AddRange(group.zombie_group_arr);
		}
		return list;
	}

	public void Save_questdata()
	{
		quest_stats.quest[] quest = h.script._quest.quest_arr;
		save_list("Quest_stats", quest.Length, i => quest[i].stats);
		save_list("Quest_ing", quest.Length, i => quest[i].achievement_ing);
		SecurityPlayerPrefs.Save();
	}

	private void Load_questdata()
	{
		quest_stats.quest[] quest = h.script._quest.quest_arr;
		quest_stats.quest_sub[] quest_sub = h.script._quest.quest_sub_arr;
		load_list("Quest_stats", quest.Length, (i, s) => quest[i].stats = int.Parse(s));
		load_list("Quest_ing", quest.Length, (i, s) => quest[i].achievement_ing = int.Parse(s));
		load_list("Quest_sub_now", quest_sub.Length, (i, s) => quest_sub[i].now = int.Parse(s));
		load_list("Quest_sub_level", quest_sub.Length, (i, s) => quest_sub[i].level = int.Parse(s));
	}

	public void Save_machinedata()
	{
		all_stats.machine_group[] machine = h.script._all_stats.machine_arr;
		// Save_playerdata does not include machine levels or material progress, so machine changes
		// need this method to persist.
		save_list("Machine_level", machine_level.Length, i => machine_level[i]);
		save_list("Machine_item0", machine.Length, i => machine[i].item0_now);
		save_list("Machine_item1", machine.Length, i => machine[i].item1_now);
		SecurityPlayerPrefs.Save();
	}

	private void Load_machinedata()
	{
		all_stats.machine_group[] machine = h.script._all_stats.machine_arr;
		// Only as many levels are loaded as machine_level holds, which starts at three.
		load_list("Machine_level", machine_level.Length, (i, s) => machine_level[i] = int.Parse(s));
		load_list("Machine_item0", machine.Length, (i, s) => machine[i].item0_now = int.Parse(s));
		load_list("Machine_item1", machine.Length, (i, s) => machine[i].item1_now = int.Parse(s));
	}
}
