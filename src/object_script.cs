/*
 * Runs the same hit, damage and loot model as the mob object, with extra branches. Object 39's
 * first hit opens a UI and records safe_num, and its destruction pays gems or gold instead of
 * loot. A one-time tutorial fires once 100 health has been removed. An experience bonus may apply,
 * and per-type quest counters advance on destruction. The Animator stays disabled until the object
 * is first hit.
 */
using UnityEngine;
using UnityEngine.UI;
public class object_script : MonoBehaviour
{
    #region VARIABLES

    public int object_num;

    public GameObject hp_bar;
    public GameObject hp_frame;
    public SpriteRenderer hp_grade_frame;
    public float hp;
    /// <summary>
    /// Written to _world.safe_broke on the first weapon hit of object 39.
    /// </summary>
    public int safe_num;
    #endregion


    #region PRIVATE_FIELDS

    private Animator object_anim;

    private int first_attack;
    /// <summary>
    /// Health at the first hit, kept so the damage dealt so far (maxhp - hp) can be measured for
    /// the tutorial check.
    /// </summary>
    private float maxhp;
    /// <summary>
    /// Below 50 it is passed to quest_sub_plus on destruction; 50 or more skips that call.
    /// </summary>
    public int object_num_forQuest;

    #endregion


    void Awake()
    {


    }


    void Start()
    {
        object_anim = gameObject.GetComponent<Animator>();
    }

    void OnEnable()
    {
        object_reset();

    }


