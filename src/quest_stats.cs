/*
 * Tracks fixed quests in quest_arr and repeatable sub quests in quest_sub_arr, and keeps their
 * gauges, texts, icons and the shared alarm icon in step with their numbers. A fixed quest moves
 * through stats 0 while counting, 1 once the goal is reached and the reward is waiting, and 2 once
 * rewarded: quest_plus adds progress, check_quest raises it to 1, and btn_quest_reward pays and
 * sets 2. Sub quests count now up to max, pay an amount scaled by level, then restart at zero one
 * level higher. check_all_quest redraws everything and recomputes the alarm.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class quest_stats : MonoBehaviour
{
    //各ボタンのリソース
    [SerializeField]//UnityEditor上でメンバ変数を隠蔽してもシリアライズできる
    public Sprite[] button_arr;
    //クエストのデータ
    public quest[] quest_arr;
    //クエストの警告アイコン
    public GameObject quest_alarm;
    //各種テキスト
    public Text[] text_setup;
    //クエストタブ
    public GameObject[] tab_arr;
    //サブクエストのデータ
    public quest_sub[] quest_sub_arr;


    //クエストのタブを切り替えるメソッド
    public void tab_quest(int a)
    {
        h.script._world.sound_play(2);
        // Index 0 shows elements 0 and 2 and hides 1 and 3; any other value, not only 1, shows the
        // opposite pair, so tab_arr needs at least four entries.
        if (a.Equals(0))
        {
            tab_arr[0].SetActive(true);
            tab_arr[1].SetActive(false);
            tab_arr[2].SetActive(true);
            tab_arr[3].SetActive(false);
        }
        else
        {
            tab_arr[0].SetActive(false);
            tab_arr[1].SetActive(true);
            tab_arr[2].SetActive(false);
            tab_arr[3].SetActive(true);
        }
    }

    //クエストが完了しているかチェックするメッソド
    public void check_all_quest()
    {
        // Quests at stats 0 or 1 get their progress redrawn; those above 1 only get the rewarded
        // look.
        for (int i = 0; i < quest_arr.Length; i++)
        {
            if (quest_arr[i].stats <= 1)
            {
                check_quest(i);
            }
            else
            {
                check_quest_rewarded(i);
            }
        }

        // check_quest and check_quest_sub can light the alarm along the way, but check_quest_alarm
        // runs last and recomputes it from all quests.
        for (int j = 0; j < quest_sub_arr.Length; j++)
        {
            check_quest_sub(j);
        }
        check_quest_alarm();
    }

    /// <summary>
    /// Progress counts only at stats 0, so once the goal is reached later calls add nothing; e.g. 8
    /// of 10 plus 5 stores 13 and sets stats to 1. The quest data is saved on every call.
    /// </summary>
    public void quest_plus(int quest_num, int plus_num)
    {
        if (quest_arr[quest_num].stats.Equals(0))
        {
            quest_arr[quest_num].achievement_ing += plus_num;
            check_quest(quest_num);
        }
        h.script._world.Save_questdata();
    }

    //クエストが予定に達成しているかチェックするメソッド
    private void check_quest(int num)
    {
        if (quest_arr[num].stats <= 1)
        {
            // Fill is the plain ratio, e.g. 3 of 12 gives 0.25; with an achievement of 0 the float
            // division gives infinity or NaN.
            quest_arr[num].gage.fillAmount = (float)quest_arr[num].achievement_ing / (float)quest_arr[num].achievement;

            if (quest_arr[num].achievement_ing < quest_arr[num].achievement)
            {
                quest_arr[num].text_ing.text = string.Format("{0}/{1}", Currency.currency(quest_arr[num].achievement_ing), Currency.currency(quest_arr[num].achievement));
            }
            else
            {
                // Reaching the goal marks the reward as waiting, shows the complete icon, clears
                // the count text and lights the alarm at once.
                quest_arr[num].stats = 1;
                quest_arr[num].icon_complete.SetActive(true);
                quest_arr[num].text_ing.text = "";
                quest_alarm.SetActive(true);
            }
        }
    }

    //クエストの警告アイコン
    private void check_quest_alarm()
    {
        // The alarm is cleared first and relit if any fixed quest is at stats 1 or any sub quest
        // has now at or above max; each loop stops at its first hit.
        quest_alarm.SetActive(false);
        for (int i = 0; i < quest_arr.Length; i++)
        {
            if (quest_arr[i].stats.Equals(1))
            {
                quest_alarm.SetActive(true);
                break;
            }
        }
        for (int k = 0; k < quest_sub_arr.Length; k++)
        {
            if (quest_sub_arr[k].now >= quest_sub_arr[k].max)
            {
                quest_alarm.SetActive(true);
                break;
            }
        }

    }

    //クエストが完了してる場合にデータを変えるメソッド
    private void check_quest_rewarded(int num)
    {
        // Only changes the display: the second sprite of button_arr, complete icon on, icon_reward
        // swapped for icon_good; stats is set by the callers.
        quest_arr[num].button.GetComponent<Image>().sprite = button_arr[1];
        quest_arr[num].icon_complete.SetActive(true);
        quest_arr[num].text_ing.text = "";
        quest_arr[num].icon_reward.SetActive(false);
        quest_arr[num].icon_good.SetActive(true);
    }

    //クエストの報酬ボタン
    public void btn_quest_reward(int num)
    {
        // Only stats 1 pays. A payout sets stats to 2 so later taps do nothing, while an item
        // payout into a full pocket leaves stats at 1 so it can be tried again.
        if (quest_arr[num].stats.Equals(1))
        {
            // Quests 21, 22, 23, 26, 28 and 29 give the item number shown; every other listed
            // index adds the given amount to dia. Indexes above 29 hit default, pay nothing and
            // stay at 1.
            switch (num)
            {
                case 0:
                    quest_dia_reward(num, 30);
                    break;
                case 1:
                    quest_dia_reward(num, 3);
                    break;
                case 2:
                    quest_dia_reward(num, 6);
                    break;
                case 3:
                    quest_dia_reward(num, 3);
                    break;
                case 4:
                    quest_dia_reward(num, 6);
                    break;
                case 5:
                    quest_dia_reward(num, 3);
                    break;
                case 6:
                    quest_dia_reward(num, 5);
                    break;
                case 7:
                    quest_dia_reward(num, 10);
                    break;
                case 8:
                    quest_dia_reward(num, 15);
                    break;
                case 9:
                    quest_dia_reward(num, 20);
                    break;
                case 10:
                    quest_dia_reward(num, 20);
                    break;
                case 11:
                    quest_dia_reward(num, 3);
                    break;
                case 12:
                    quest_dia_reward(num, 5);
                    break;
                case 13:
                    quest_dia_reward(num, 10);
                    break;
                case 14:
                    quest_dia_reward(num, 15);
                    break;
                case 15:
                    quest_dia_reward(num, 20);
                    break;
                case 16:
                    quest_dia_reward(num, 10);
                    break;
                case 17:
                    quest_dia_reward(num, 15);
                    break;
                case 18:
                    quest_dia_reward(num, 10);
                    break;
                case 19:
                    quest_dia_reward(num, 10);
                    break;
                case 20:
                    quest_dia_reward(num, 10);
                    break;
                case 21:
                    quest_item_reward(num, 25);
                    break;
                case 22:
                    quest_item_reward(num, 27);
                    break;
                case 23:
                    quest_item_reward(num, 26);
                    break;
                case 24:
                    quest_dia_reward(num, 3);
                    break;
                case 25:
                    quest_dia_reward(num, 25);
                    break;
                case 26:
                    quest_item_reward(num, 23);
                    break;
                case 27:
                    quest_dia_reward(num, 30);
                    break;
                case 28:
                    quest_item_reward(num, 22);
                    break;
                case 29:
                    quest_item_reward(num, 21);
                    break;
                default:
                    break;
            }
            // Runs whether or not the payout went through.
            check_all_quest();
            h.script._world.Save_questdata();
        }
    }

    private void quest_dia_reward(int num, int reward)
    {
        // Adds to dia and refreshes money data, then sets stats to 2 before check_quest_rewarded
        // draws it, and plays effect 6.
        h.script._world.dia += reward;
        h.script._world.check_moneyData();
        quest_arr[num].stats = 2;
        check_quest_rewarded(num);
        h.script._world.effect(6);
        h.script._world.effect_complete();
    }

    private void quest_item_reward(int num, int Itemnum)
    {
        // Uses the first pocket slot whose stats is 0, marks it used with the item number, marks
        // the quest rewarded and stops. If the last slot is reached and is also used, system text
        // 2 is shown and stats stays 1; an empty pocket_arr does nothing.
        for (int i = 0; i < h.script._inven_stats.pocket_arr.Length; i++)
        {
            if (h.script._inven_stats.pocket_arr[i].stats.Equals(0))
            {
                h.script._inven_stats.pocket_arr[i].item = Itemnum;
                h.script._inven_stats.pocket_arr[i].stats = 1;
                h.script._world.check_pocket();
                quest_arr[num].stats = 2;
                check_quest_rewarded(num);
                h.script._world.effect(8);
                h.script._world.effect_complete();
                break;
            }
            else if (i.Equals(h.script._inven_stats.pocket_arr.Length - 1))
            {
                h.script._world.effect_systemtext(2);
            }
        }
    }
    //サブクエストのメソッド
    public void quest_sub_plus(int num)
    {
        // now may pass max here; check_quest_sub clamps it back, and the count is saved at once.
        quest_sub_arr[num].now++;
        check_quest_sub(num);
        Save_questdata_sub();
    }
    private void check_quest_sub(int num)
    {
        // Below max the text shows now/max and, e.g., 4 of 10 fills 0.4. At max or above, now is
        // clamped to max, max is shown twice, the row alarm is lit and the shared alarm
        // recomputed; the fill is left as it was.
        if (quest_sub_arr[num].now < quest_sub_arr[num].max)
        {
            quest_sub_arr[num].text_gage.text = string.Format("{0}/{1}", Currency.currency(quest_sub_arr[num].now), Currency.currency(quest_sub_arr[num].max));
            quest_sub_arr[num].gage.fillAmount = (float)quest_sub_arr[num].now / (float)quest_sub_arr[num].max;
            quest_sub_arr[num].icon_alarm.SetActive(false);
        }//クエストコンプリート
        else
        {
            quest_sub_arr[num].now = quest_sub_arr[num].max;
            quest_sub_arr[num].text_gage.text = string.Format("{0}/{0}", Currency.currency(quest_sub_arr[num].max));
            quest_sub_arr[num].icon_alarm.SetActive(true);
            check_quest_alarm();
        }
        quest_sub_arr[num].text_level.text = quest_sub_arr[num].level.ToString();
        // Types 0 and 1 grow linearly, e.g. 100 + level 3 × 20 = 160; any other type adds a tenth
        // of the level rounded toward zero, so level 25 adds 2. btn_quest_sub_reward pays these
        // same amounts.
        if (quest_sub_arr[num].reward_type.Equals(0) || quest_sub_arr[num].reward_type.Equals(1))
        {
            quest_sub_arr[num].text_reward.text = string.Format("{0}", Currency.currency(quest_sub_arr[num].reward + quest_sub_arr[num].level * quest_sub_arr[num].reward_per_level));
        }
        else
        {
            quest_sub_arr[num].text_reward.text = string.Format("{0}", Currency.currency(quest_sub_arr[num].reward + (int)(quest_sub_arr[num].level * 0.1f)));
        }
    }

    public void btn_quest_sub_reward(int num)
    {
        if (quest_sub_arr[num].now >= quest_sub_arr[num].max)
        {
            // Type 0 pays gold, type 1 drug and any other type dia, each with its own effect
            // number.
            if (quest_sub_arr[num].reward_type.Equals(0))
            {
                h.script._world.gold += quest_sub_arr[num].reward + quest_sub_arr[num].level * quest_sub_arr[num].reward_per_level;
                h.script._world.effect(5);
            }
            else if (quest_sub_arr[num].reward_type.Equals(1))
            {
                h.script._world.drug += quest_sub_arr[num].reward + quest_sub_arr[num].level * quest_sub_arr[num].reward_per_level;
                h.script._world.effect(7);
            }
            else
            {
                h.script._world.dia += quest_sub_arr[num].reward + (int)(quest_sub_arr[num].level * 0.1f);
                h.script._world.effect(6);
            }
            h.script._world.check_moneyData();
            h.script._world.effect_complete();
            // The count restarts and the level rises until 50, where the payout stops growing;
            // then the row is redrawn, the alarm recomputed and both values saved.
            quest_sub_arr[num].now = 0;
            if (quest_sub_arr[num].level < 50)
            {
                quest_sub_arr[num].level++;
            }
            check_quest_sub(num);
            check_quest_alarm();
            Save_questdata_sub();
        }
    }

    //サブクエストのデータ保存
    public void Save_questdata_sub()
    {
        // Stores now and level of every sub quest as two comma-separated lists in array order,
        // e.g. counts 3, 0 and 7 become "3,0,7", so reading them back depends on that order; an
        // empty array stores empty strings.
        string text_list1 = "";
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            if (i < quest_sub_arr.Length - 1)
            {
                text_list1 += quest_sub_arr[i].now.ToString() + ",";
            }
            else
            {
                text_list1 += quest_sub_arr[i].now.ToString();
            }
        }
        SecurityPlayerPrefs.SetString("Quest_sub_now", text_list1);

        string text_list2 = "";
        for (int i = 0; i < quest_sub_arr.Length; i++)
        {
            if (i < quest_sub_arr.Length - 1)
            {
                text_list2 += quest_sub_arr[i].level.ToString() + ",";
            }
            else
            {
                text_list2 += quest_sub_arr[i].level.ToString();
            }
        }
        SecurityPlayerPrefs.SetString("Quest_sub_level", text_list2);
        SecurityPlayerPrefs.Save();
    }

    //クエストのデータクラス
    [System.Serializable]
    public class quest
    {
        /// <summary>
        /// Holds 0, 1 or 2 as set by the methods above.
        /// </summary>
        public int stats;
        public int achievement_ing;
        public int achievement;
        public Image gage;
        public Text text_ing;
        public GameObject button;
        public GameObject icon_complete;
        public GameObject icon_reward;
        public GameObject icon_good;
    }

    /// <summary>
    /// A repeatable sub quest: now counts toward max, and level, capped at 50, scales the payout
    /// chosen by reward_type.
    /// </summary>
    [System.Serializable]
    [SerializeField]
    public class quest_sub
    {
        public int level;
        public int now;
        public int max;
        public int reward_type;
        public int reward;
        public int reward_per_level;
        public Image gage;
        public Text text_gage;
        public Text text_level;
        public GameObject icon_alarm;
        public Text text_reward;
    }
}
