/*
 * Controls the player character. Each frame, Update reads the joystick's horizontal axis, move
 * sets the Rigidbody2D's x velocity and facing and writes chr_movestats to the world, and the
 * animators read that value back. Trigger enter and exit events record what the player overlaps in
 * coll and coll_num and swap the action button icon. attack then uses that state to open a
 * building menu, warp to a spot or swing. Auto attack needs either inventory item 29 with stats 1
 * (canAutoPlay) or the temporary flag cantempAutoPlay. While either is set and playerState is
 * ATTACK, Update calls attack every frame, and moving cancels it.
 */
using UnityEngine;

public class player : MonoBehaviour
{
	/// <summary>
	/// Index into spot_object that attack passes to move_spot when the player stands on a spot
	/// trigger.
	/// </summary>
	public int spot_stats;

	public GameObject[] spot_object;

	private Rigidbody2D rb2d;

	private Vector3 objectScale;

	public Animator anim;

	private Animator anim_cart;

	private Animator anim_trash;

	private SpriteRenderer talk_com;

	public GameObject player_object_one;

	public GameObject player_object;

	public GameObject atk_object;

	public GameObject atk_spot;

	public GameObject trush_object;

	public GameObject[] cart_object;

	/// <summary>
	/// Menu id passed to the world's ui_enter functions. It is only read while coll is 1 and is
	/// never cleared on exit, so it keeps the last npc's value.
	/// </summary>
	private int coll_num;

	/// <summary>
	/// 0 when nothing usable overlaps, 1 for an npc, 2 for a spot. attack branches on this value.
	/// </summary>
	private int coll;

	public GameObject effect_broken;

	public GameObject effect_field_coin;

	public GameObject[] btn_move;

	public Sprite[] btn_move_downimg;

	public GameObject frame_talk;

	public GameObject sprite_talk;

	public Sprite[] talk;

	public chr_joystick joystick;

    public Vector3 movevector;
    //------------------Auto Play

    public PLAYERSTATE playerState;
    public bool canAutoPlay;

