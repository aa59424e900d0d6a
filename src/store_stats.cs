/*
 * A MonoBehaviour that runs the game's shop and NPC panels: item stores, the cart shop, the status
 * upgrade, the junk shop, map teleports, vaccine making, machine upgrades, pocket-item use and NPC
 * currency trades. Each panel follows the same pattern. A click_target_* method moves the
 * selection highlight and records the chosen index in a target_num_* field, and a later buy, sell
 * or use method acts on that stored index. Gold, dia, drug, the inventory (inven_arr) and the
 * pocket (pocket_arr) are all read and changed through h.script. After each change the matching
 * check_* refresh is called, followed by feedback effects, sounds and quest progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class store_stats : MonoBehaviour
{
	/// <summary>
	/// One selectable store entry. target is the highlight object switched on when the entry is
	/// selected, and item_num indexes h.script._all_stats.item_arr to find its price and the item
	/// placed in the pocket.
	/// </summary>
	[System.Serializable]
	public class list_store
	{
		public GameObject target;

		public int item_num;
	}

	/// <summary>
	/// Payment icons for the cart panel. check_sot_button shows element 0 beside a gold_price and
	/// element 1 beside an open_price, so the array needs at least two sprites.
	/// </summary>
	[SerializeField]
	private Sprite[] m_spPayMent;

	[SerializeField]
	private Image m_imgPayMent;

	/// <summary>
	/// Vaccine index saved by make_vaccine so that MakeVaccineAgain can restart the same vaccine.
	/// Until make_vaccine has run on this instance it keeps its default of 0.
	/// </summary>
	private int thisTargetVaccinNum;

	/// <summary>
	/// Shown after a vaccine starts, but only once tutorial step 7 is complete. MakeVaccineAgain
	/// hides it again.
	/// </summary>
	[SerializeField]
	private GameObject closeBtn;

	/// <summary>
	/// Highlight objects for each panel. A click_target_* method turns off the element at the
	/// current target_num_* and turns on the new one, so each target_num_* must stay a valid index
	/// into its array.
	/// </summary>
	public GameObject[] target_inven;

	public GameObject[] target_status;

	public GameObject[] target_sot;

	public GameObject[] target_bank;

	public GameObject[] target_map;

	public GameObject[] target_cookie;

	public int target_num_cookie;

	public GameObject[] target_vaccine;

	public int target_num_vaccine = 0;

	/// <summary>
	/// Selected slot shared by the inventory and the pocket. Values 0 to 29 index inven_arr. Values
	/// of 30 or more index pocket_arr at (value - 30), so 32 means pocket slot 2.
	/// </summary>
	public int target_num_inven = 0;

	public int target_num_pocket = 0;

	public int target_num_status = 0;

	public Text text_price_status;

	public int target_num_sot = 0;

	public Text text_price_sot;

	public Text text_button_sot;

	public int target_num_bank = 0;

	public int target_num_store = 0;

	public Text text_price_store;

	public int target_num_store2 = 0;

	public Text text_price_store2;

	public int target_num_stall = 0;

	public Text text_price_stall;

	public int target_num_magicstore = 0;

	public Text text_price_magicstore;

	public int target_num_map = 0;

	public GameObject frame_drop;

	public GameObject cart;

	/// <summary>
	/// Entries for the first gold store. list_store2_arr and list_stall_arr are used the same way
	/// by their own click and buy methods, and list_magicstore_arr is too, except that it charges
	/// dia.
	/// </summary>
	[SerializeField]
	public list_store[] list_store_arr;

	public list_store[] list_store2_arr;

	public list_store[] list_stall_arr;

	public list_store[] list_magicstore_arr;

	/// <summary>
	/// Count of food sales to the food NPC. It is not serialized, so it starts again at zero
	/// whenever this component is created. sell_gold_time works the same way for gold-to-dia
	/// exchanges.
	/// </summary>
	private int sell_food_time;

	private int sell_gold_time;

	/// <summary>
	/// The old entry's highlight is turned off before target_num_store is overwritten. Reversing
	/// that order would leave the old highlight switched on. The price label is then rebuilt from
	/// the newly selected item's buy_price.
	/// </summary>
	public void click_target_store(int a)
	{
		h.script._world.sound_play(2);
		list_store_arr[target_num_store].target.SetActive(false);
		list_store_arr[a].target.SetActive(true);
		target_num_store = a;
		text_price_store.text = Currency.currency(h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price);
	}

	/// <summary>
	/// Buys the selected store item into the first empty pocket slot. Gold is taken only once a
	/// free slot is found, so a full pocket costs nothing and shows system text 2. Too little gold
	/// shows system text 13.
	/// </summary>
	public void buy_store_item()
	{
		if (h.script._world.gold >= h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price)
		{
			// The scan covers only the pocket size that GetShoreLength unlocks, not the whole
			// pocket_arr. With 20 unlocked slots, for example, slots 20 and up are never filled.
			for (int i = 0; i < GetShoreLength(); i++)
			{
				if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
				{
					h.script._world.gold -= h.script._all_stats.item_arr[list_store_arr[target_num_store].item_num].buy_price;
					h.script._world.check_moneyData();
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_store_arr[target_num_store].item_num;
					h.script._world.check_pocket();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					break;
				}
				// This check runs after the free-slot test. If the last slot is free it is filled
				// and the loop breaks, so the full-pocket message appears only when every unlocked
				// slot is occupied.
				if (i.Equals(GetShoreLength() - 1))
				{
					h.script._world.effect_systemtext(2);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	public void click_target_store2(int a)
	{
		h.script._world.sound_play(2);
		list_store2_arr[target_num_store2].target.SetActive(false);
		list_store2_arr[a].target.SetActive(true);
		target_num_store2 = a;
		text_price_store2.text = Currency.currency(h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price);
	}

	/// <summary>
	/// Same flow as buy_store_item, but it reads the item and price from list_store2_arr at
	/// target_num_store2.
	/// </summary>
	public void buy_store2_item()
	{
		if (h.script._world.gold >= h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price)
		{
			for (int i = 0; i < GetShoreLength(); i++)
			{
				if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
				{
					h.script._world.gold -= h.script._all_stats.item_arr[list_store2_arr[target_num_store2].item_num].buy_price;
					h.script._world.check_moneyData();
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_store2_arr[target_num_store2].item_num;
					h.script._world.check_pocket();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					break;
				}
				if (i.Equals(GetShoreLength() - 1))
				{
					h.script._world.effect_systemtext(2);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	private void CheckIfBuyPocketSheet()
	{
	}

	/// <summary>
	/// Maps buy_pocket_sheet_data to the number of usable pocket slots: 0 gives 10, 1 gives 20 and
	/// 2 gives 30. Every pocket purchase loop uses this value as its upper bound.
	/// </summary>
	private int GetShoreLength()
	{
		switch (h.script._world.buy_pocket_sheet_data)
		{
		case 0:
			return 10;
		case 1:
			return 20;
		case 2:
			return 30;
		// For any other value it returns 0. The purchase loops then never run, so nothing is
		// bought and no message is shown apart from this log error.
		default:
			Debug.LogError("The pocket_data error.");
			return 0;
		}
	}

	public void click_target_cookie(int a)
	{
		h.script._world.sound_play(2);
		target_cookie[target_num_cookie].SetActive(false);
		target_cookie[a].SetActive(true);
		target_num_cookie = a;
	}

	/// <summary>
	/// Checks gold against the selected cookie price and requires time_stats below 3, then opens UI
	/// 0. No gold is deducted in this method.
	/// </summary>
	public void buy_cookie()
	{
		if (h.script._world.gold >= h.script._all_stats.cookie_price_arr[target_num_cookie])
		{
			if (h.script._world.time_stats < 3)
			{
				h.script._world.ui_enter(0);
			}
			else
			{
				h.script._world.effect_systemtext(17);
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	public void click_target_stall(int a)
	{
		h.script._world.sound_play(2);
		list_stall_arr[target_num_stall].target.SetActive(false);
		list_stall_arr[a].target.SetActive(true);
		target_num_stall = a;
		text_price_stall.text = Currency.currency(h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price);
	}

	/// <summary>
	/// Same flow as buy_store_item, but it uses list_stall_arr at target_num_stall.
	/// </summary>
	public void buy_stall_item()
	{
		if (h.script._world.gold >= h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price)
		{
			for (int i = 0; i < GetShoreLength(); i++)
			{
				if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
				{
					h.script._world.gold -= h.script._all_stats.item_arr[list_stall_arr[target_num_stall].item_num].buy_price;
					h.script._world.check_moneyData();
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_stall_arr[target_num_stall].item_num;
					h.script._world.check_pocket();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					break;
				}
				if (i.Equals(GetShoreLength() - 1))
				{
					h.script._world.effect_systemtext(2);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	/// <summary>
	/// Places the stall item at index id into the first empty unlocked pocket slot. It does not
	/// check or deduct gold and ignores target_num_stall. If every unlocked slot is full it shows
	/// system text 2.
	/// </summary>
	public void buy_stall_item(int id)
	{
		for (int i = 0; i < GetShoreLength(); i++)
		{
			if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
			{
				h.script._inven_stats.pocket_arr[i].stats = 1;
				h.script._inven_stats.pocket_arr[i].item = list_stall_arr[id].item_num;
				h.script._world.check_pocket();
				h.script._world.effect_success();
				h.script._world.sound_play(11);
				break;
			}
			if (i.Equals(GetShoreLength() - 1))
			{
				h.script._world.effect_systemtext(2);
			}
		}
	}

	public void click_target_magicstore(int a)
	{
		h.script._world.sound_play(2);
		list_magicstore_arr[target_num_magicstore].target.SetActive(false);
		list_magicstore_arr[a].target.SetActive(true);
		target_num_magicstore = a;
		text_price_magicstore.text = Currency.currency(h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price);
	}

	/// <summary>
	/// Same free-slot flow as the gold stores, but it compares and deducts dia against the item's
	/// buy_price. When dia is short it shows system text 10 instead of 13.
	/// </summary>
	public void buy_magicstore_item()
	{
		if (h.script._world.dia >= h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price)
		{
			for (int i = 0; i < GetShoreLength(); i++)
			{
				if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
				{
					h.script._world.dia -= h.script._all_stats.item_arr[list_magicstore_arr[target_num_magicstore].item_num].buy_price;
					h.script._world.check_moneyData();
					h.script._inven_stats.pocket_arr[i].stats = 1;
					h.script._inven_stats.pocket_arr[i].item = list_magicstore_arr[target_num_magicstore].item_num;
					h.script._world.check_pocket();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					break;
				}
				if (i.Equals(GetShoreLength() - 1))
				{
					h.script._world.effect_systemtext(2);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Besides moving the highlight, it sets the price label for the character at index a. The
	/// label shows the max text once player_skilllevel has reached max_skilllevel, and the
	/// skill-points cost text otherwise.
	/// </summary>
	public void click_target_status(int a)
	{
		h.script._world.sound_play(2);
		target_status[target_num_status].SetActive(false);
		target_status[a].SetActive(true);
		target_num_status = a;
		if (h.script._player_stats.player_arr[a].player_skilllevel >= h.script._player_stats.player_arr[a].max_skilllevel)
		{
			text_price_status.text = I2.Loc.ScriptLocalization.Get("main_status_max");
		}
		else
		{
			text_price_status.text = I2.Loc.ScriptLocalization.Get("main_status_3skillpoints");
		}
	}

	/// <summary>
	/// Passes the index chosen in click_target_status to btn_stats_up, which carries out the
	/// upgrade.
	/// </summary>
	public void upgrade_status()
	{
		h.script._player_stats.btn_stats_up(target_num_status);
	}

	/// <summary>
	/// Charges the buy_price of item_arr[28] and adds a flat 10 HP to the player. It uses no
	/// inventory or pocket slot.
	/// </summary>
	public void buy_pub_item()
	{
		if (h.script._world.gold >= h.script._all_stats.item_arr[28].buy_price)
		{
			h.script._world.gold -= h.script._all_stats.item_arr[28].buy_price;
			h.script._world.check_moneyData();
			h.script._world.player_HP += 10f;
			h.script._world.check_PlayerhelthData();
			h.script._world.effect_yum();
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	/// <summary>
	/// Sells every occupied inventory slot at once. check_invenprice runs first because the payout
	/// further down reads h.script._world.tmp_all_sellprice.
	/// </summary>
	public void sellall_junkshop()
	{
		h.script._world.check_invenprice();
		// Before the inventory is cleared, each occupied slot holding item 9, 20, 26, 32 or 44
		// adds its stack count to quest 11, 12, 13, 14 or 15.
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(9))
				{
					h.script._quest.quest_plus(11, h.script._inven_stats.inven_arr[i].item_num);
				}
				else if (h.script._inven_stats.inven_arr[i].item.Equals(20))
				{
					h.script._quest.quest_plus(12, h.script._inven_stats.inven_arr[i].item_num);
				}
				else if (h.script._inven_stats.inven_arr[i].item.Equals(26))
				{
					h.script._quest.quest_plus(13, h.script._inven_stats.inven_arr[i].item_num);
				}
				else if (h.script._inven_stats.inven_arr[i].item.Equals(32))
				{
					h.script._quest.quest_plus(14, h.script._inven_stats.inven_arr[i].item_num);
				}
				else if (h.script._inven_stats.inven_arr[i].item.Equals(44))
				{
					h.script._quest.quest_plus(15, h.script._inven_stats.inven_arr[i].item_num);
				}
			}
		}
		// Level multiplier. From level 2 up it is level × 0.5, truncated: level 5 gives (int)2.5 =
		// 2 and level 3 gives 1. At level 1 the multiplier is 1 and at level 0 it is 0. A 400
		// total at level 5 pays 800.
		if (h.script._player_stats.player_level >= 2)
		{
			h.script._world.gold += h.script._world.tmp_all_sellprice * (int)((float)h.script._player_stats.player_level * 0.5f);
		}
		else
		{
			h.script._world.gold += h.script._world.tmp_all_sellprice * h.script._player_stats.player_level;
		}
		// The inventory is cleared only after the payout and the quest counts, because both read
		// the slots as they were before the sale.
		h.script._world.clear_inven();
		if (h.script._world.tmp_all_sellprice > 0)
		{
			h.script._world.effect_success();
			h.script._world.sound_play(11);
			h.script._world.check_moneyData();
		}
		h.script._world.check_invenprice();
		// Quest 27 advances by one on every call, even when nothing was sold.
		h.script._quest.quest_plus(27, 1);
		// When tutorial step 6 is active, any call marks that step complete, whether or not
		// anything was sold.
		if (singletone.Instance.On_tutorial.Equals(6))
		{
			h.script._tuto.tutorial_arr[6].tuto_completed = 1;
			h.script._world.effect_success();
			h.script._tuto.check_tutorial();
		}
	}

	/// <summary>
	/// Same flow as sellall_junkshop, but the price comes from check_inventprice_unUseful and the
	/// slots are cleared with clear_inven_unUseful.
	/// </summary>
	public void sellunUseful_junkshop()
	{
		h.script._world.check_inventprice_unUseful();
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			// Skips empty slots and any slot whose Image sprite name is exactly 11 characters
			// long. Those skipped slots add nothing to the quest counts.
			if (!h.script._inven_stats.inven_arr[i].stats.Equals(1) || h.script._inven_stats.inven_arr[i].inven_object.GetComponent<Image>().sprite.name.Length == 11)
			{
				continue;
			}
			if (h.script._inven_stats.inven_arr[i].item.Equals(9))
			{
				h.script._quest.quest_plus(11, h.script._inven_stats.inven_arr[i].item_num);
			}
			else if (h.script._inven_stats.inven_arr[i].item.Equals(20))
			{
				h.script._quest.quest_plus(12, h.script._inven_stats.inven_arr[i].item_num);
			}
			else if (h.script._inven_stats.inven_arr[i].item.Equals(26))
			{
				h.script._quest.quest_plus(13, h.script._inven_stats.inven_arr[i].item_num);
			}
			else if (h.script._inven_stats.inven_arr[i].item.Equals(32))
			{
				h.script._quest.quest_plus(14, h.script._inven_stats.inven_arr[i].item_num);
			}
			else if (h.script._inven_stats.inven_arr[i].item.Equals(44))
			{
				h.script._quest.quest_plus(15, h.script._inven_stats.inven_arr[i].item_num);
			}
		}
		if (h.script._player_stats.player_level >= 2)
		{
			h.script._world.gold += h.script._world.tmp_all_sellprice * (int)((float)h.script._player_stats.player_level * 0.5f);
		}
		else
		{
			h.script._world.gold += h.script._world.tmp_all_sellprice * h.script._player_stats.player_level;
		}
		h.script._world.clear_inven_unUseful();
		if (h.script._world.tmp_all_sellprice > 0)
		{
			h.script._world.effect_success();
			h.script._world.sound_play(11);
			h.script._world.check_moneyData();
		}
		h.script._world.check_invenprice();
		h.script._quest.quest_plus(27, 1);
		if (singletone.Instance.On_tutorial.Equals(6))
		{
			h.script._tuto.tutorial_arr[6].tuto_completed = 1;
			h.script._world.effect_success();
			h.script._tuto.check_tutorial();
		}
	}

	/// <summary>
	/// Sells only the selected inventory slot. Selections of 30 or more (pocket slots) and empty
	/// slots fall through to the quest and price refresh below without paying.
	/// </summary>
	public void sell_junkshop()
	{
		if (target_num_inven < 30 && h.script._inven_stats.inven_arr[target_num_inven].stats.Equals(1))
		{
			if (h.script._player_stats.player_level >= 2)
			{
				// Payout is sell_price × stack count × the level multiplier. For example,
				// sell_price 20, 6 items and level 4 give 20 × 6 × (int)(4 × 0.5) = 240 gold.
				h.script._world.gold += h.script._all_stats.source_arr[h.script._inven_stats.inven_arr[target_num_inven].item].sell_price * h.script._inven_stats.inven_arr[target_num_inven].item_num * (int)((float)h.script._player_stats.player_level * 0.5f);
			}
			else
			{
				h.script._world.gold += h.script._all_stats.source_arr[h.script._inven_stats.inven_arr[target_num_inven].item].sell_price * h.script._inven_stats.inven_arr[target_num_inven].item_num * h.script._player_stats.player_level;
			}
			h.script._inven_stats.inven_arr[target_num_inven].stats = 0;
			h.script._inven_stats.inven_arr[target_num_inven].item_num = 0;
			h.script._world.effect_success();
			h.script._world.sound_play(11);
			h.script._world.check_moneyData();
			h.script._world.check_inven();
			h.script._world.check_weight();
			if (singletone.Instance.On_tutorial.Equals(6))
			{
				h.script._tuto.tutorial_arr[6].tuto_completed = 1;
				h.script._world.effect_success();
				h.script._tuto.check_tutorial();
			}
		}
		// These two lines run whether or not a slot was sold.
		h.script._quest.quest_plus(27, 1);
		h.script._world.check_invenprice();
	}

	/// <summary>
	/// After switching the highlight it calls check_sot_button so that the price and the button
	/// label match the newly selected cart.
	/// </summary>
	public void click_target_sot(int a)
	{
		h.script._world.sound_play(2);
		target_sot[target_num_sot].SetActive(false);
		target_sot[a].SetActive(true);
		target_num_sot = a;
		check_sot_button();
	}

	/// <summary>
	/// Cart panel state. An owned cart (get not 0) shows price "0" with "-" if it is the cart in
	/// use, or the change label if it is not. An unowned cart shows its gold_price with payment
	/// sprite 0 when gold_price is above 0, and its open_price with sprite 1 otherwise.
	/// </summary>
	public void check_sot_button()
	{
		if (!h.script._all_stats.cart_arr[target_num_sot].get.Equals(0))
		{
			if (target_num_sot.Equals(h.script._world.use_cart))
			{
				text_price_sot.text = "0";
				text_button_sot.text = "-";
			}
			else
			{
				text_price_sot.text = "0";
				text_button_sot.text = I2.Loc.ScriptLocalization.Get("mian_sot_change");
			}
		}
		else if (h.script._all_stats.cart_arr[target_num_sot].gold_price > 0)
		{
			m_imgPayMent.sprite = m_spPayMent[0];
			text_price_sot.text = Currency.currency(h.script._all_stats.cart_arr[target_num_sot].gold_price);
			text_button_sot.text = I2.Loc.ScriptLocalization.Get("mian_sot_goumai");
		}
		else
		{
			m_imgPayMent.sprite = m_spPayMent[1];
			text_price_sot.text = Currency.currency(h.script._all_stats.cart_arr[target_num_sot].open_price);
			text_button_sot.text = I2.Loc.ScriptLocalization.Get("mian_sot_goumai");
		}
	}

	/// <summary>
	/// Unowned carts are bought with gold when gold_price is above 0 and with dia via open_price
	/// otherwise. A successful purchase marks the cart owned and equips it at once. An owned cart
	/// that is not equipped is simply equipped, at no cost.
	/// </summary>
	public void buy_sot_item()
	{
		if (h.script._all_stats.cart_arr[target_num_sot].get.Equals(0))
		{
			if (h.script._all_stats.cart_arr[target_num_sot].gold_price > 0)
			{
				if (h.script._world.gold >= h.script._all_stats.cart_arr[target_num_sot].gold_price)
				{
					h.script._world.gold -= h.script._all_stats.cart_arr[target_num_sot].gold_price;
					h.script._world.check_moneyData();
					h.script._all_stats.cart_arr[target_num_sot].get = 1;
					h.script._world.use_cart = target_num_sot;
					h.script._world.check_cart();
					h.script._world.effect_success();
					h.script._quest.quest_plus(21, 1);
					h.script._world.sound_play(11);
				}
				else
				{
					h.script._world.effect_systemtext(13);
				}
			}
			else if (h.script._world.dia >= h.script._all_stats.cart_arr[target_num_sot].open_price)
			{
				// This dia branch is reached only when gold_price is 0 or less, matching the
				// sprite choice in check_sot_button.
				h.script._world.dia -= h.script._all_stats.cart_arr[target_num_sot].open_price;
				h.script._world.check_moneyData();
				h.script._all_stats.cart_arr[target_num_sot].get = 1;
				h.script._world.use_cart = target_num_sot;
				h.script._world.check_cart();
				h.script._world.effect_success();
				h.script._quest.quest_plus(21, 1);
				h.script._world.sound_play(11);
			}
			else
			{
				h.script._world.effect_systemtext(10);
			}
		}
		else if (h.script._all_stats.cart_arr[target_num_sot].get.Equals(1) && h.script._world.use_cart != target_num_sot)
		{
			// Switching to an already owned cart changes use_cart only. No currency or quest
			// changes.
			h.script._world.use_cart = target_num_sot;
			h.script._world.effect_success();
			h.script._world.check_cart();
			h.script._world.sound_play(9);
		}
		// The button is refreshed and player data saved on every call, including failed purchases
		// and taps on the cart already in use.
		check_sot_button();
		h.script._world.Save_playerdata();
	}

	/// <summary>
	/// Unlike the other click handlers, this turns off every map highlight rather than only the
	/// previous one.
	/// </summary>
	public void click_target_map(int a)
	{
		h.script._world.sound_play(2);
		for (int i = 0; i < target_map.Length; i++)
		{
			target_map[i].SetActive(false);
		}
		target_map[a].SetActive(true);
		target_num_map = a;
	}

	/// <summary>
	/// Moves the player to spot 77, sets playerGPS to 22 and charges 1000 gold. When playerGPS is
	/// already 22 it shows system text 3 and charges nothing. When tutorial step 7 is active, a
	/// teleport marks it complete.
	/// </summary>
	public void home_teleport()
	{
		if (h.script._world.playerGPS != 22)
		{
			if (h.script._world.gold >= 1000)
			{
				h.script._player.move_spot(77);
				h.script._world.playerGPS = 22;
				h.script._world.check_minimee();
				h.script._world.effect(0);
				h.script._world.gold -= 1000;
				h.script._world.check_moneyData();
				if (singletone.Instance.On_tutorial.Equals(7))
				{
					h.script._tuto.tutorial_arr[7].tuto_completed = 1;
					h.script._tuto.check_tutorial();
				}
			}
			else
			{
				h.script._world.effect_systemtext(13);
			}
		}
		else
		{
			h.script._world.effect_systemtext(3);
		}
	}

	/// <summary>
	/// Teleports to the map chosen in click_target_map. Checks run in order: time_stats must not be
	/// 3, the destination must differ from the current playerGPS, and at least 1 dia is needed.
	/// Each failure has its own system text.
	/// </summary>
	public void buy_map_teleport()
	{
		if (h.script._world.time_stats != 3)
		{
			if (h.script._world.playerGPS != target_num_map)
			{
				if (h.script._world.dia >= 1)
				{
					// Each map index 0 to 12 sets playerGPS to that same index and moves the
					// player to its own spot id; map 4, for example, uses spot 70. An index
					// outside 0 to 12 matches no case, so no move and no charge happen.
					switch (target_num_map)
					{
					case 0:
						h.script._player.move_spot(47);
						h.script._world.playerGPS = 0;
						teleport_bought();
						break;
					case 1:
						h.script._player.move_spot(46);
						h.script._world.playerGPS = 1;
						teleport_bought();
						break;
					case 2:
						h.script._player.move_spot(48);
						h.script._world.playerGPS = 2;
						teleport_bought();
						break;
					case 3:
						h.script._player.move_spot(52);
						h.script._world.playerGPS = 3;
						teleport_bought();
						break;
					case 4:
						h.script._player.move_spot(70);
						h.script._world.playerGPS = 4;
						teleport_bought();
						break;
					case 5:
						h.script._player.move_spot(58);
						h.script._world.playerGPS = 5;
						teleport_bought();
						break;
					case 6:
						h.script._player.move_spot(62);
						h.script._world.playerGPS = 6;
						teleport_bought();
						break;
					case 7:
						h.script._player.move_spot(60);
						h.script._world.playerGPS = 7;
						teleport_bought();
						break;
					case 8:
						h.script._player.move_spot(56);
						h.script._world.playerGPS = 8;
						teleport_bought();
						break;
					case 9:
						h.script._player.move_spot(83);
						h.script._world.playerGPS = 9;
						teleport_bought();
						break;
					case 10:
						h.script._player.move_spot(68);
						h.script._world.playerGPS = 10;
						teleport_bought();
						break;
					case 11:
						h.script._player.move_spot(78);
						h.script._world.playerGPS = 11;
						teleport_bought();
						break;
					case 12:
						h.script._player.move_spot(81);
						h.script._world.playerGPS = 12;
						teleport_bought();
						break;
					}
					// Runs after any switch outcome, including an index that matched no case.
					h.script._world.check_minimee();
				}
				else
				{
					h.script._world.effect_systemtext(10);
				}
			}
			else
			{
				h.script._world.effect_systemtext(3);
			}
		}
		else
		{
			h.script._world.effect_systemtext(17);
		}
	}

	/// <summary>
	/// Charges exactly 1 dia, advances quest 10 and plays effect 0. It is called only after
	/// move_spot and the playerGPS update inside buy_map_teleport.
	/// </summary>
	private void teleport_bought()
	{
		h.script._world.dia--;
		h.script._world.check_moneyData();
		h.script._quest.quest_plus(10, 1);
		h.script._world.effect(0);
	}

	public void click_target_vaccine(int a)
	{
		h.script._world.sound_play(2);
		target_vaccine[target_num_vaccine].SetActive(false);
		target_vaccine[a].SetActive(true);
		target_num_vaccine = a;
	}

	/// <summary>
	/// Starts a vaccine for the selected index. The checks run in order: zombie_stats[0] must not
	/// be 8, then gold, drug and at least 400 generator are needed, and no change may already be
	/// running (zombie_change_ing 0). Only the first failing check shows its message.
	/// </summary>
	public void make_vaccine()
	{
		// The tutorial sign is hidden on every call, before any requirement is checked. Tutorial
		// 4's other object is shown while On_tutorial is below 6.
		h.script._tuto.tutorial_arr[4].sign_object.gameObject.SetActive(false);
		if (singletone.Instance.On_tutorial < 6)
		{
			h.script._tuto.tutorial_arr[4].otherUseObject.gameObject.SetActive(true);
		}
		if (h.script._world.zombie_stats[0] != 8)
		{
			if (h.script._world.gold >= h.script._all_stats.vaccine_arr[target_num_vaccine].gold)
			{
				if (h.script._world.drug >= h.script._all_stats.vaccine_arr[target_num_vaccine].drug)
				{
					// Costs are taken only after all four checks pass. They are the vaccine's gold
					// and drug plus a fixed 400 generator.
					if (h.script._world.generator >= 400f)
					{
						if (h.script._world.zombie_change_ing.Equals(0))
						{
							h.script._world.ui_clear();
							h.script._world.gold -= h.script._all_stats.vaccine_arr[target_num_vaccine].gold;
							h.script._world.drug -= h.script._all_stats.vaccine_arr[target_num_vaccine].drug;
							h.script._world.generator -= 400f;
							h.script._world.check_moneyData();
							h.script._world.check_PlayerhelthData();
							h.script._world.zombie_change_group = target_num_vaccine;
							// Saved for MakeVaccineAgain, which restarts this same index without
							// charging again.
							thisTargetVaccinNum = target_num_vaccine;
							h.script._world.start_zombie_change(target_num_vaccine);
							h.script._world.vaccine_effect_color(target_num_vaccine);
							h.script._quest.quest_plus(22, 1);
							if (h.script._tuto.tutorial_arr[7].tuto_completed == 1)
							{
								closeBtn.SetActive(true);
							}
							h.script._world.effect(2);
						}
						else
						{
							h.script._world.effect_systemtext(18);
						}
						// This return keeps a successful start, or the already-running message 18,
						// from falling through to system text 20. Only the generator shortfall
						// reaches that message.
						return;
					}
					h.script._world.effect_systemtext(20);
				}
				else
				{
					h.script._world.effect_systemtext(14);
				}
			}
			else
			{
				h.script._world.effect_systemtext(13);
			}
		}
		else
		{
			h.script._world.effect_systemtext(8);
		}
	}

	/// <summary>
	/// Logs an analytics event, sets reward_num to 6 and shows a rewarded ad. reward_num must be
	/// set before ShowRewardedAd.
	/// </summary>
	public void WatchAndToVaccin()
	{
		Umeng.Analytics.Event("ads_click", "vaccineRemake");
		h.script._AD.reward_num = 6;
		h.script._AD.ShowRewardedAd();
	}

	/// <summary>
	/// Restarts the zombie change with the vaccine index saved by make_vaccine. It takes no gold,
	/// drug or generator and runs no requirement checks. Then it hides closeBtn and exits UI 31
	/// with its sound.
	/// </summary>
	public void MakeVaccineAgain()
	{
		h.script._world.zombie_change_group = thisTargetVaccinNum;
		h.script._world.start_zombie_change(thisTargetVaccinNum);
		h.script._world.vaccine_effect_color(thisTargetVaccinNum);
		h.script._quest.quest_plus(22, 1);
		closeBtn.SetActive(false);
		h.script._world.ui_exit_with_sound(31);
	}

	/// <summary>
	/// Upgrades machine a with materials from the inventory. The first occupied slot holding either
	/// material needed for the current level (item0 or item1 of machine_upgrade_arr at
	/// machine_level[a]) triggers btn_machine_upgrade_sub, which then scans every slot.
	/// </summary>
	public void btn_machine_upgrade(int a)
	{
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (!h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				continue;
			}
			// An IndexOutOfRangeException from these lookups is swallowed, so that slot is skipped
			// and the scan goes on.
			try
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0) || h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1))
				{
					h.script._world.sound_play(4);
					btn_machine_upgrade_sub(a);
					break;
				}
			}
			catch (System.IndexOutOfRangeException)
			{
			}
		}
		// The level-up check, the refreshes and the save run on every call, even when no matching
		// material was found.
		check_machine_levelup(a);
		h.script._world.check_inven();
		h.script._world.check_weight();
		h.script._world.check_machine();
		h.script._world.Save_machinedata();
	}

	/// <summary>
	/// Below level 9, it moves inventory stacks of item0 and item1 into the machine's progress
	/// counters, up to each material's max for the current level. A stack that fits completely
	/// empties its slot. A larger stack gives only what is still missing and keeps the rest.
	/// </summary>
	private void btn_machine_upgrade_sub(int a)
	{
		if (h.script._world.machine_level[a] < 9)
		{
			for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
			{
				if (!h.script._inven_stats.inven_arr[i].stats.Equals(1))
				{
					continue;
				}
				if (h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0) && h.script._all_stats.machine_arr[a].item0_now < h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max)
				{
					// Example: item0_max 10 and item0_now 7 leave 3 needed. A stack of 3 fits, so
					// item0_now becomes 10 and the slot empties. A stack of 5 loses 3 and keeps 2,
					// and item0_now is set to 10.
					if (h.script._inven_stats.inven_arr[i].item_num <= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max - h.script._all_stats.machine_arr[a].item0_now)
					{
						h.script._all_stats.machine_arr[a].item0_now += h.script._inven_stats.inven_arr[i].item_num;
						h.script._inven_stats.inven_arr[i].stats = 0;
						h.script._inven_stats.inven_arr[i].item_num = 0;
					}
					else
					{
						h.script._inven_stats.inven_arr[i].item_num -= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max - h.script._all_stats.machine_arr[a].item0_now;
						h.script._all_stats.machine_arr[a].item0_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max;
					}
				}
				if (h.script._inven_stats.inven_arr[i].item.Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1) && h.script._all_stats.machine_arr[a].item1_now < h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max)
				{
					if (h.script._inven_stats.inven_arr[i].item_num <= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max - h.script._all_stats.machine_arr[a].item1_now)
					{
						h.script._all_stats.machine_arr[a].item1_now += h.script._inven_stats.inven_arr[i].item_num;
						h.script._inven_stats.inven_arr[i].stats = 0;
						h.script._inven_stats.inven_arr[i].item_num = 0;
					}
					else
					{
						h.script._inven_stats.inven_arr[i].item_num -= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max - h.script._all_stats.machine_arr[a].item1_now;
						h.script._all_stats.machine_arr[a].item1_now = h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max;
					}
				}
			}
		}
	}

	/// <summary>
	/// Raises machine a one level once both counters reach their maxima for the current level, then
	/// resets both counters to 0. Levels stop at 9 because of the &lt; 9 test, and at most one
	/// level is gained per call.
	/// </summary>
	private void check_machine_levelup(int a)
	{
		if (h.script._world.machine_level[a] < 9 && h.script._all_stats.machine_arr[a].item0_now >= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item0_max && h.script._all_stats.machine_arr[a].item1_now >= h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[a]].item1_max)
		{
			h.script._world.machine_level[a]++;
			h.script._all_stats.machine_arr[a].item0_now = 0;
			h.script._all_stats.machine_arr[a].item1_now = 0;
			h.script._world.effect(8);
		}
	}

	/// <summary>
	/// The index is stored as given, so a value of 30 or more selects pocket slot (a - 30) for the
	/// drop, use and feed methods.
	/// </summary>
	public void click_target_inven(int a)
	{
		h.script._world.sound_play(2);
		target_inven[target_num_inven].SetActive(false);
		target_inven[a].SetActive(true);
		target_num_inven = a;
	}

	/// <summary>
	/// When the cart object is active, it opens the drop confirmation for any occupied inventory or
	/// pocket slot. Without the cart, ask_drop_vaccia allows pocket slots only.
	/// </summary>
	public void ask_drop()
	{
		Debug.Log("dev:" + target_num_inven);
		if (cart.activeSelf)
		{
			if (target_num_inven < 30)
			{
				Debug.Log("dev: 流程1");
				if (h.script._inven_stats.inven_arr[target_num_inven].stats.Equals(1))
				{
					Debug.Log("dev: 流程2");
					frame_drop.SetActive(true);
				}
			}
			else if (h.script._inven_stats.pocket_arr[target_num_inven - 30].stats.Equals(1))
			{
				frame_drop.SetActive(true);
			}
		}
		else
		{
			ask_drop_vaccia();
		}
	}

	/// <summary>
	/// Inventory selections always get system text 39 here. An occupied pocket slot opens the drop
	/// frame, and an empty pocket slot also gets text 39.
	/// </summary>
	public void ask_drop_vaccia()
	{
		Debug.Log("dev:" + target_num_inven);
		if (target_num_inven < 30)
		{
			h.script._world.effect_systemtext(39);
		}
		else if (h.script._inven_stats.pocket_arr[target_num_inven - 30].stats.Equals(1))
		{
			frame_drop.SetActive(true);
		}
		else
		{
			h.script._world.effect_systemtext(39);
		}
	}

	public void ask_drop_no()
	{
		frame_drop.SetActive(false);
	}

	/// <summary>
	/// Passes the selected index to drop_inven unchanged. The 0–29 inventory and 30+ pocket split
	/// applies here too.
	/// </summary>
	public void btn_drop_inven()
	{
		h.script._world.drop_inven(target_num_inven);
	}

	/// <summary>
	/// Acts only on an occupied pocket slot. Items 11 and 12 restore HP. Items 13 to 30, except 28,
	/// show system text 25, and any other item shows system text 5. The pocket and weight are
	/// refreshed in every one of these cases.
	/// </summary>
	public void btn_use_pocket()
	{
		if (target_num_inven >= 30 && h.script._inven_stats.pocket_arr[target_num_inven - 30].stats.Equals(1))
		{
			if (h.script._inven_stats.pocket_arr[target_num_inven - 30].item.Equals(11) || h.script._inven_stats.pocket_arr[target_num_inven - 30].item.Equals(12))
			{
				btn_use_pocket_HP();
			}
			else if (h.script._inven_stats.pocket_arr[target_num_inven - 30].item >= 13 && h.script._inven_stats.pocket_arr[target_num_inven - 30].item <= 30 && h.script._inven_stats.pocket_arr[target_num_inven - 30].item != 28)
			{
				h.script._world.effect_systemtext(25);
			}
			else
			{
				h.script._world.effect_systemtext(5);
			}
			h.script._world.check_pocket();
			h.script._world.check_weight();
		}
	}

	/// <summary>
	/// Adds effect ÷ 10, truncated, to player HP and empties the slot. An effect of 55 adds 5.
	/// </summary>
	private void btn_use_pocket_food()
	{
		h.script._world.player_HP += (int)(h.script._all_stats.item_arr[h.script._inven_stats.pocket_arr[target_num_inven - 30].item].effect / 10f);
		h.script._inven_stats.pocket_arr[target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	/// <summary>
	/// Works only while HP is below 120 + skill level × hplevelplus. The test comes before the
	/// addition and this method does not clamp, so the full effect can push HP past that threshold.
	/// At or above it, nothing is used and no message is shown.
	/// </summary>
	private void btn_use_pocket_HP()
	{
		if (h.script._world.player_HP < 120f + (float)h.script._player_stats.player_arr[0].player_skilllevel * h.script._player_stats.hplevelplus)
		{
			h.script._world.player_HP += (int)h.script._all_stats.item_arr[h.script._inven_stats.pocket_arr[target_num_inven - 30].item].effect;
			h.script._inven_stats.pocket_arr[target_num_inven - 30].stats = 0;
			h.script._world.check_PlayerhelthData();
			h.script._world.effect_success();
			h.script._world.sound_play(12);
		}
	}

	/// <summary>
	/// Feeds the selected pocket item to the zombie while zombie_stats[0] is 6 or lower. A higher
	/// state shows system text 8 and refreshes inventory button 1. An empty slot, or a selection
	/// below 30, shows system text 40.
	/// </summary>
	public void btn_feed_pocket()
	{
		if (h.script._world.zombie_stats[0] <= 6)
		{
			if (target_num_inven >= 30 && h.script._inven_stats.pocket_arr[target_num_inven - 30].stats.Equals(1))
			{
				// Items 0 to 4 add to zombie_water and items 5 to 10 add to zombie_food, each by
				// the item's effect. Items 0, 1, 5 and 6 also advance quests 1, 2, 3 and 4. Any
				// other item is left in place, but the refreshes below still run.
				switch (h.script._inven_stats.pocket_arr[target_num_inven - 30].item)
				{
				case 0:
					h.script._quest.quest_plus(1, 1);
					btn_feed_pocket_water();
					break;
				case 1:
					h.script._quest.quest_plus(2, 1);
					btn_feed_pocket_water();
					break;
				case 2:
					btn_feed_pocket_water();
					break;
				case 3:
					btn_feed_pocket_water();
					break;
				case 4:
					btn_feed_pocket_water();
					break;
				case 5:
					h.script._quest.quest_plus(3, 1);
					btn_feed_pocket_food();
					break;
				case 6:
					h.script._quest.quest_plus(4, 1);
					btn_feed_pocket_food();
					break;
				case 7:
					btn_feed_pocket_food();
					break;
				case 8:
					btn_feed_pocket_food();
					break;
				case 9:
					btn_feed_pocket_food();
					break;
				case 10:
					btn_feed_pocket_food();
					break;
				}
				h.script._world.check_pocket();
				h.script._world.check_weight();
			}
			else
			{
				h.script._world.effect_systemtext(40);
			}
		}
		else
		{
			h.script._world.effect_systemtext(8);
			h.script._world.check_inven_button(1);
		}
	}

	private void btn_feed_pocket_water()
	{
		h.script._world.zombie_water += (int)h.script._all_stats.item_arr[h.script._inven_stats.pocket_arr[target_num_inven - 30].item].effect;
		h.script._inven_stats.pocket_arr[target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	private void btn_feed_pocket_food()
	{
		h.script._world.zombie_food += (int)h.script._all_stats.item_arr[h.script._inven_stats.pocket_arr[target_num_inven - 30].item].effect;
		h.script._inven_stats.pocket_arr[target_num_inven - 30].stats = 0;
		h.script._world.check_PlayerhelthData();
		h.script._world.effect_yum();
	}

	/// <summary>
	/// Revives the zombie when zombie_stats[0] is 8. It costs 15 dia and 5 of item 17 from the
	/// inventory, then sets the state to 6 and food and water to 100. Any other state only
	/// refreshes inventory button 1.
	/// </summary>
	public void btn_revive_pocket()
	{
		if (h.script._world.zombie_stats[0].Equals(8))
		{
			if (h.script._world.dia >= 15)
			{
				// Searches all inventory slots for item 17. A stack of 17 with fewer than 5 shows
				// system text 12 and the search continues. Reaching the last slot without a revive
				// also shows text 12, so the message can appear more than once.
				for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
				{
					if (!h.script._inven_stats.inven_arr[i].stats.Equals(1))
					{
						if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
						{
							h.script._world.effect_systemtext(12);
						}
						continue;
					}
					if (h.script._inven_stats.inven_arr[i].item.Equals(17))
					{
						if (h.script._inven_stats.inven_arr[i].item_num >= 5)
						{
							h.script._inven_stats.inven_arr[i].item_num -= 5;
							h.script._world.dia -= 15;
							h.script._world.check_moneyData();
							h.script._world.effect_success();
							h.script._player_stats.effectsound_play(2);
							h.script._world.zombie_stats[0] = 6;
							h.script._world.zombie_food = 100f;
							h.script._world.zombie_water = 100f;
							h.script._world.check_PlayerhelthData();
							h.script._world.check_zombie_stats();
							h.script._world.check_inven_button(1);
							h.script._world.effect_refresh();
							h.script._world.check_inven();
							h.script._world.check_weight();
							break;
						}
						h.script._world.effect_systemtext(12);
					}
					else if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
					{
						h.script._world.effect_systemtext(12);
					}
				}
			}
			else
			{
				h.script._world.effect_systemtext(10);
			}
		}
		else
		{
			h.script._world.check_inven_button(1);
		}
	}

	/// <summary>
	/// Fixed exchange: 500,000 gold for 1,000 drug, advancing quest 17. Trades 1 and 2 and exchange
	/// 1 follow the same check, deduct, credit and refresh pattern with their own amounts.
	/// </summary>
	public void btn_npc_trade0()
	{
		if (h.script._world.gold >= 500000)
		{
			h.script._world.gold -= 500000;
			h.script._world.drug += 1000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(13);
		}
	}

	/// <summary>
	/// 1 dia for 50,000 gold.
	/// </summary>
	public void btn_npc_trade1()
	{
		if (h.script._world.dia >= 1)
		{
			h.script._world.dia--;
			h.script._world.gold += 50000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// 500 drug for 250,000 gold. A shortfall shows system text 14.
	/// </summary>
	public void btn_npc_trade2()
	{
		if (h.script._world.drug >= 500)
		{
			h.script._world.drug -= 500;
			h.script._world.gold += 250000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(14);
		}
	}

	/// <summary>
	/// Trades the first pocket item 9 for start_fever(false). It is refused while a fever is
	/// already running. If no slot holds item 9, system text 12 is shown once the last pocket index
	/// is reached.
	/// </summary>
	public void btn_npc_trade3()
	{
		if (h.script._world.IsInFever)
		{
			h.script._world.effect_systemtext(26);
			Debug.Log("In fever");
			return;
		}
		for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++)
		{
			if (h.script._inven_stats.pocket_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.pocket_arr[i].item.Equals(9))
				{
					h.script._inven_stats.pocket_arr[i].stats = 0;
					h.script._world.start_fever(false);
					h.script._world.check_pocket();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success();
					h.script._world.sound_play(14);
					return;
				}
			}
			if (i.Equals(h.script._inven_stats.pocket_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	/// <summary>
	/// Takes one item 47 from the first inventory stack holding it and gives 1 dia. Only the count
	/// is reduced; the slot stays marked as occupied here.
	/// </summary>
	public void btn_npc_trade4()
	{
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(47))
				{
					h.script._inven_stats.inven_arr[i].item_num--;
					h.script._world.dia++;
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success();
					h.script._world.sound_play(14);
					return;
				}
			}
			if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	/// <summary>
	/// Same as btn_npc_trade4, but it takes one item 48 and gives 2,000 drug.
	/// </summary>
	public void btn_npc_trade5()
	{
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(48))
				{
					h.script._inven_stats.inven_arr[i].item_num--;
					h.script._world.drug += 2000;
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._quest.quest_plus(17, 1);
					h.script._world.effect_success();
					h.script._world.sound_play(14);
					return;
				}
			}
			if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	/// <summary>
	/// 5 dia for 1,000 drug.
	/// </summary>
	public void btn_npc_exchange_1()
	{
		if (h.script._world.dia >= 5)
		{
			h.script._world.dia -= 5;
			h.script._world.drug += 1000;
			h.script._world.check_moneyData();
			h.script._quest.quest_plus(17, 1);
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Sells the first pocket item 5 for 10,000 gold while the food NPC is active. If no slot holds
	/// it, system text 12 is shown when the last pocket index is reached.
	/// </summary>
	public void btn_npc_purchasefood()
	{
		if (!h.script._world.npc_buy_food_boy.activeSelf)
		{
			h.script._world.effect_systemtext(23);
			return;
		}
		for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++)
		{
			if (h.script._inven_stats.pocket_arr[i].stats.Equals(1) && h.script._inven_stats.pocket_arr[i].item.Equals(5))
			{
				h.script._inven_stats.pocket_arr[i].stats = 0;
				h.script._world.gold += 10000;
				h.script._world.check_moneyData();
				h.script._world.check_pocket();
				h.script._world.check_weight();
				h.script._world.effect_success();
				h.script._world.sound_play(14);
				// On every fifth sale (5, 10, 15…) the food NPC is switched off through
				// SetBuyFoodBoyState(false). That fifth sale has already been paid.
				sell_food_time++;
				if (sell_food_time % 5 == 0)
				{
					h.script._world.SetBuyFoodBoyState(false);
				}
				break;
			}
			if (i.Equals(h.script._inven_stats.pocket_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	/// <summary>
	/// Exchanges 100,000 gold for 1 dia while the coin NPC is active. Gold is checked first, so
	/// short gold shows text 30 even when the NPC is hidden.
	/// </summary>
	public void btn_npc_goldtodia()
	{
		if (h.script._world.gold >= 100000)
		{
			if (!h.script._world.npc_coin_to_gems.activeSelf)
			{
				h.script._world.effect_systemtext(23);
				return;
			}
			// The counter goes up before the exchange is applied, so the fifth exchange still
			// completes while it switches the NPC off.
			sell_gold_time++;
			if (sell_gold_time % 5 == 0)
			{
				h.script._world.SetCoinsNpcState(false);
			}
			h.script._world.gold -= 100000;
			h.script._world.dia++;
			h.script._world.check_moneyData();
			h.script._world.effect_success();
			h.script._world.sound_play(14);
		}
		else
		{
			h.script._world.effect_systemtext(30);
		}
	}

	/// <summary>
	/// Buys one item 17 for 1 dia. It first tries to add to an existing stack, and otherwise puts a
	/// single item into the first empty inventory slot. With no stack and no empty slot, it shows
	/// system text 1 and keeps the dia.
	/// </summary>
	public void btn_npc_buysavedrug()
	{
		if (h.script._world.dia >= 1)
		{
			for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(17) && h.script._inven_stats.inven_arr[i].stats.Equals(1))
				{
					h.script._world.dia--;
					h.script._world.check_moneyData();
					h.script._inven_stats.inven_arr[i].item_num++;
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					Debug.Log("bug drug");
					return;
				}
			}
			// Reached only when no occupied slot holds item 17.
			for (int j = 0; j < h.script._inven_stats.inven_arr.Length; j++)
			{
				if (h.script._inven_stats.inven_arr[j].stats.Equals(0))
				{
					h.script._world.dia--;
					h.script._world.check_moneyData();
					h.script._inven_stats.inven_arr[j].stats = 1;
					h.script._inven_stats.inven_arr[j].item = 17;
					h.script._inven_stats.inven_arr[j].item_num = 1;
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._world.effect_success();
					h.script._world.sound_play(11);
					Debug.Log("bug drug new");
					break;
				}
				if (j.Equals(h.script._inven_stats.inven_arr.Length - 1))
				{
					h.script._world.effect_systemtext(1);
				}
			}
		}
		else
		{
			h.script._world.effect_systemtext(10);
		}
	}

	/// <summary>
	/// Takes one item 49 from the first inventory stack holding it and gives 5,000,000 gold.
	/// btn_npc_buyfeiji01 does the same with item 46.
	/// </summary>
	public void btn_npc_buyfeiji()
	{
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(49))
				{
					h.script._inven_stats.inven_arr[i].item_num--;
					h.script._world.gold += 5000000;
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._world.effect_success();
					h.script._world.sound_play(14);
					return;
				}
			}
			if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	public void btn_npc_buyfeiji01()
	{
		for (int i = 0; i < h.script._inven_stats.inven_arr.Length; i++)
		{
			if (h.script._inven_stats.inven_arr[i].stats.Equals(1))
			{
				if (h.script._inven_stats.inven_arr[i].item.Equals(46))
				{
					h.script._inven_stats.inven_arr[i].item_num--;
					h.script._world.gold += 5000000;
					h.script._world.check_moneyData();
					h.script._world.check_inven();
					h.script._world.check_weight();
					h.script._world.effect_success();
					h.script._world.sound_play(14);
					return;
				}
			}
			if (i.Equals(h.script._inven_stats.inven_arr.Length - 1))
			{
				h.script._world.effect_systemtext(12);
			}
		}
	}

	/// <summary>
	/// Adds 1,000 dia, 1,000,000 gold and 50,000 drug with no checks and no cost, then refreshes
	/// the money display.
	/// </summary>
	public void TestAddDiaAndGoldAnddrug()
	{
		h.script._world.dia += 1000;
		h.script._world.gold += 1000000;
		h.script._world.drug += 50000;
		h.script._world.check_moneyData();
	}
}
