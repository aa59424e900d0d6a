// The machines (object_machine, store_stats' machine upgrade, Tutorial_script's machine repairs): hits pay gold,
// drug or generator with their popups; upgrading with materials and levelling up; the tutorial's repairs.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the machines through host commands. A hit from the attack collider pays the machine's
/// product by level and shows a popup, the upgrade command takes materials from the inventory until
/// a level's need is met, and the tutorial command repairs a broken machine. Digits reads a popup's
/// number from the sprites of its digit renderers. A new save starts with the tutorial, so the
/// first test sets first_time and restarts to get every machine working.
/// </summary>
public class MachineTests
{
    static inven_stats.inven[] Inven => h.script._inven_stats.inven_arr;
    static void Put(int slot, int item, int num) { Inven[slot].stats = 1; Inven[slot].item = item; Inven[slot].item_num = num; }
    /// <summary>
    /// Joins the sprite names of every renderer in the popup, inactive ones included, from the
    /// tenth character on; a gold payout of 5 reads 000005.
    /// </summary>
    static string Digits(string popup) => string.Concat(Play.Find(popup).GetComponentsInChildren<SpriteRenderer>(true).Select(r => r.sprite.name.Substring(9)));

    [Fact]
    public void HitsPayGoldDrugOrGeneratorByLevelWithTheirPopups()
    {
        Play.Game();
        singletone.Instance.first_time = 1; // the tutorial is over: every machine is repaired
        // The restart starts the scene again with first_time already set, because Restart leaves
        // singletone's instance in place.
        var w = Play.Restart()._world;
        Play.Do("trigger-enter machine_gold attack_col");
        Assert.Equal("5", Play.Do("text text_gold"));
        Assert.Equal("000005", Digits("folder_gold_effect/gold_effect"));
        Play.Do("trigger-enter machine_drug attack_col");
        Assert.Equal("1", Play.Do("text text_drug"));
        Assert.Equal("0001", Digits("folder_pill_effect/pill_effect"));
        Play.Do("trigger-enter machine_ZHP attack_col");
        Assert.Equal("30", Play.Do("text text_generator"));
        Assert.True(Play.Find("folder_ZHP_effect/ZHP_effect").activeSelf);
        // Each machine's hit fires one animator trigger.
        Assert.Equal(3, Play.Get<Animator>("machine_gold").triggers.Count + Play.Get<Animator>("machine_drug").triggers.Count + Play.Get<Animator>("machine_ZHP").triggers.Count);
        // A second later the gold popup is hidden.
        Play.Do("seconds 1");
        Assert.False(Play.Find("folder_gold_effect/gold_effect").activeSelf);
        w.machine_level[0] = 7;
        // At level 7 a hit pays 200, taking gold from 5 to 205.
        Play.Do("trigger-enter machine_gold attack_col");
        Assert.Equal(205, w.gold);
        Assert.Equal("020000", Digits("folder_gold_effect/gold_effect"));
        // A trigger from the player collider instead of attack_col pays nothing.
        Play.Do("trigger-enter machine_gold player");
        Assert.Equal(205, w.gold);
    }

    [Fact]
    public void UpgradingTakesMaterialsUpToTheNeedThenLevelsUpAndIsSaved()
    {
        var w = Play.Game()._world;
        var ui = h.script._all_stats.machine_ui_arr[0];
        var gold = h.script._all_stats.machine_arr[0];
        Put(0, 10, 3); // level 1 needs 5 of item 10 and 5 of item 11
        Put(1, 11, 8);
        Put(2, 4, 6);
        // The upgrade takes all 3 of item 10 but only the 5 of item 11 it needs, leaves item 4
        // alone, and does not level up until both counts are full.
        Play.Do("send store_stats btn_machine_upgrade 0");
        Assert.Equal((3, 5), (gold.item0_now, gold.item1_now));
        Assert.Equal((0, 3, 6), (Inven[0].stats, Inven[1].item_num, Inven[2].item_num));
        Assert.Equal(0, w.machine_level[0]);
        Assert.Equal("3/5", ui.text_item0_now.text);
        Put(0, 10, 2);
        // Two more of item 10 complete 5 of 5, so the level rises, the counters reset and the
        // upgrade effect shows.
        Play.Do("send store_stats btn_machine_upgrade 0");
        Assert.Equal(1, w.machine_level[0]);
        Assert.Equal((0, 0), (gold.item0_now, gold.item1_now));
        Assert.True(w.effect_arr[8].activeSelf);
        // The panel shows the level as one above the stored value, with this level's effect of 10
        // and the next level's 20.
        Assert.Equal(("2", "10", "20"), (ui.level.text, ui.current_effect.text, ui.next_effect.text));
        Assert.Equal(0, w.machine_level[1]);
        // The level survives the restart, so it is saved.
        Play.Restart();
        Assert.Equal(1, h.script._world.machine_level[0]);

        h.script._world.machine_level[0] = 9; // the last level takes nothing more
        Put(0, 28, 5);
        Play.Do("send store_stats btn_machine_upgrade 0");
        Assert.Equal((9, 5), (h.script._world.machine_level[0], Inven[0].item_num));
        Assert.Equal("MAX", h.script._all_stats.machine_ui_arr[0].next_effect.text);
    }

    [Fact]
    public void TheTutorialRepairsAMachineWithOneMaterial()
    {
        var w = Play.Game()._world;
        var tuto = h.script._tuto;
        Assert.False(Play.Find("machine_ZHP").activeSelf);
        Play.Do("send tuto btn_repair_machine 0"); // nothing to repair with
        Assert.Equal(0, tuto.repair_machine[0]);
        // With two of the machine's material in the inventory, the repair takes one of them.
        Put(3, tuto.machine_onoff_arr[0].material_num, 2);
        // ui_arr[10] is opened first so the test can see the repair close it.
        w.ui_arr[10].SetActive(true);
        Play.Do("send tuto btn_repair_machine 0");
        Assert.Equal(1, Inven[3].item_num);
        Assert.True(Play.Find("machine_ZHP").activeSelf);
        Assert.False(Play.Find("broken_machine_ZHP").activeSelf);
        Assert.False(w.ui_arr[10].activeSelf);
        // The repair also completes tutorial step 3 and leaves the gold machine broken.
        Assert.Equal(1, tuto.tutorial_arr[3].tuto_completed);
        Assert.False(Play.Find("machine_gold").activeSelf);
        Play.Restart();
        // After the restart only the repaired machine is working.
        Assert.True(Play.Find("machine_ZHP").activeSelf);
        Assert.False(Play.Find("machine_drug").activeSelf);
    }
}
