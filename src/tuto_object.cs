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
        object_reset();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.CompareTag("attack_col")) {
            if(first_attack.Equals(0)) {
                hp = 30;
                hp_frame.SetActive(true);
                gameObject.GetComponent<Animator>().enabled = true;
                hp_grade_frame.sprite = Main.script._world.object_hpbar_frame[Main.script._all_stats.object_arr[object_num].grade];
                first_attack = 1;
            }
            if(Random.Range(0, 30) < 5) {
                Main.script._player_stats.effectsound_play(7);
                hp -= (Main.script._player_stats.player_atk + Main.script._player_stats.player_arr[1].player_skilllevel * Main.script._player_stats.atklevelplus + Main.script._player_stats.itemeffect_atk) * 3;
            }
            else {
                Main.script._player_stats.effectsound_play(6);
                hp -= (Main.script._player_stats.player_atk + Main.script._player_stats.player_arr[1].player_skilllevel * Main.script._player_stats.atklevelplus + Main.script._player_stats.itemeffect_atk);
            }
            object_anim.SetTrigger("attack_col");
            hp_bar.transform.localScale = new Vector2(hp / Main.script._all_stats.object_arr[object_num].max_hp, hp_bar.transform.localScale.y);
            if(hp <= 0) {
                gameObject.SetActive(false);
                Main.script._player_stats.effectsound_play(8);
                Main.script._objPool.Get("effect_broken");
                for(int j = 0; j < Random.Range(8, 16); j++) {
                    Main.script._objPool.Get("field_coin_00");
                }
                //경험치
                Main.script._player_stats.player_exp += Main.script._all_stats.object_arr[object_num].exp;
                Main.script._player_stats.check_player_level();
                //아이템
                if(Main.script._world.player_weight < Main.script._all_stats.cart_arr[Main.script._world.use_cart].weight) {
                    Main.script._world.effect(3);
                    for(int m = 0; m < Main.script._world.itemget_object.Length; m++) {
                        Main.script._world.itemget_object[m].SetActive(false);
                    }
                    //아이템
                    for(int j = 0; j < Main.script._all_stats.object_arr[object_num].drop_num; j++) {
                        item_get(j);
                        Main.script._world.itemget_object[j].SetActive(true);
                    }
                }
                else {
                    Main.script._world.effect_systemtext(0);
                }

                Main.script._tuto.tutorial_arr[0].tuto_completed = 1;
                Main.script._tuto.check_tutorial();
                Main.script._world.check_inven();
                Main.script._world.check_weight();
                Main.script._quest.quest_plus(28, 1);
            }
        }
        else if(col.gameObject.CompareTag("Player")) {
            hp_frame.SetActive(true);
            hp_grade_frame.sprite = Main.script._world.object_hpbar_frame[Main.script._all_stats.object_arr[object_num].grade];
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
        switch(a) {
            //아이템1
            case 0:
            item_get_test(0, 1, 0);
            Main.script._world.itemget_object[0].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[0]].sprite;
            item_get_sub(0, 0);
            break;

            //아이템2
            case 1:
            item_get_test(2, 3, 1);
            Main.script._world.itemget_object[1].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[2]].sprite;
            item_get_sub(1, 2);
            break;

            //아이템3
            case 2:
            item_get_test(4, 5, 2);
            Main.script._world.itemget_object[2].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[4]].sprite;
            item_get_sub(2, 4);
            break;

            //아이템4
            case 3:
            item_get_test(6, 7, 3);
            Main.script._world.itemget_object[3].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[6]].sprite;
            item_get_sub(3, 6);
            break;

            //아이템5
            case 4:
            item_get_test(8, 9, 4);
            Main.script._world.itemget_object[4].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[8]].sprite;
            item_get_sub(4, 8);
            break;
        }
    }

    //item_get_sub 부분
    void item_get_sub(int a, int b) {
        //머신 업그레이드 재료 체크
        for(int i = 0; i < Main.script._world.machine_level.Length; i++) {
            if(Main.script._all_stats.object_arr[object_num].drop_source[b].Equals(Main.script._all_stats.machine_upgrade_arr[Main.script._world.machine_level[i]].item0) || Main.script._all_stats.object_arr[object_num].drop_source[b].Equals(Main.script._all_stats.machine_upgrade_arr[Main.script._world.machine_level[i]].item1)) {
                Main.script._world.itemget_object[a].GetComponent<Image>().sprite = Main.script._all_stats.source_arr[Main.script._all_stats.object_arr[object_num].drop_source[b]].sprite_up;
            }
        }
    }

    //itemget_test
    void item_get_test(int a, int b, int c) {
        for(int j = 0; j < Main.script._inven_stats.inven_arr.Length; j++) {
            if(Main.script._inven_stats.inven_arr[j].stats.Equals(1)) {
                if(Main.script._inven_stats.inven_arr[j].item.Equals(Main.script._all_stats.object_arr[object_num].drop_source[a])) {
                    int num = Random.Range(1, Main.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                    Main.script._inven_stats.inven_arr[j].item_num += num;
                    Main.script._world.itemget_text[c].text = num.ToString();
                    break;
                }
                else if(j.Equals(Main.script._inven_stats.inven_arr.Length - 1)) {
                    for(int k = 0; k < Main.script._inven_stats.inven_arr.Length; k++) {
                        if(Main.script._inven_stats.inven_arr[k].stats.Equals(0)) {
                            int num = Random.Range(1, Main.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                            if(num <= 0) {
                                break;
                            }
                            Main.script._inven_stats.inven_arr[k].stats = 1;
                            Main.script._inven_stats.inven_arr[k].item = Main.script._all_stats.object_arr[object_num].drop_source[a];
                            Main.script._inven_stats.inven_arr[k].item_num += num;
                            Main.script._world.itemget_text[c].text = num.ToString();
                            break;
                        }
                        else if(k.Equals(Main.script._inven_stats.inven_arr.Length - 1)) {
                            Main.script._world.effect_systemtext(1);
                        }
                    }
                }
            }
            else if(j.Equals(Main.script._inven_stats.inven_arr.Length - 1)) {
                for(int k = 0; k < Main.script._inven_stats.inven_arr.Length; k++) {
                    if(Main.script._inven_stats.inven_arr[k].stats.Equals(0)) {
                        int num = Random.Range(1, Main.script._all_stats.object_arr[object_num].drop_source[b] + 1);
                        if(num <= 0) {
                            break;
                        }
                        Main.script._inven_stats.inven_arr[k].stats = 1;
                        Main.script._inven_stats.inven_arr[k].item = Main.script._all_stats.object_arr[object_num].drop_source[a];
                        Main.script._inven_stats.inven_arr[k].item_num += num;
                        Main.script._world.itemget_text[c].text = num.ToString();
                        break;
                    }
                    else if(k.Equals(Main.script._inven_stats.inven_arr.Length - 1)) {
                        Main.script._world.effect_systemtext(1);
                    }
                }
            }
        }
    }
}
