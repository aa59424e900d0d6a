/*
 * Runs one breakable field object: it takes weapon hits, tracks its own health and pays out
 * rewards when that health runs out. Health comes from the stats entry chosen by object_num, but
 * only on the first weapon contact. object_reset, run from OnEnable, clears that state so a
 * re-enabled instance starts fresh. Each hit rolls for a critical, subtracts damage built from the
 * player stats, plays a hit animation and rescales the health bar. On destruction it spawns
 * effects and coins from the pool and grants experience. It then either runs a special case or, if
 * the cart still has room, fills inventory slots through item_get, item_get_test and item_get_sub.
 */
using UnityEngine;
using UnityEngine.UI;


public class object_mob_script : MonoBehaviour
{
    #region VARIABLES

    /// <summary>
    /// Index into _all_stats.object_arr for max_hp, grade, exp, drop_num and drop_source; the
    /// values 43 to 46 also select special branches below.
    /// </summary>
    public int object_num;


    public GameObject hp_bar;
    public GameObject hp_frame;
    public SpriteRenderer hp_grade_frame;

    /// <summary>
    /// Overwritten with the table's max_hp on the first weapon hit; the killing blow can push it
    /// below zero.
    /// </summary>
    public float hp;
    #endregion


    #region PRIVATE_FIELDS

    private Animator object_anim;

    /// <summary>
    /// 0 until the first weapon hit, then 1; it gates the one-time health load and keeps the bar
    /// visible after the player walks away.
    /// </summary>
    private int first_attack;

    #endregion
    void Start()
    {

        object_anim = gameObject.GetComponent<Animator>();
    }

    void OnEnable()
    {
        object_reset();

    }


