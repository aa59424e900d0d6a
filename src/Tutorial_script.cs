/*
 * Tracks tutorial progress and which broken machines are repaired, and stores both as
 * comma-separated strings through SecurityPlayerPrefs. Start reads the current step into
 * singletone.Instance.On_tutorial, and Load_tuto_completed restores the per-step completion flags
 * and the repair flags. check_tutorial is the central refresh. It marks completed steps, makes the
 * first uncompleted step current, applies that step's hide/show lists, grants resources at some
 * steps, then refreshes the machines and saves. btn_repair_machine spends one matching inventory
 * item, marks a linked step complete and calls check_tutorial, so repairs push the tutorial
 * forward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

// 튜토리얼 부분
public class Tutorial_script : MonoBehaviour {
    
    /// <summary>
    /// Key under which the current step number is saved and read back.
    /// </summary>
    public string onTutString = "On_tutorial_v2";

    //튜토리얼 배열
    [SerializeField]
    public GameObject tutorial_frame_object;
    /// <summary>
    /// Step i of the tutorial sits at index i; check_tutorial gives indices 3, 4, 6 and 7 special
    /// handling.
    /// </summary>
    public tutorial[] tutorial_arr;


    [System.Serializable]
    public class tutorial {
        public GameObject tuto_object;
        //퀘스트 이름
        public Text plan_title;
        //퀘스트 설명
        public Text plan;
        //완료 여부
        public int tuto_completed;
        //Completed 표시
        public GameObject complete_bar;
        //말풍선 표시
        public GameObject sign_object;

        //需要被隐藏的物体集合
        public GameObject[] hideObjects;
        //需要被显示的物体
        public GameObject[] showObjects;

        /// <summary>
        /// Only step 4's object is used here; it is hidden once step 4 is complete.
        /// </summary>
        public GameObject otherUseObject;
    }


    //고치기 완료 여부
    public int[] repair_machine;

    //기계 고치기
    [SerializeField]
    public machine_onoff[] machine_onoff_arr;
    [System.Serializable]
    public class machine_onoff {
        //고장난 기계 오브젝트
        public GameObject broken_machine;
        //필요한 고치기 재료 종류
        public int material_num;
        //수리된 기계 오브젝트
        public GameObject[] repaired_machine;
    }

    //7번 튜토리얼 표시
    public GameObject tuto_7_sign_sub;

    /// <summary>
    /// Set in Start when On_tutorial was already above zero; it then stops check_tutorial from
    /// calling ui_enter(37) when the stale step 7 is closed.
    /// </summary>
    bool shouldSkipLastTut;
    public void Awake()
    {

    }

    //초기 세팅
    public void Start() {
        // This check runs before the saved value is loaded, so it sees the value singletone held
        // when this component started.
        if(singletone.Instance.On_tutorial > 0)
        {
            shouldSkipLastTut = true;
        }

        SecurityPlayerPrefs.GetString(onTutString, "0");
        // A missing key gives "0", so a fresh save starts at step 0.
        singletone.Instance.On_tutorial = int.Parse(SecurityPlayerPrefs.GetString(onTutString, "0"));


    }


    //check_tutorial
    public void check_tutorial() {
        
        if(singletone.Instance.On_tutorial < 6) {
            h.script._world.zombie_food = 100;
            h.script._world.zombie_water = 100;
        }
        //게임 끄기 -> 다시 켜도 마지막 튜토리얼 뜨는 버그 발견 해결
        if(singletone.Instance.On_tutorial == 7 && tutorial_arr[7].tuto_completed == 1) {
            tuto_7_sign_sub.SetActive(false);

            if(!shouldSkipLastTut)
            {
                h.script._world.ui_enter(37);
            }

            singletone.Instance.first_time = 1;
            singletone.Instance.On_tutorial = 8;
            SecurityPlayerPrefs.SetString("first_time", singletone.Instance.first_time.ToString());
            SecurityPlayerPrefs.SetString(onTutString, singletone.Instance.On_tutorial.ToString());
            SecurityPlayerPrefs.Save();
            tutorial_frame_object.SetActive(false);
        }
        // Values 0 to 7 mean the tutorial is still running.
        if(singletone.Instance.On_tutorial < 8) {
            h.script._world.zombie_food = 100;
            h.script._world.zombie_water = 100;
            h.script._world.InitLocksAndTujian();

            tutorial_frame_object.SetActive(true);
            // Walks the steps in order. Completed steps get their panel and bubble hidden and
            // their completed bar shown. The first uncompleted step becomes current and ends the
            // loop. Example: flags 1,1,0,0 → steps 0 and 1 are shown complete and step 2 becomes
            // current.
            for(int i = 0; i < tutorial_arr.Length; i++) {
                //if have completed
                if(tutorial_arr[i].tuto_completed.Equals(1)) {
                    //말풍선 숨기기
                    tutorial_arr[i].tuto_object.SetActive(false);
                    tutorial_arr[i].sign_object.SetActive(false);
                    tutorial_arr[i].complete_bar.SetActive(true);
                    // Runs on every refresh while step 3 is complete, but it only raises values:
                    // gold 9000 becomes 15000, while gold 20000 stays as it is.
                    if(i.Equals(3)) {
                        //가상 돈 지급
                        if(h.script._world.gold <= 15000) {
                            h.script._world.gold = 15000;
                        }

                        if(h.script._world.drug <= 200) {
                            h.script._world.drug = 200;
                        }
                        h.script._world.zombie_food = 100;
                        h.script._world.zombie_water = 100;
                        h.script._world.check_moneyData();
                    }else if(i.Equals(4)) {
                        h.script._tuto.tutorial_arr[4].otherUseObject.gameObject.SetActive(false);
                    }else if(i.Equals(6) && singletone.Instance.On_tutorial.Equals(6)) {
                        h.script._world.gold += 1000;
                        h.script._world.check_moneyData();
                    }else if(i.Equals(7)) {
                        tuto_7_sign_sub.SetActive(false);
                        h.script._world.ui_enter(37);
                        singletone.Instance.first_time = 1;
                        singletone.Instance.On_tutorial = 8;
                        SecurityPlayerPrefs.SetString("first_time", singletone.Instance.first_time.ToString());
                        SecurityPlayerPrefs.SetString(onTutString, singletone.Instance.On_tutorial.ToString());
                        SecurityPlayerPrefs.Save();
                    }
                }
                else {
                    //0 ~ 현재 단계까지 inactive 시킴
                    for(int a = 0; a <= i; a++) {

                        var items = tutorial_arr[a].hideObjects;
                        for(int j = 0; j < items.Length; j++)
                        {
                            tutorial_arr[a].hideObjects[j].gameObject.SetActive(false);
                        }

                        var showItems = tutorial_arr[a].showObjects;
                        for(int j = 0; j < showItems.Length; j++) 
                        {
                            tutorial_arr[a].showObjects[j].gameObject.SetActive(true);
                        }
                    }

                    // The index of the first uncompleted step becomes the current step that is
                    // saved below.
                    singletone.Instance.On_tutorial = i;
                    tutorial_arr[i].tuto_object.SetActive(true);
                    tutorial_arr[i].sign_object.SetActive(true);
                    tutorial_arr[i].complete_bar.SetActive(false);
                    if(i.Equals(7)) {
                        tuto_7_sign_sub.SetActive(true);
                    }
                    // Later steps are left as they are.
                    break;
                }
            }

        }
        //finished
        else {

            // Tutorial finished: the frame and every step's bubble are hidden.
            tutorial_frame_object.SetActive(false);
            for(int j = 0; j < tutorial_arr.Length; j++) {
                tutorial_arr[j].sign_object.SetActive(false);
            }
        }

        //기계 고치기 체크
        check_repair_machine();




        //tuto_completed 저장
        string arr_string = "";
        // Joins the flags with commas and no trailing comma: flags 1,1,0 → "1,1,0".
        for(int i = 0; i < tutorial_arr.Length; i++) {
            if(i.Equals(tutorial_arr.Length - 1)) {
                arr_string += tutorial_arr[i].tuto_completed.ToString();
            }
            else {
                arr_string += tutorial_arr[i].tuto_completed.ToString() + ",";
            }
        }
        SecurityPlayerPrefs.SetString("Tuto_completed", arr_string);
        // Saves On_tutorial after any change made above.
        SecurityPlayerPrefs.SetString(onTutString, singletone.Instance.On_tutorial.ToString());
        SecurityPlayerPrefs.Save();



    }

    //저장된 튜토리얼 체크
    public void Load_tuto_completed() {
        // Slot i reads str[i], so the stored list needs at least as many entries as tutorial_arr.
        string[] str = SecurityPlayerPrefs.GetString("Tuto_completed", "0,0,0,0,0,0,0,0").Split(',');
        for(int i = 0; i < tutorial_arr.Length; i++) {
            tutorial_arr[i].tuto_completed = int.Parse(str[i]);
        }

        //기계 수리 여부 불러오기
        string[] str_2 = SecurityPlayerPrefs.GetString("Repair_machine", "0,0,0").Split(',');
        for(int i = 0; i < repair_machine.Length; i++) {
            // Once first_time is 1, every machine counts as repaired, whatever flags were saved.
            if(singletone.Instance.first_time.Equals(1)) {
                repair_machine[i] = 1;
            }
            else {
                repair_machine[i] = int.Parse(str_2[i]);
            }
        }
    }

    //check_repair_machine
    public void check_repair_machine() {
        // Shows either the broken object or all repaired variants of each machine, according to
        // its flag.
        for(int i = 0; i < machine_onoff_arr.Length; i++) {
            //기존 기계 수리
            if(repair_machine[i].Equals(0)) {
                machine_onoff_arr[i].broken_machine.SetActive(true);
                for(int j = 0; j < machine_onoff_arr[i].repaired_machine.Length; j++) {
                    machine_onoff_arr[i].repaired_machine[j].SetActive(false);
                }
            }
            //기계 고침
            else {
                machine_onoff_arr[i].broken_machine.SetActive(false);
                for(int j = 0; j < machine_onoff_arr[i].repaired_machine.Length; j++) {
                    machine_onoff_arr[i].repaired_machine[j].SetActive(true);
                }
            }
        }
        // Saves after every refresh, so the stored flags match what is shown.
        save_repair_machine();
    }

    //기계 완료 여부 저장
    public void save_repair_machine() {
        string arr_string = "";
        // Uses the same comma format as the tutorial flags.
        for(int i = 0; i < repair_machine.Length; i++) {
            if(i.Equals(repair_machine.Length - 1)) {
                arr_string += repair_machine[i].ToString();
            }
            else {
                arr_string += repair_machine[i].ToString() + ",";
            }
        }
        SecurityPlayerPrefs.SetString("Repair_machine", arr_string);
        SecurityPlayerPrefs.Save();
    }

    //btn_repair_machine
    public void btn_repair_machine(int a) {
        // Looks for the first occupied slot (stats 1) that holds this machine's material. If none
        // is found nothing is repaired, but the inventory, weight and tutorial refreshes below
        // still run.
        for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
            if(h.script._inven_stats.inven_arr[i].stats.Equals(1) && h.script._inven_stats.inven_arr[i].item.Equals(machine_onoff_arr[a].material_num)) {
                //재료 사용
                h.script._world.sound_play(4);
                // Removes one unit from the first matching slot, which is the same slot this
                // search found.
                btn_machine_upgrade_sub(a);
                h.script._world.effect_success();
                repair_machine[a] = 1;
                // Maps machines to steps: machine 0 → step 3, machine 1 → step 2, machine 2 → step
                // 1.
                switch(a) {
                    //1st(power)는 3번 튜토리얼 클리어
                    case 0:
                    tutorial_arr[3].tuto_completed = 1;
                    h.script._world.ui_clear();
                    break;

                    //2nd(wall)는 2번 튜토리얼 클리어
                    case 1:
                    tutorial_arr[2].tuto_completed = 1;
                    h.script._world.ui_clear();
                    break;

                    //3rd(cannon)는 1번 튜토리얼 클리어
                    case 2:
                    tutorial_arr[1].tuto_completed = 1;
                    h.script._world.ui_clear();
                    break;
                }
                // Only one material is spent per press.
                break;
            }
        }

        h.script._world.check_inven();
        h.script._world.check_weight();
        // Advances the tutorial and saves; its call to check_repair_machine then shows the
        // repaired machine.
        check_tutorial();
    }

    //업그레이드 재료 제거 부분
    void btn_machine_upgrade_sub(int a) {
        for(int i = 0; i < h.script._inven_stats.inven_arr.Length; i++) {
            if(h.script._inven_stats.inven_arr[i].stats.Equals(1) && h.script._inven_stats.inven_arr[i].item.Equals(machine_onoff_arr[a].material_num)) {
                h.script._inven_stats.inven_arr[i].item_num -= 1;
                break;
            }
        }
    }

    /// <summary>
    /// Shows the button animation and hides playFiger; three seconds later the coroutine hides the
    /// animation and shows the drink button.
    /// </summary>
    public void AddTuto()
    {
        btnAniGo.SetActive(true);
        playFiger.SetActive(false);
        StartCoroutine(ShowDrinkBtn());
    }
    [SerializeField] GameObject btnAniGo;
    [SerializeField] GameObject playFiger;
    IEnumerator ShowDrinkBtn()
    {
        // WaitForSeconds counts scaled time, so a lower Time.timeScale makes the wait longer.
        yield return new WaitForSeconds(3);
        btnAniGo.SetActive(false);
        h.script._world.drinkbtn.SetActive(true);
    }
}