    void OnTriggerEnter2D(Collider2D col)
    {
        //무기 충돌시
        if (col.gameObject.CompareTag("attack_col"))
        {
            if (first_attack.Equals(0))
            {

                if (object_num.Equals(39))
                {
                    h.script._world.ui_enter(29);
                    h.script._world.safe_broke = safe_num;
                }

                hp = h.script._all_stats.object_arr[object_num].max_hp;
                maxhp = hp;
                hp_frame.SetActive(true);
                // The Animator is off while untouched, so it is enabled here before the attack_col
                // trigger below.
                gameObject.GetComponent<Animator>().enabled = true;
                hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
                first_attack = 1;
            }
            // Crit roll: 0 to 29, with 0 to 4 critical (1 in 6). At player level 20 with base
            // damage 40, a critical with fever and atk_plus both on takes 120 + 140 + 240 = 500; a
            // normal hit takes 40 + 60 + 120 = 220.
            int chance = Random.Range(0, 30);

            if (chance < 5)
            { //크리티컬형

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
            // Unlike the mob object, every type here uses the single attack_col trigger.
            object_anim.SetTrigger("attack_col");

            //HPBAR
            hp_bar.transform.localScale = new Vector2(hp / h.script._all_stats.object_arr[object_num].max_hp, hp_bar.transform.localScale.y);


            // Once at least 100 health is gone (for example max 250 and 140 left), the tutorial is
            // added. Setting IsShowDrinkBtn to 1 and storing it under the showdrink PlayerPrefs
            // key keeps this from repeating.
            if(maxhp-hp >= 100)
            {
                Debug.Log($"hp = {hp}");
                if(h.script._world.IsShowDrinkBtn == 0)
                {
                    h.script._tuto.AddTuto();
                    h.script._world.IsShowDrinkBtn = 1;
                    PlayerPrefs.SetInt("showdrink", h.script._world.IsShowDrinkBtn);
                }
            }


            // The object is hidden first and the rest of the method still runs; first_attack and
            // the bar are reset on the next OnEnable.
            if (hp <= 0)
            {

                h.script._player_stats.effectsound_play(8);


                h.script._objPool.Get("effect_broken");

                // The bound is drawn again on each loop test, so the coin count differs per kill.
                for (int x = 0; x < Random.Range(8, 16); x++)
                { //돈 다발
                    h.script._objPool.Get("field_coin_00");
                }



                gameObject.SetActive(false);

                // itemeffect_exp raises the reward by a fifth: an exp of 50 becomes 60.
                if (h.script._player_stats.itemeffect_exp)
                {
                    h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp*1.2f;
                }
                else
                {
                    h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp;
                }

                h.script._player_stats.check_player_level();

                if (object_num_forQuest < 50)
                {
                    h.script._quest.quest_sub_plus(object_num_forQuest);
                }


                // Object 39 yields no inventory loot; it advances quest 23 and pays currency
                // instead.
                if (object_num.Equals(39))
                {
                    h.script._quest.quest_plus(23, 1); //Quest
                    
                    // Random.Range(0, 100) gives 0 to 99, so 0 to 10 is 11 chances in 100 for gems
                    // (2, or 4 with itemeffect_masic). Otherwise gold between 50 and 999,999 is
                    // paid, since the int upper bound is excluded.
                    int chance_dia = Random.Range(0, 100);
                    if (chance_dia <= 10)
                    {
                        if (h.script._player_stats.itemeffect_masic)
                        {
                            h.script._world.effect(6);
                            h.script._world.dia += 4;
                            h.script._world.effect(6);
                        }
                        else
                        {
                            h.script._world.effect(6);
                            h.script._world.dia += 2;
                            h.script._world.effect(6);
                        }
                    }
                    else
                    {
                        h.script._world.effect(5);
                        h.script._world.gold += Random.Range(50, 1000000);
                        h.script._world.effect(5);
                    }


                    // Runs once after either branch has changed dia or gold.
                    h.script._world.check_moneyData();
                }
                else
                {
                    //파트너 레벨업 퀘스트
                    if (object_num.Equals(19) || object_num.Equals(28) || object_num.Equals(29))
                    {
                        // Each listed group of object numbers feeds one of quests 5 to 9; types in
                        // no group add nothing here.
                        h.script._quest.quest_plus(5, 1); //Quest
                    }
                    else if (object_num.Equals(7) || object_num.Equals(41))
                    {
                        h.script._quest.quest_plus(6, 1); //Quest
                    }
                    else if (object_num.Equals(1) || object_num.Equals(2) || object_num.Equals(4) || object_num.Equals(40) || object_num.Equals(42))
                    {
                        h.script._quest.quest_plus(7, 1); //Quest
                    }
                    else if (object_num.Equals(33) || object_num.Equals(38))
                    {
                        h.script._quest.quest_plus(8, 1); //Quest
                    }
                    else if (object_num.Equals(35) || object_num.Equals(36))
                    {
                        h.script._quest.quest_plus(9, 1); //Quest
                    }

                    // The same strict weight test as the mob object: the pickup display is cleared
                    // and refilled only while player_weight is below the cart's capacity.
                    if (h.script._world.player_weight < h.script._all_stats.cart_arr[h.script._world.use_cart].weight)
                    {
                        h.script._world.effect(3); //딩동

                        for (int x = 0; x < h.script._world.itemget_object.Length; x++)
                        {
                            h.script._world.itemget_object[x].SetActive(false);
                        }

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
                // These run for every destroyed object, including the safe and refused loot.
                h.script._world.check_inven();
                h.script._world.check_weight();
                h.script._quest.quest_plus(28, 1); //Quest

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
            if (first_attack.Equals(0))
            {
                hp_frame.SetActive(false);
            }
        }
    }

    public void object_reset()
    {
        first_attack = 0;

        hp_frame.SetActive(false);
        hp_bar.transform.localScale = new Vector2(1, hp_bar.transform.localScale.y);
        // GetComponent is called directly because OnEnable runs before Start on first activation,
        // when object_anim is still unset.
        gameObject.GetComponent<Animator>().enabled = false;

    }

    /// <summary>
    /// Drop index a reads item id drop_source[2a] and count limit drop_source[2a + 1] into pickup
    /// icon a; for a = 4 that is entries 8 and 9 and icon 4.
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
    /// Upgrade icon swap as in the mob object, except that machine levels of 9 or more are skipped,
    /// so their item0 and item1 never change the icon.
    /// </summary>
    private void item_get_sub(int a, int b)
    {
        for (int x = 0; x < h.script._world.machine_level.Length; x++)
        {
            if (h.script._world.machine_level[x] < 9)
            {
                if (h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[x]].item0) ||
                h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[x]].item1))
                {
                    h.script._world.itemget_object[a].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[b]].sprite_up;
                }
            }
        }


    }


    /// <summary>
    /// Stack-first insert: an occupied slot with the same item takes the count; otherwise the first
    /// empty slot does, found only once the scan reaches the last slot.
    /// </summary>
    private void item_get_test(int a, int b, int c)
    {
        for (int x = 0; x < h.script._inven_stats.inven_arr.Length; x++)
        { //인벤에 이미 그게 있으면 거기에 넣는다.

            if (h.script._inven_stats.inven_arr[x].stats.Equals(1))
            {

                if (h.script._inven_stats.inven_arr[x].item.Equals(h.script._all_stats.object_arr[object_num].drop_source[a]))
                { //찾아봐라 
                    // The + 1 makes the limit inclusive: a limit of 5 gives 1 to 5, and a limit of
                    // 1 always gives 1.
                    int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);

                    h.script._inven_stats.inven_arr[x].item_num += item_add;


                    h.script._world.itemget_text[c].text = item_add.ToString();
                    break;
                }
                else
                { //지금 슬롯에는 들은 아이템이 없어!
                    // The last slot holds a different item, so no stack exists and the first-empty
                    // search starts here.
                    if (x.Equals(h.script._inven_stats.inven_arr.Length - 1))
                    { //다음 슬롯이 없으면 새슬롯을 찾자!
                        for (int y = 0; y < h.script._inven_stats.inven_arr.Length; y++)
                        {
                            if (h.script._inven_stats.inven_arr[y].stats.Equals(0))
                            { //빈슬롯을 찾아 넣자! 
                                int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);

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
                                // A full inventory with no matching stack discards the drop and
                                // shows system text 1.
                                h.script._world.effect_systemtext(1);
                            }
                        }
                    }

                }
            }
            else
            { //현재슬롯이 비어 있으니 여기에 넣으셈.
                // Example with slots [empty, item 3, empty] and a drop of item 8: nothing matches,
                // x = 2 is empty and last, and y = 0 receives the item.
                if (x.Equals(h.script._inven_stats.inven_arr.Length - 1))
                {
                    for (int y = 0; y < h.script._inven_stats.inven_arr.Length; y++)
                    {
                        if (h.script._inven_stats.inven_arr[y].stats.Equals(0))
                        { //빈슬롯을 찾아 넣자! 
                            int item_add = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);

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