    /// <summary>
    /// Hides the bar and restores it to full width; hp is left alone because the next first hit
    /// reloads it.
    /// </summary>
    public void object_reset()
    {
        first_attack = 0;

        hp_frame.SetActive(false);
        hp_bar.transform.localScale = new Vector2(1, hp_bar.transform.localScale.y);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //무기 충돌시
        if (col.gameObject.CompareTag("attack_col"))
        {
            if (first_attack.Equals(0))
            {
                hp = h.script._all_stats.object_arr[object_num].max_hp;
                hp_frame.SetActive(true);
                hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
                first_attack = 1;
            }
            // Random.Range(0, 30) yields 0 to 29, so 0 to 4 makes a critical: 5 chances in 30, or
            // 1 in 6.
            int chance = Random.Range(0, 30);

            if (chance < 5)
            { //크리티컬형

                // Base damage is player_atk plus player_arr[1]'s skill level times atklevelplus
                // plus itemeffect_atk, tripled on a critical. With atk 10, skill level 2,
                // atklevelplus 5 and item bonus 3 the base is 23 and a critical takes 69; fever at
                // player level 10 adds 120 more.
                h.script._player_stats.effectsound_play(7);

                //일반공격력 + (스킬1공격력)  X 3배(크리티컬)
                hp -= (h.script._player_stats.player_atk + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk) * 3;


                if (h.script._world.fever_onoff)
                {
                    hp -= 100 + h.script._player_stats.player_level * 2;
                }

                if (h.script._player_stats.atk_plus_onoff.Equals(1))
                {
                    hp -= 200 + h.script._player_stats.player_level * 2;
                }
            }
            else
            {
                // A normal hit takes the untripled base, with smaller fever (40 + level) and
                // atk_plus (100 + level) bonuses; both bonuses stack when both are on.
                h.script._player_stats.effectsound_play(6);
                //일반공격력 + (스킬1공격력)
                hp -= h.script._player_stats.player_atk + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk;

                if (h.script._world.fever_onoff)
                {
                    hp -= 40 + h.script._player_stats.player_level;
                }

                if (h.script._player_stats.atk_plus_onoff.Equals(1))
                {
                    hp -= 100 + h.script._player_stats.player_level;
                }
            }



            h.script._quest.quest_plus(0, 1);//Quest

            // These three objects alternate two hit animations: Random.Range(0, 10) gives 0 to 9,
            // so 0 to 6 picks attack_col 7 times in 10 and the rest attack_col1.
            if (object_num.Equals(46) || object_num.Equals(45) || object_num.Equals(43))
            {
                int chance_ani = Random.Range(0, 10);
                if (chance_ani <= 6)
                {
                    object_anim.SetTrigger("attack_col");
                }
                else
                {
                    object_anim.SetTrigger("attack_col1");
                }

            }
            else
            {
                object_anim.SetTrigger("attack_col");
            }

            //HPBAR
            hp_bar.transform.localScale = new Vector2(hp / h.script._all_stats.object_arr[object_num].max_hp, hp_bar.transform.localScale.y);



            // The bar was just scaled to hp / max_hp, e.g. 30 left of 120 gives an x scale of
            // 0.25. At zero or below, every reward step below runs.
            if (hp <= 0)
            {

                h.script._player_stats.effectsound_play(8);


                h.script._objPool.Get("effect_broken");

                // 8 to 15 coins, drawn once per kill.
                for (int x = 0, coins = Random.Range(8, 16); x < coins; x++)
                { //돈 다발
                    h.script._objPool.Get("field_coin_00");
                }



                // Deactivating does not stop this method; the reward code below still runs, and
                // OnEnable calls object_reset when the object is reused.
                gameObject.SetActive(false);

                h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp;
                h.script._player_stats.check_player_level();

                // Object 44 grants no loot: it calls start_fever(false) and advances quest 16
                // instead.
                if (object_num.Equals(44))
                {
                    h.script._world.start_fever(false);
                    h.script._quest.quest_plus(16, 1); //Quest
                }
                else
                {
                    // Loot is taken only while the current weight is strictly below the capacity
                    // of the cart in use; at exactly the capacity it is refused with system text
                    // 0.
                    if (h.script._world.player_weight < h.script._all_stats.cart_arr[h.script._world.use_cart].weight)
                    {
                        h.script._world.effect(3); //딩동

                        // All pickup icons are hidden first so icons from a previous kill with
                        // more drops don't stay on screen.
                        for (int x = 0; x < h.script._world.itemget_object.Length; x++)
                        {
                            h.script._world.itemget_object[x].SetActive(false);
                        }

                        // One icon per drop up to drop_num; item_get handles drop indices 0 to 4.
                        for (int x = 0; x < h.script._all_stats.object_arr[object_num].drop_num; x++)
                        {
                            item_get(x);
                            h.script._world.itemget_object[x].SetActive(true);
                        }
                    }
                    else
                    {
                        h.script._world.effect_systemtext(0); //카트 무게가 무거워서 못먹음
                    }

                }
                // Inventory and weight are rechecked even when loot was refused, and quest 28
                // counts every kill.
                h.script._world.check_inven();
                h.script._world.check_weight();
                h.script._quest.quest_plus(28, 1); //Quest
                // Object 45 also stores ending_complete = 1 through SecurityPlayerPrefs and saves
                // at once, after opening UI 20.
                if (object_num.Equals(45))
                {
                    h.script._world.effect_refresh();
                    h.script._world.ui_enter(20);
                    singletone.Instance.ending_complete = 1;
                    SecurityPlayerPrefs.SetString("Ending_complete", singletone.Instance.ending_complete.ToString());
                    SecurityPlayerPrefs.Save();

                }
            }
        }
        else if (col.gameObject.CompareTag("Player"))
        {
            hp_frame.SetActive(true);
            hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Once the object has been hit, the bar stays visible after the player leaves.
            if (first_attack.Equals(0))
            {
                hp_frame.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps drop index a to drop_source[2a] (item id), drop_source[2a + 1] (count limit) and pickup
    /// icon a; e.g. a = 2 uses entries 4 and 5 and icon 2. The plain sprite is set first so
    /// item_get_sub can replace it.
    /// </summary>
    private void item_get(int a)
    {
        switch (a)
        {
            case 0:
                item_get_test(0, 1, 0);
                h.script._world.itemget_object[0].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[0]].sprite;
                item_get_sub(0, 0);

                break;
            case 1:
                item_get_test(2, 3, 1);
                h.script._world.itemget_object[1].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[2]].sprite;

                item_get_sub(1, 2);
                break;
            case 2:
                item_get_test(4, 5, 2);
                h.script._world.itemget_object[2].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[4]].sprite;

                item_get_sub(2, 4);
                break;
            case 3:
                item_get_test(6, 7, 3);
                h.script._world.itemget_object[3].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[6]].sprite;
                item_get_sub(3, 6);

                break;
            case 4:
                item_get_test(8, 9, 4);
                h.script._world.itemget_object[4].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[8]].sprite;
                item_get_sub(4, 8);