    public void SetPlayerAutoAttack ()
    {
        // The else branch resets the flag on every non-matching slot, so the flag ends true only
        // when a match breaks the loop. If pocket_arr is empty, the loop never runs and the flag
        // keeps its previous value.
        for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++)
        {
            if (h.script._inven_stats.pocket_arr[i].item == 29 && h.script._inven_stats.pocket_arr[i].stats == 1)
            {
                canAutoPlay = true;
                break;
            }
            else
            {
                canAutoPlay = false;
            }
        
        }
        Debug.Log (canAutoPlay);
    }

    public void StartAttack ()
    {
        playerState = PLAYERSTATE.ATTACK;
    }

    public void ReleaseAttack()
    {
        // Restores the attack button sprite and clears world.attack_on. playerState is left
        // unchanged, so callers that want auto attack to stop set it themselves, as move and
        // StopAutoAttack do.
        h.script._player.btn_move[2].GetComponent<UnityEngine.UI.Image>().sprite = h.script._player.btn_move_downimg[4];
        h.script._world.attack_on = 0;

        m_goAutoPlayHint.SetActive(false);
    }


    // Use this for initialization
    void Start () 
	{

        gohome_Count = 0;
        anim = player_object.GetComponent<Animator>();
		anim_trash = trush_object.GetComponent<Animator>();
		rb2d = player_object_one.GetComponent<Rigidbody2D>();
		talk_com = sprite_talk.GetComponent<SpriteRenderer>();
        // cart_set indexes cart_object by world.use_cart, so it has to run again whenever use_cart
        // changes. Auto attack availability is checked 0.1 seconds later through Invoke.
        cart_set();

        //-----------Auto Play

        Invoke ("SetPlayerAutoAttack", 0.1f);

    }

	public void cart_set ()
	{
		anim_cart = cart_object[h.script._world.use_cart].GetComponent<Animator>();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.CompareTag ("cameralimit")) 
		{
			h.script._world.cameralimit_stats = 1;
		}
		if (col.gameObject.CompareTag ("npc")) 
		{
			coll = 1;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[1];
			// Npcs are told apart by object name. An unlisted name still sets coll to 1 but leaves
			// coll_num at its previous value.
			if (col.gameObject.name.Equals ("01_buyer_h2"))
			{
				coll_num = 17;
			}
			else if (col.gameObject.name.Equals ("02_sot_h2"))
			{
				coll_num = 5;
			}
			else if (col.gameObject.name.Equals ("box_machine_zombie"))
			{
				// This machine becomes usable only once On_tutorial exceeds 5. Before that, coll
				// goes back to 0 and the default icon returns, so the button attacks instead.
				if (singletone.Instance.On_tutorial > 5)
				{
					coll_num = 15;
				}
				else
				{
					coll = 0;
					h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[0];
				}
			}
			else if (col.gameObject.name.Equals ("04_bank_h"))
			{
				coll_num = 6;
			}
			else if (col.gameObject.name.Equals ("05_gamble_h"))
			{
				coll_num = 9;
			}
			else if (col.gameObject.name.Equals ("06_pub_h"))
			{
				coll_num = 4;
			}
			else if (col.gameObject.name.Equals ("10_store_h"))
			{
				coll_num = 7;
			}
			else if (col.gameObject.name.Equals ("12_store2_h"))
			{
				coll_num = 22;
			}
			else if (col.gameObject.name.Equals ("07_stall_h2"))
			{
				coll_num = 8;
			}
			else if (col.gameObject.name.Equals ("09_masic_h2"))
			{
				coll_num = 10;
			}
            else if (col.gameObject.name.Equals ("11_trade_quest"))
			{
				coll_num = 12;
				// Quest and shop npcs share coll_num 12 and pass their sub-page index to
				// ui_sub_enter as soon as the player enters, before any button press.
				h.script._world.ui_sub_enter (1);
			}
			else if (col.gameObject.name.Equals ("npc_20_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter (2);
			}
			else if (col.gameObject.name.Equals ("npc_21_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter (3);
			}
			else if (col.gameObject.name.Equals ("npc_26_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter (4);
			}
			else if (col.gameObject.name.Equals ("npc_29_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter (5);
			}
			else if (col.gameObject.name.Equals ("npc_59_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter (6);
			}
			else if (col.gameObject.name.Equals ("icon_in_sleep"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(0);
			}
			else if (col.gameObject.name.Equals ("01_exchanger"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(7);
			}
			else if (col.gameObject.name.Equals ("npc_33_buyfood"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(11);
			}
			else if (col.gameObject.name.Equals ("npc_60_quest"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(12);
			}
			else if (col.gameObject.name.Equals ("npc_34_buydrug"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(13);
			}
			else if (col.gameObject.name.Equals ("npc_35_battle"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(14);
			}
			else if (col.gameObject.name.Equals ("npc_36_buyfeiji"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(15);
			}
			else if (col.gameObject.name.Equals ("npc_37_buyfeiji01"))
			{
				coll_num = 12;
				h.script._world.ui_sub_enter(16);
			}
			else if (col.gameObject.name.Equals ("box_machine_gold"))
			{
				coll_num = 27;
			}
			else if (col.gameObject.name.Equals ("box_machine_drug"))
			{
				coll_num = 28;
			}
			else if (col.gameObject.name.Equals ("box_machine_vaccine"))
			{
				coll_num = 30;
			}
			else if (col.gameObject.name.Equals ("box_machine_help"))
			{
				coll_num = 26;
			}
			else if (col.gameObject.name.Equals ("repair_ZHP_col"))
			{
				coll_num = 35;
				h.script._world.ui_sub_enter(10);
			}
			else if (col.gameObject.name.Equals ("repair_drug_col"))
			{
				coll_num = 35;
				h.script._world.ui_sub_enter(9);
			}
			else if (col.gameObject.name.Equals ("repair_gold_col"))
			{
				coll_num = 35;
				h.script._world.ui_sub_enter(8);
			}
		}
		else if (col.gameObject.CompareTag ("spot"))
		{
			coll = 2;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[2];
		}
		if (col.gameObject.CompareTag ("bullet")) 
		{
			h.script._world.effect_damage();
			// Damage is 10 minus defense, with a floor of 1. For example, def 3 loses 7 HP, and
			// def 10 or more loses 1.
			if (h.script._player_stats.player_def >= 10) 
			{
				h.script._world.player_HP -= 1;
			} 
			else 
			{
				h.script._world.player_HP -= (10 - h.script._player_stats.player_def);
			}
			h.script._world.check_PlayerhelthData();
		} 
		else if (col.gameObject.CompareTag ("NPC_talk")) 
		{
			frame_talk.SetActive(true);
			talk_com.transform.localScale = new Vector3 (0.3f, 0.3f, 1f);
			// talk holds 12 lines per language in blocks: 0–11 by default, 12–23 for Traditional
			// Chinese and 24–35 for English, so it needs at least 36 sprites. English lines are
			// also shown at full scale instead of 0.3.
			int randomint = Random.Range (0, 12);
			if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Traditional)") 
			{
				randomint = randomint + 12;
			}
			if (I2.Loc.LocalizationManager.CurrentLanguage == "English") 
			{
				randomint = randomint + 24;
				talk_com.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			talk_com.sprite = talk [randomint];
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if (col.gameObject.CompareTag ("cameralimit")) 
		{
			h.script._world.cameralimit_stats = 0;
		} 
		else if (col.gameObject.CompareTag ("NPC_talk")) 
		{
			frame_talk.SetActive(false);
		} 
		else if (!col.gameObject.CompareTag ("coin"))
		{
			coll = 0;
			h.script._world.actionbutton_icon.GetComponent<UnityEngine.UI.Image>().sprite = h.script._world.action_icon[0];
		}
	}

	public void attack () 
	{
		if (coll.Equals (1)) 
		{
            // coll_num below 26, except 15, opens the menu with talk; 15 and anything 26 or above
            // opens it with sound. For example, bank 6 talks and gold machine 27 plays a sound.
            if (coll_num < 26 && coll_num != 15)
            {
                h.script._world.ui_enter_with_talk(coll_num);
            }
            else
            {
                h.script._world.ui_enter_with_sound(coll_num);
            }


		}
		else if (coll.Equals (2)) 
		{
			move_spot (spot_stats);
		} 
		else
		{
			// chr_attackstop is set to 1 here and never cleared in this class, so no new swing
			// starts until other code resets it.
			if (h.script._world.chr_attackstop.Equals (0)) 
			{
				h.script._world.chr_attackstop = 1;
				// The integer Range(0, 2) yields 0 or 1, picking one of two swing animations and
				// sounds evenly.
				if (Random.Range (0, 2).Equals (0))
				{
					h.script._player.atk_active();
					h.script._player.anim.SetTrigger("attack_0");
					h.script._world.sound_play (15);
				}
				else
				{
					h.script._player.atk_active();
					h.script._player.anim.SetTrigger("attack_1");
					h.script._world.sound_play (16);
				}
			}
            // With auto play on, StartAttack sets ATTACK, so Update calls attack again every frame
            // until the player moves or auto play stops.
            h.script._world.attack_on = 1;
			if(canAutoPlay) { 
				StartAttack();
			} else if (cantempAutoPlay)
			{
				StartAttack();
			}
		}
	}

    int gohome_Count;

	public void move_spot (int a) 
	{

        print("jj:inter = " + a);
        
        // Spots other than 70 and 77 show an interstitial with chance 4 in 9, because Range(0, 9)
        // yields 0–8.
        switch (a)
        {

            case 70:

                break;
            case 77:
                break;
            default:
                if (UnityEngine.Random.Range(0, 9) < 4)
                {
                    h.script._AD.ShowInterstitialAds();
                }
                break;
        }


        if (a == 77)
        {
            // Spot 77 shows an interstitial on every third use, counted by gohome_Count.
            gohome_Count++;
            if (gohome_Count == 3)
            {
                h.script._AD.ShowInterstitialAds();
                gohome_Count = 0;
            }
        }

        


        if (a.Equals(70))
		{
			// Moving to spot 70 is refused with system text 17 while world.time_stats is 3.
			if (h.script._world.time_stats.Equals (3))
			{
				h.script._world.effect_systemtext (17);
			}
			else
			{
				move_spot_sub (a);
			}
		}
		else
		{
			move_spot_sub (a);
		}
		// These run even when the move is refused.
		h.script._world.ui_clear();
		h.script._world.check_minimee();
	}

	void move_spot_sub (int a) 
	{
		// a must be a valid index into spot_object. The world's GPS value is copied from its
		// target after the jump.
		Vector3 movespot = spot_object[a].transform.position;
		player_object_one.transform.position = movespot;
		h.script._world.playerGPS = h.script._world.playerGPS_target;
		h.script._world.sound_play (10);
	}

	public void atk_active () 
	{
		Vector3 atk_spot_position = atk_spot.transform.position;
		atk_object.transform.position = atk_spot_position;
	}
		
	public void check_move_btn () 
	{
		// chr_movestats 1 (left) shows button 0 pressed, and 2 (right) shows button 1 pressed. Any
		// other value shows both idle.
		if (h.script._world.chr_movestats.Equals (1f)) 
		{
			btn_move[0].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[1];
			btn_move[1].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[2];
		}
		else if (h.script._world.chr_movestats.Equals (2f)) 
		{
			btn_move[0].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[0];
			btn_move[1].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[3];
		}
		else 
		{
			btn_move[0].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[0];
			btn_move[1].GetComponent<UnityEngine.UI.Image>().sprite = btn_move_downimg[2];
		}
	}

	private void move ()
	{
		// Speed is (player_speed + itemeffect_speed + skill 2 level × speedlevelplus) ×
		// speed_down, plus 0.25 during fever. For example, (2 + 0 + 3 × 0.1) × 1 = 2.3, or 2.55 in
		// fever. Zero input leaves velocity and chr_movestats unchanged, and nothing moves while
		// chr_attackstop is nonzero.
		if (h.script._world.chr_attackstop.Equals (0)) 
		{
			if (movevector.x < 0)
			{
				h.script._world.chr_movestats = 1;
				if (h.script._world.fever_onoff) 
				{
					rb2d.velocity = new Vector2 (-((h.script._player_stats.player_speed + 0.25f + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel * h.script._player_stats.speedlevelplus) * h.script._player_stats.speed_down), rb2d.velocity.y);
				} 
				else 
				{
					rb2d.velocity = new Vector2 (-((h.script._player_stats.player_speed + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr[2].player_skilllevel * h.script._player_stats.speedlevelplus) * h.script._player_stats.speed_down), rb2d.velocity.y);
				}
				// Facing is flipped through the sign of localScale.x. frame_talk gets the same
				// scale so the talk bubble turns with the player.
				objectScale = transform.localScale;
				objectScale.x = -Mathf.Abs (objectScale.x);
				transform.localScale = objectScale;
				objectScale.x = -Mathf.Abs (objectScale.x);
				frame_talk.transform.localScale = objectScale;
                if (canAutoPlay) {
                    ReleaseAttack();
                    playerState = PLAYERSTATE.MOVE;
                } else if (cantempAutoPlay) {
                    ReleaseAttack();
                    playerState = PLAYERSTATE.MOVE;
                }
			} 
			else if (movevector.x > 0) 
			{
				h.script._world.chr_movestats = 2;
				if (h.script._world.fever_onoff) 
				{
					rb2d.velocity = new Vector2 (((h.script._player_stats.player_speed + 0.25f + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr [2].player_skilllevel * h.script._player_stats.speedlevelplus) * h.script._player_stats.speed_down), rb2d.velocity.y);
				} 
				else 
				{
					rb2d.velocity = new Vector2 (((h.script._player_stats.player_speed + h.script._player_stats.itemeffect_speed + h.script._player_stats.player_arr [2].player_skilllevel * h.script._player_stats.speedlevelplus) * h.script._player_stats.speed_down), rb2d.velocity.y);
				}
				objectScale = transform.localScale;
				objectScale.x = Mathf.Abs (objectScale.x);
				transform.localScale = objectScale;
				frame_talk.transform.localScale = objectScale;
                if (canAutoPlay) {
                    ReleaseAttack();
                    playerState = PLAYERSTATE.MOVE;
                } else if (cantempAutoPlay) {
                    ReleaseAttack();
                    playerState = PLAYERSTATE.MOVE;
                }
            }
        }
		check_move_btn();
	}

	Vector3 poolinput () {

		// Only the horizontal axis is read. The vector is normalized if its length exceeds 1.
		Vector3 dir = Vector3.zero;

		dir.x = joystick.Horizontal ();

		if (dir.magnitude > 1F)
		{
			dir.Normalize ();
		}
		return dir;
	}

	// Update is called once per frame
	void Update ()
	{
		// Order matters: move writes chr_movestats before the animators read it in the same frame.
		movevector = poolinput ();
		move ();
		anim.SetFloat ("movestats", h.script._world.chr_movestats);
		anim_cart.SetFloat ("movestats_cart", h.script._world.chr_movestats);
		anim_trash.SetFloat ("trash_stauts", h.script._world.trash_stauts);
		anim_trash.SetFloat ("movestats", h.script._world.chr_movestats);
        //----Auto Play
        if (canAutoPlay)
        {
            if (playerState == PLAYERSTATE.ATTACK)
            {
                attack();
                m_goAutoPlayHint.SetActive(true);
            }
        }
        else if (cantempAutoPlay)
        {
            if (playerState == PLAYERSTATE.ATTACK)
            {
                attack();
                m_goAutoPlayHint.SetActive(true);
            }
        }
    }

    //-----Auto Play

    public void StopAutoAttack()
    {
        // Setting IDLE stops Update from calling attack every frame.
        ReleaseAttack();
        playerState = PLAYERSTATE.IDLE;
    }

    /// <summary>
    /// Temporary auto attack switch, set through SetCanTempAutoPlay and independent of the
    /// inventory item.
    /// </summary>
    public bool cantempAutoPlay;

    public void SetCanTempAutoPlay(bool _auto)
    {

        cantempAutoPlay = _auto;

        // Turning the flag off also stops any running auto attack and shows autoplay hints 1 and
        // 2. Turning it on hides them.
        if (!_auto)
        {
            StopAutoAttack();
            h.script._world.autoplayhint[1].SetActive(true);
            h.script._world.autoplayhint[2].SetActive(true);
        }
        else
        {
            Debug.Log("Auto play hint.");
            h.script._world.autoplayhint[1].SetActive(false);
            h.script._world.autoplayhint[2].SetActive(false);
        }

        
    }

    Touch tempTouchs;

    [SerializeField]
    GameObject m_goAutoPlayHint;
}
