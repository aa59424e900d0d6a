/*
 * Controls a breakable tutorial object that wakes on its first hit and loses hp on each attack_col
 * trigger. When hp reaches zero or below it disappears and spawns an effect and coins. It also
 * grants experience, adds drops to the inventory if the weight limit allows, then marks tutorial
 * step 0 complete and refreshes the tutorial. Each time it is enabled, object_reset hides the hp
 * frame, fills the bar and disables the animator. item_get, item_get_test and item_get_sub turn
 * the drop slots of its stats entry into inventory changes and pickup icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class tuto_object : MonoBehaviour {
    //몬스터 종류
    public int object_num;
    //체력바 오브젝트
    public GameObject hp_bar;
    //체력바 틀 오브젝트
    public GameObject hp_frame;
    //체력바 등급
    public SpriteRenderer hp_grade_frame;


    //체력
    public float hp;
    //안전지역 발생
    public int safe_num;



    //오브젝트 애니메이터
    Animator object_anim;

    //첫 공격 판별
    int first_attack;

    bool isFirstTuto = true;

    void Start() {
        object_anim = gameObject.GetComponent<Animator>();
    }

    void OnEnable() {
        // object_reset uses GetComponent rather than object_anim because OnEnable runs before
        // Start, when object_anim is not yet set.
        object_reset();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.CompareTag("attack_col")) {
            // The first hit sets hp, shows the frame, enables the animator and picks the frame
            // sprite from the object's grade.
            if(first_attack.Equals(0)) {
                hp = 30;
                hp_frame.SetActive(true);
                gameObject.GetComponent<Animator>().enabled = true;
                hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
                first_attack = 1;
            }
            // The integer range gives 0 to 29, so 5 of 30 values (1 in 6) deal triple damage.
            // Example: atk 10 + skill level 2 × atklevelplus 3 + item 4 = 20, or 60 on a critical
            // hit.
            if(Random.Range(0, 30) < 5) {
                h.script._player_stats.effectsound_play(7);
                hp -= (h.script._player_stats.player_atk + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk) * 3;
            }
            else {
                h.script._player_stats.effectsound_play(6);
                hp -= (h.script._player_stats.player_atk + h.script._player_stats.player_arr[1].player_skilllevel * h.script._player_stats.atklevelplus + h.script._player_stats.itemeffect_atk);
            }
            object_anim.SetTrigger("attack_col");
            // Bar width is hp over max_hp: hp 15 with max_hp 30 gives a scale of 0.5.
            hp_bar.transform.localScale = new Vector2(hp / h.script._all_stats.object_arr[object_num].max_hp, hp_bar.transform.localScale.y);
            if(hp <= 0) {
                // Enabling the object again restores it through OnEnable.
                gameObject.SetActive(false);
                h.script._player_stats.effectsound_play(8);
                h.script._objPool.Get("effect_broken");
                // Integer range gives 8 to 15 coins.
                for(int j = 0, coins = Random.Range(8, 16); j < coins; j++) {
                    h.script._objPool.Get("field_coin_00");
                }
                //경험치
                h.script._player_stats.player_exp += h.script._all_stats.object_arr[object_num].exp;
                h.script._player_stats.check_player_level();
                //아이템
                if(h.script._world.player_weight < h.script._all_stats.cart_arr[h.script._world.use_cart].weight) {
                    h.script._world.effect(3);
                    // Hides every pickup slot first, so only this kill's drops are shown.
                    for(int m = 0; m < h.script._world.itemget_object.Length; m++) {
                        h.script._world.itemget_object[m].SetActive(false);
                    }
                    //아이템
                    for(int j = 0; j < h.script._all_stats.object_arr[object_num].drop_num; j++) {
                        item_get(j);
                        h.script._world.itemget_object[j].SetActive(true);
                    }
                }
                else {
                    h.script._world.effect_systemtext(0);
                }

                // Destroying this object completes step 0; check_tutorial then moves to the next
                // step and saves.
                h.script._tuto.tutorial_arr[0].tuto_completed = 1;
                h.script._tuto.check_tutorial();
                h.script._world.check_inven();
                h.script._world.check_weight();
                h.script._quest.quest_plus(28, 1);
            }
        }
        else if(col.gameObject.CompareTag("Player")) {
            // Player contact shows the frame; OnTriggerExit2D hides it again only before the first
            // hit.
            hp_frame.SetActive(true);
            hp_grade_frame.sprite = h.script._world.object_hpbar_frame[h.script._all_stats.object_arr[object_num].grade];
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        if(col.gameObject.CompareTag("Player")) {
            if(first_attack.Equals(0)) {
                hp_frame.SetActive(false);
            }
        }
    }

    //재소환 초기화
    public void object_reset() {
        first_attack = 0;
        hp_frame.SetActive(false);
        hp_bar.transform.localScale = new Vector2(1, hp_bar.transform.localScale.y);
        gameObject.GetComponent<Animator>().enabled = false;
    }



    //Item_get 화면 처리
    void item_get(int a) {
        // drop_source holds pairs: item id at index 2a and maximum amount at index 2a+1, and slot
        // a of the pickup UI shows them. Example: a = 1 uses drop_source[2] and drop_source[3] and
        // fills slot 1.
        switch(a) {
            //아이템1
            case 0:
            item_get_test(0, 1, 0);
            // Sets the normal sprite first; item_get_sub may then swap it for sprite_up.
            h.script._world.itemget_object[0].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[0]].sprite;
            item_get_sub(0, 0);
            break;

            //아이템2
            case 1:
            item_get_test(2, 3, 1);
            h.script._world.itemget_object[1].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[2]].sprite;
            item_get_sub(1, 2);
            break;

            //아이템3
            case 2:
            item_get_test(4, 5, 2);
            h.script._world.itemget_object[2].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[4]].sprite;
            item_get_sub(2, 4);
            break;

            //아이템4
            case 3:
            item_get_test(6, 7, 3);
            h.script._world.itemget_object[3].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[6]].sprite;
            item_get_sub(3, 6);
            break;

            //아이템5
            case 4:
            item_get_test(8, 9, 4);
            h.script._world.itemget_object[4].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[8]].sprite;
            item_get_sub(4, 8);
            break;
        }
    }

    //item_get_sub 부분
    void item_get_sub(int a, int b) {
        //머신 업그레이드 재료 체크
        for(int i = 0; i < h.script._world.machine_level.Length; i++) {
            // If the dropped item is item0 or item1 of the upgrade entry for any machine's current
            // level, the icon uses sprite_up.
            if(h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item0) || h.script._all_stats.object_arr[object_num].drop_source[b].Equals(h.script._all_stats.machine_upgrade_arr[h.script._world.machine_level[i]].item1)) {
                h.script._world.itemget_object[a].GetComponent<Image>().sprite = h.script._all_stats.source_arr[h.script._all_stats.object_arr[object_num].drop_source[b]].sprite_up;
            }
        }
    }

    //itemget_test
    void item_get_test(int a, int b, int c) {
        // Adds the drop to the first occupied slot holding the same item. If the loop reaches the
        // last slot without a match, it fills the first empty slot (stats 0). If no slot is empty,
        // system text 1 is shown.
        for(int j = 0; j < h.script._inven_stats.inven_arr.Length; j++) {
            if(h.script._inven_stats.inven_arr[j].stats.Equals(1)) {
                if(h.script._inven_stats.inven_arr[j].item.Equals(h.script._all_stats.object_arr[object_num].drop_source[a])) {
                    // Integer range gives 1 up to the maximum: a maximum of 3 yields 1, 2 or 3.
                    int num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                    h.script._inven_stats.inven_arr[j].item_num += num;
                    h.script._world.itemget_text[c].text = num.ToString();
                    break;
                }
                else if(j.Equals(h.script._inven_stats.inven_arr.Length - 1)) {
                    for(int k = 0; k < h.script._inven_stats.inven_arr.Length; k++) {
                        if(h.script._inven_stats.inven_arr[k].stats.Equals(0)) {
                            int num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                            if(num <= 0) {
                                break;
                            }
                            h.script._inven_stats.inven_arr[k].stats = 1;
                            h.script._inven_stats.inven_arr[k].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                            h.script._inven_stats.inven_arr[k].item_num += num;
                            h.script._world.itemget_text[c].text = num.ToString();
                            break;
                        }
                        else if(k.Equals(h.script._inven_stats.inven_arr.Length - 1)) {
                            h.script._world.effect_systemtext(1);
                        }
                    }
                }
            }
            else if(j.Equals(h.script._inven_stats.inven_arr.Length - 1)) {
                for(int k = 0; k < h.script._inven_stats.inven_arr.Length; k++) {
                    if(h.script._inven_stats.inven_arr[k].stats.Equals(0)) {
                        int num = Random.Range(1, h.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                        if(num <= 0) {
                            break;
                        }
                        h.script._inven_stats.inven_arr[k].stats = 1;
                        h.script._inven_stats.inven_arr[k].item = h.script._all_stats.object_arr[object_num].drop_source[a];
                        h.script._inven_stats.inven_arr[k].item_num += num;
                        h.script._world.itemget_text[c].text = num.ToString();
                        break;
                    }
                    else if(k.Equals(h.script._inven_stats.inven_arr.Length - 1)) {
                        h.script._world.effect_systemtext(1);
                    }
                }
            }
        }
    }
}
