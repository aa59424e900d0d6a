// Player stats and quests through the game scene's player_stats, store_stats and quest_stats.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    // Experience levels the player up (10 points), the status shop spends 3 points a press, 10 skill exp a level.
    [Fact]
    public void LevelUpAndSkillUpgradeShowAndAreSaved()
    {
        var gs = Play.Game();
        var ps = gs._player_stats;
        // At level 1 the threshold is 3 + 1 x 3.6 = 6.6, so exactly 6.6 exp levels up to 2, leaves
        // 0 exp, gives 10 level points and adds 1 to quest 19.
        Play.Do("set player_stats player_stats player_exp 6.6");
        Play.Do("send player_stats check_player_level");
        Assert.Equal((2, 0f, 10, 1), (ps.player_level, ps.player_exp, ps.level_point, gs._quest.quest_arr[19].achievement_ing));
        Assert.Equal("2", ps.text_player_level.text);
        // The new level shows both in the stats text and in the battle level text.
        Assert.Equal("2", gs._battle.battle_lv_text[0].text);
        Assert.True(ps.icon_levelup.activeSelf);

        // Worked: 19 points less six presses at 3 each leaves 1, ending at skill level 1 with 1.4
        // exp.
        Play.Do("set player_stats player_stats level_point 19");
        Play.Do("send store_stats click_target_status 1");
        for (int i = 0; i < 6; i++) Play.Do("send store_stats upgrade_status");
        Assert.Equal((1, 1, 1.4f), (ps.player_arr[1].player_skilllevel, ps.level_point, (float)System.Math.Round(ps.player_arr[1].player_skillexp, 2)));
        // An upgradable level is wrapped in colour 4BCBFF; at the maximum the colour is F3E6D5.
        Assert.Equal("<color=#4BCBFFFF>1</color>", ps.player_arr[1].text_skilllevel.text);
        Assert.Equal("1", ps.text_level_point.text);
        Assert.Equal("12", gs._world.text_stats_atk.text);
        // The level-up icon goes off while one point remains, since one point cannot buy a press.
        Assert.False(ps.icon_levelup.activeSelf);

        Play.Do("send store_stats upgrade_status"); // 1 point: refused with system text 4
        Assert.Equal(1, ps.level_point);
        Assert.True(gs._world.systemtext_arr[4].activeSelf);

        // Nothing here calls a save, so the level and upgrade steps store these values themselves
        // before the restart reloads them.
        ps = Play.Restart()._player_stats;
        Assert.Equal((2, 1, 1), (ps.player_level, ps.player_arr[1].player_skilllevel, ps.level_point));
    }

    // Below the threshold (3 + level x 3.6) no level; a skill at its maximum takes no points and shows MAX.
    [Fact]
    public void LevelThresholdAndMaxSkill()
    {
        var gs = Play.Game();
        var ps = gs._player_stats;
        // 6.5 is just below the 6.6 threshold, so the level stays 1 and the gauge fills to 6.5 /
        // 6.6.
        ps.player_exp = 6.5f;
        ps.check_player_level();
        Assert.Equal(1, ps.player_level);
        Assert.Equal(6.5f / 6.6f, ps.gage_player_exp.fillAmount, 3);

        ps.level_point = 30;
        ps.player_arr[0].player_skilllevel = 9;
        ps.player_arr[0].player_skillexp = 9f;
        // One press at skill level 9 with 9 exp costs 3 points (30 to 27) and reaches level 10.
        ps.btn_stats_up(0);
        Assert.Equal((10, 27), (ps.player_arr[0].player_skilllevel, ps.level_point));
        Assert.Equal("220", gs._world.text_stats_hp.text);
        // Max HP rises to 220 while current HP stays at 120.
        Assert.Equal("120/220", Play.Do("text text_player_HP"));
        // At level 10 a further press takes no points.
        ps.btn_stats_up(0);
        Assert.Equal(27, ps.level_point);
        Assert.Equal("<color=#F3E6D5FF>10</color>", ps.player_arr[0].text_skilllevel.text);
        Assert.Equal(1f, ps.player_arr[0].gage_skillexp.fillAmount);
        Assert.True(ps.player_arr[0].max.activeSelf);
    }

    // Progress shows, completion raises the alarm, the reward pays diamonds once, and all of it is saved.
    [Fact]
    public void QuestProgressRewardAndSave()
    {
        var gs = Play.Game();
        var q = gs._quest;
        // Three of five gives the text 3/5 and a gauge of 3 / 5 = 0.6.
        q.quest_plus(1, 3);
        Assert.Equal("3/5", q.quest_arr[1].text_ing.text);
        Assert.Equal(0.6f, q.quest_arr[1].gage.fillAmount, 3);
        Play.Do("send quest btn_quest_reward 1"); // not complete: nothing
        Assert.Equal(0, q.quest_arr[1].stats);
        // Reaching 5 of 5 sets stats to 1 (complete), showing the complete icon and the quest
        // alarm.
        q.quest_plus(1, 2);
        Assert.Equal(1, q.quest_arr[1].stats);
        Assert.True(q.quest_arr[1].icon_complete.activeSelf);
        Assert.True(q.quest_alarm.activeSelf);

        int dia = gs._world.dia;
        // The first press pays 3 diamonds and sets stats to 2; the second press pays nothing.
        Play.Do("send quest btn_quest_reward 1");
        Play.Do("send quest btn_quest_reward 1");
        Assert.Equal(dia + 3, gs._world.dia);
        Assert.Equal(2, q.quest_arr[1].stats);
        Assert.False(q.quest_alarm.activeSelf);
        q.quest_plus(1, 1); // rewarded quests count no more
        Assert.Equal(5, q.quest_arr[1].achievement_ing);

        // After the restart the rewarded state also shows as button sprite button_arr[1],
        // icon_good on and icon_reward off.
        q = Play.Restart()._quest;
        Assert.Equal((2, 5), (q.quest_arr[1].stats, q.quest_arr[1].achievement_ing));
        Assert.Same(q.button_arr[1], q.quest_arr[1].button.GetComponent<Image>().sprite);
        Assert.True(q.quest_arr[1].icon_good.activeSelf);
        Assert.False(q.quest_arr[1].icon_reward.activeSelf);
    }

    // An item reward goes into the first empty pocket slot; with the pocket full it is refused and kept.
    [Fact]
    public void QuestItemRewardNeedsPocketRoom()
    {
        var gs = Play.Game();
        var q = gs._quest;
        var pocket = gs._inven_stats.pocket_arr;
        q.quest_plus(21, 1);
        q.quest_plus(22, 3);
        // Every slot is filled except slot 4, which must then receive the reward.
        foreach (var p in pocket) p.stats = 1;
        pocket[4].stats = 0;
        q.btn_quest_reward(21);
        Assert.Equal((1, 25, 2), (pocket[4].stats, pocket[4].item, q.quest_arr[21].stats));
        Assert.True(pocket[4].pocket_object.activeSelf);
        // With no slot left, quest 22 stays at stats 1, system text 2 shows and the alarm stays
        // on.
        q.btn_quest_reward(22);
        Assert.Equal(1, q.quest_arr[22].stats);
        Assert.True(gs._world.systemtext_arr[2].activeSelf);
        Assert.True(q.quest_alarm.activeSelf);
    }

    // Sub-quests fill to their max, pay gold, drug or diamonds growing with the level, and keep count and level.
    [Fact]
    public void SubQuestsRewardByTypeAndLevel()
    {
        var gs = Play.Game();
        var q = gs._quest;
        var w = gs._world;
        q.quest_sub_arr[0].level = 1;
        // Twelve additions stop at the maximum of 10.
        for (int i = 0; i < 12; i++) q.quest_sub_plus(0);
        Assert.Equal(10, q.quest_sub_arr[0].now);
        Assert.Equal("10/10", q.quest_sub_arr[0].text_gage.text);
        Assert.True(q.quest_sub_arr[0].icon_alarm.activeSelf);
        Assert.True(q.quest_alarm.activeSelf);

        long gold = w.gold;
        // At level 1 the reward is 150 gold; progress resets to 0, the level rises to 2 and the
        // next reward reads 200.
        q.btn_quest_sub_reward(0);
        Assert.Equal(gold + 150, w.gold);
        Assert.Equal((0, 2), (q.quest_sub_arr[0].now, q.quest_sub_arr[0].level));
        Assert.Equal("200", q.quest_sub_arr[0].text_reward.text);
        Assert.Equal("2", q.quest_sub_arr[0].text_level.text);
        Assert.False(q.quest_alarm.activeSelf);
        q.btn_quest_sub_reward(0); // not filled: nothing
        Assert.Equal(gold + 150, w.gold);

        int drug = w.drug, dia = w.dia;
        q.quest_sub_arr[1].level = 2;
        q.quest_sub_arr[2].level = 50;
        // Ten additions fill both sub-quests; sub-quest 1 pays 200 drug at level 2 and sub-quest 2
        // pays 6 diamonds at level 50.
        for (int i = 0; i < 10; i++) { q.quest_sub_plus(1); q.quest_sub_plus(2); }
        q.btn_quest_sub_reward(1);
        q.btn_quest_sub_reward(2);
        Assert.Equal(drug + 200, w.drug);
        Assert.Equal(dia + 6, w.dia);
        // Sub-quest 1 goes from level 2 to 3 while sub-quest 2 stays at 50.
        Assert.Equal((3, 50), (q.quest_sub_arr[1].level, q.quest_sub_arr[2].level));
        // A single addition to sub-quest 3 checks that partial progress survives the restart.
        q.quest_sub_plus(3);

        q = Play.Restart()._quest;
        Assert.Equal((2, 3, 50, 1), (q.quest_sub_arr[0].level, q.quest_sub_arr[1].level, q.quest_sub_arr[2].level, q.quest_sub_arr[3].now));
        Assert.Equal("1/10", q.quest_sub_arr[3].text_gage.text);
    }

    // Tab 0 shows panels 0 and 2, any other tab 1 and 3.
    [Fact]
    public void QuestTabs()
    {
        var q = Play.Game()._quest;
        Play.Do("send quest tab_quest 1");
        // Mapping tab_arr to activeSelf flags compares all four panels in one assert.
        Assert.Equal(new[] { false, true, false, true }, System.Array.ConvertAll(q.tab_arr, t => t.activeSelf));
        Play.Do("send quest tab_quest 0");
        Assert.Equal(new[] { true, false, true, false }, System.Array.ConvertAll(q.tab_arr, t => t.activeSelf));
    }
}