                break;
        }

    }

    /// <summary>
    /// Shows sprite_up in icon a when drop_source[b] equals item0 or item1 of the upgrade entry at
    /// any machine's current level; only the picture changes, never the inventory.
    /// </summary>
    private void item_get_sub(int a, int b)
    {
        for (int x = 0; x < h.script._world.machine_level.Length; x++)
        {
            if (h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[x]].item0) ||
                h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[x]].item1))
            {
                h.script._world.itemget_object[a].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[b]].sprite_up;
            }
        }


    }


    /// <summary>
    /// Adds drop_source[a] with a random count and writes that count into itemget_text[c]. An
    /// occupied slot holding the same item is stacked on; an empty slot is filled only after the
    /// whole array has been scanned without a match.
    /// </summary>
    private void item_get_test(int a, int b, int c)
    {
        for (int x = 0; x < h.script._inven_stats.inven_arr.Length; x++)
        { //인벤에 이미 그게 있으면 거기에 넣는다.

            if (h.script._inven_stats.inven_arr[x].stats.Equals(1))
            {

                if (h.script._inven_stats.inven_arr[x].item.Equals(h.script._all_stats.object_arr[object_num].drop_source[a]))
                { //찾아봐라 
                    // Int Random.Range excludes its upper bound, so a count limit of 5 gives 1 to
                    // 4.
                    int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);

                    h.script._inven_stats.inven_arr[x].item_num += item_add;


                    h.script._world.itemget_text[c].text = item_add.ToString();
                    break;
                }
                else
                { //지금 슬롯에는 들은 아이템이 없어!
                    // Only at the last slot is it certain that no slot holds this item, so the
                    // first-empty search starts here. With slots [item 7, empty, item 9] and a
                    // drop of item 5, x = 2 fails to match and y = 1 receives it.
                    if (x.Equals(h.script._inven_stats.inven_arr.Length - 1))
                    { //다음 슬롯이 없으면 새슬롯을 찾자!
                        for (int y = 0; y < h.script._inven_stats.inven_arr.Length; y++)
                        {
                            if (h.script._inven_stats.inven_arr[y].stats.Equals(0))
                            { //빈슬롯을 찾아 넣자! 
                                int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);


                                if (item_add <= 0)
                                {
                                    break;
                                }
                                h.script._inven_stats.inven_arr[y].stats = 1;
                                h.script._inven_stats.inven_arr[y].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                                h.script._inven_stats.inven_arr[y].item_num += item_add;

                                h.script._world.itemget_text[c].text = item_add.ToString();

                                break;
                            }
                            else if (y.Equals(h.script._inven_stats.inven_arr.Length - 1))
                            { //다음 슬롯이 없으면 먹을 수 없습니다!.
                                // Reached only when every slot is occupied and none holds this
                                // item; the drop is lost and system text 1 is shown.
                                h.script._world.effect_systemtext(1);
                            }
                        }
                    }

                }
            }
            else
            { //현재슬롯이 비어 있으니 여기에 넣으셈.
                // An empty slot that isn't last is skipped, since a later slot may still hold this
                // item; an empty last slot also starts the first-empty search.
                if (x.Equals(h.script._inven_stats.inven_arr.Length - 1))
                {
                    for (int y = 0; y < h.script._inven_stats.inven_arr.Length; y++)
                    {
                        if (h.script._inven_stats.inven_arr[y].stats.Equals(0))
                        { //빈슬롯을 찾아 넣자! 
                            int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b]);

                            if (item_add <= 0)
                            {
                                break;
                            }
                            h.script._inven_stats.inven_arr[y].stats = 1;
                            h.script._inven_stats.inven_arr[y].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                            h.script._inven_stats.inven_arr[y].item_num += item_add;

                            h.script._world.itemget_text[c].text = item_add.ToString();
                            break;
                        }
                        else if (y.Equals(h.script._inven_stats.inven_arr.Length - 1))
                        { //다음 슬롯이 없으면 먹을 수 없습니다!.

                            h.script._world.effect_systemtext(1);
                        }
                    }
                }
            }
        }
    }
}
