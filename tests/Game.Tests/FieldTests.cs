// Breaking field objects (object_script, object_mob_script, ObjectPoolManager, the effects): damage and criticals,
// the health bar, kill rewards, the special objects and the drink-button hint.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game scene through host commands and checks what breaking field objects does. Each
/// test starts a fresh game with Play.Game, hits objects by sending the attack collider into their
/// trigger, then reads the world, the inventory slots and scene objects found by path. Active
/// counts the live coins and effects a folder holds. Inven and FillInven read and overwrite the
/// inventory slots directly, so a test can set up full or partly filled inventories before a hit.
/// </summary>
public class FieldTests
{
    /// <summary>
    /// The attack collider entering the object's trigger counts as one player hit, and every damage
    /// check below goes through it.
    /// </summary>
    static void Hit(string name) => Play.Do("trigger-enter " + name + " attack_col");
    /// <summary>
    /// Counts only direct children that are active themselves: GetComponentsInChildren(true) also
    /// returns inactive objects, the folder itself and deeper descendants, and the parent test
    /// drops the last two.
    /// </summary>
    static int Active(string folder) => Play.Find(folder).GetComponentsInChildren<Transform>(true).Count(t => t.gameObject.activeSelf && t.parent == Play.Find(folder).transform);
    static inven_stats.inven[] Inven => h.script._inven_stats.inven_arr;
    /// <summary>
    /// Marks every slot used with the same item and count, so no free slot remains.
    /// </summary>
    static void FillInven(int item, int num) { foreach (var s in Inven) { s.stats = 1; s.item = item; s.item_num = num; } }

    [Fact]
    public void BreakingAnObjectShowsItsHealthAndPaysExperienceCoinsAndLoot()
    {
        var w = Play.Game()._world;
        var o = Play.Get<object_script>("object_01"); // 40 hp, drops items 3 and 10 (up to 3 each)
        // The health frame shows while the player stands in the trigger and hides on exit, but
        // only until the object has been hit.
        Play.Do("trigger-enter object_01 Player");
        Assert.True(o.hp_frame.activeSelf);
        Assert.Equal("object_hpbar_frame01", o.hp_grade_frame.sprite.name);
        Play.Do("trigger-exit object_01 Player");
        Assert.False(o.hp_frame.activeSelf);
        Hit("object_01");
        Assert.Contains(o.hp, new[] { 30f, 10f }); // attack 10, or 30 on a critical
        // The bar's x scale is the health fraction; for example 30 of 40 gives 0.75.
        Assert.Equal(o.hp / 40f, o.hp_bar.transform.localScale.x, 3);
        Play.Do("trigger-exit object_01 Player");
        Assert.True(o.hp_frame.activeSelf); // kept once hit
        // Each hit takes at least 10, so at most three more hits are needed from 30; the loop
        // stops once the broken object is deactivated.
        for (int i = 0; i < 4 && o.gameObject.activeSelf; i++) Hit("object_01");

        Assert.Equal(1.5f, h.script._player_stats.player_exp);
        Assert.True(Play.Find("folder_effect_broken/effect_broken").activeSelf);
        Assert.InRange(Active("folder_field_coin_00"), 8, 15);
        Assert.Equal((3, 10), (Inven[0].item, Inven[1].item));
        Assert.InRange(Inven[0].item_num, 1, 3);
        Assert.InRange(Inven[1].item_num, 1, 3);
        Assert.Equal(Inven[1].item_num.ToString(), w.itemget_text[1].text);
        Assert.Equal("sprite03", Play.Get<Image>("itemget_object0").sprite.name);
        Assert.Equal("sprite_up10", Play.Get<Image>("itemget_object1").sprite.name); // a material of machine level 1
        // Item 3 weighs 2.5 and item 10 weighs 2; for example 2 and 3 of them weigh 5 + 6 = 11.
        Assert.Equal(Inven[0].item_num * 2.5f + Inven[1].item_num * 2f, w.player_weight);
        // Gold starts at 0 in a new game, so the text shows one coin's worth.
        Play.Do("collide folder_field_coin_00/field_coin_00 Player");
        Assert.Equal("2", Play.Do("text text_gold"));
        // Five seconds later the coins and the broken effect are all inactive again.
        Play.Do("seconds 5");
        Assert.Equal(0, Active("folder_field_coin_00") + Active("folder_effect_broken"));
        // Reactivating the broken object resets it to a hidden frame and a full bar.
        o.gameObject.SetActive(true);
        Assert.False(o.hp_frame.activeSelf);
        Assert.Equal(1f, o.hp_bar.transform.localScale.x);
    }

    [Fact]
    public void HitsTakeTheAttackOrThreeTimesItOnACriticalPlusFeverAndPowerBonuses()
    {
        var w = Play.Game()._world;
        var sound = Play.Get<AudioSource>("player_stats");
        // Reads health from object_script when the object has one, otherwise from
        // object_mob_script, so Check works on both kinds.
        float Hp(string name) => Play.Find(name).GetComponent<object_script>()?.hp ?? Play.Get<object_mob_script>(name).hp;
        void Check(string name, float hit, float crit)
        {
            // Each of the 20 hits is checked against the critical damage when the last sound
            // played was sound_effect07, and against the normal damage otherwise.
            for (int i = 0; i < 20; i++)
            {
                float before = Hp(name);
                Hit(name);
                Assert.Equal(sound.lastPlayed.name == "sound_effect07" ? crit : hit, before - Hp(name));
            }
        }
        // Raising both health limits keeps the objects alive through every checked hit of up to a
        // few hundred damage.
        h.script._all_stats.object_arr[35].max_hp = h.script._all_stats.object_arr[46].max_hp = 100000;
        Hit("object_35"); // the first hit loads the health
        Hit("object_46");
        Check("object_35", 10, 30);
        w.fever_onoff = true; // level 1
        // Fever at level 1 adds 41 to a normal hit and 102 to a critical, on top of the tripled
        // base.
        Check("object_35", 10 + 41, 30 + 102);
        w.fever_onoff = false;
        h.script._player_stats.atk_plus_onoff = 1;
        // With fever off, only atk_plus_onoff's bonus of 101, or 202 on a critical, is added.
        Check("object_35", 10 + 101, 30 + 202);
        w.fever_onoff = true;
        h.script._player_stats.player_arr[1].player_skilllevel = 1; // + 2 attack
        // The skill raises attack from 10 to 12, so a critical's base is 36, and all three bonuses
        // now add up: 36 + 102 + 202 = 340.
        Check("object_46", 12 + 41 + 101, 36 + 102 + 202);
        Play.Do("send store_stats TestAddDiaAndGoldAnddrug");
        Play.Do("send store_stats buy_magicstore_item"); // item 21 carried in pocket 0: + its effect 20
        // The item's 20 attack brings the base to 32, tripled to 96 on a critical, which gives 400
        // in all.
        Check("object_46", 32 + 41 + 101, 96 + 102 + 202);
        // Slot 30 addresses pocket 0, so dropping it removes the item's bonus and the damage falls
        // back to the values before the purchase.
        Play.Do("send world drop_inven 30");
        Check("object_46", 12 + 41 + 101, 36 + 102 + 202);
    }

    [Fact]
    public void LootStacksOrTakesTheFirstEmptySlotAndIsRefusedWhenCartOrInventoryIsFull()
    {
        var w = Play.Game()._world;
        // An attack of 1000 breaks each object with a single hit.
        h.script._player_stats.player_atk = 1000;
        // Because slot 5 already holds item 10, object_01's item 10 stacks there, while item 3
        // takes slot 0, the first empty one.
        Inven[5].stats = 1; Inven[5].item = 10; Inven[5].item_num = 1;
        Hit("object_01");
        Assert.Equal(3, Inven[0].item);
        Assert.InRange(Inven[5].item_num, 2, 4);
        Assert.Equal(2, Inven.Count(s => s.stats == 1));
        // The three mobs fill slots 1 to 4 in order and further free slots after them, ten slots
        // besides 0 and 5.
        foreach (var mob in new[] { "object_03", "object_43", "object_46" }) Hit(mob);
        Assert.Equal(new[] { 9, 16, 23, 30 }, Inven.Skip(1).Take(4).Select(s => s.item));
        var mobLoot = Inven.Where((s, i) => s.stats == 1 && i != 0 && i != 5).ToList();
        Assert.Equal(10, mobLoot.Count);
        Assert.All(mobLoot, s => Assert.InRange(s.item_num, 1, 2)); // the mob's count limit is exclusive: 1 or 2 of 3

        FillInven(0, 1); // 30 slots of weight 1: room in the cart, none in the inventory
        // check_weight is called after editing the slots directly, so the world's weight matches
        // them before the next hit.
        w.check_weight();
        Hit("object_07");
        // systemtext 1 is the inventory-full message and systemtext 0 the cart-full one; in both
        // cases the loot is refused and the slots stay as they were.
        Assert.True(w.systemtext_arr[1].activeSelf);
        Assert.All(Inven, s => Assert.Equal((0, 1), (s.item, s.item_num)));
        // 29 slots of weight 1 plus 21 make 50.
        Inven[0].item_num = 21; // weight 50: the cart is full
        w.check_weight();
        Hit("object_19");
        Assert.True(w.systemtext_arr[0].activeSelf);
        Assert.All(Inven, s => Assert.Equal(0, s.item));
        Assert.Equal(50f, w.player_weight);
        // A full cart halves the player's speed.
        Assert.Equal(0.5f, h.script._player_stats.speed_down);
    }

    [Fact]
    public void TheSafePaysMoneyFeverObjectStartsFeverAndTheLastObjectEndsTheGame()
    {
        var w = Play.Game()._world;
        h.script._player_stats.player_atk = 1000;
        // The safe opens ui_arr[29], counts one broken safe and pays either 2 diamonds or between
        // 50 and 999,999 gold, with no inventory loot.
        Hit("object_39");
        Assert.True(w.ui_arr[29].activeSelf);
        Assert.Equal(1, w.safe_broke);
        Assert.True(w.dia == 2 && w.gold == 0 || w.dia == 0 && w.gold >= 50 && w.gold < 1000000);
        // The HUD shows gold with thousands separators, the N0 format.
        Assert.Equal(w.gold.ToString("N0"), Play.Do("text text_gold"));
        Assert.All(Inven, s => Assert.Equal(0, s.stats));
        Hit("object_44");
        Assert.True(w.fever_onoff);
        Assert.All(Inven, s => Assert.Equal(0, s.stats));
        // Fever has ended within 31 seconds.
        Play.Do("seconds 31");
        Assert.False(w.fever_onoff);
        // Breaking object_45 opens the ending screen, saves the ending as complete and puts item
        // 35 in slot 0.
        Hit("object_45");
        Assert.True(w.ui_arr[20].activeSelf);
        Assert.Equal("1", SecurityPlayerPrefs.GetString("Ending_complete", "0"));
        Assert.Equal(35, Inven[0].item);
    }

    [Fact]
    public void TakingAHundredHealthOffAnObjectShowsTheDrinkButtonOnce()
    {
        var w = Play.Game()._world;
        // object_35 has 380 health, but hp reads 0 until the first hit loads it.
        var o = Play.Get<object_script>("object_35");
        var hint = Play.Find("btnAniGo");
        // Every hit takes at least 10, so ten hits always take 100 or more, and the hint must stay
        // hidden before each of them.
        for (int i = 0; i < 10 && (o.hp == 0 || 380 - o.hp < 100); i++)
        {
            Assert.False(hint.activeSelf);
            Hit("object_35");
        }
        Assert.True(hint.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("showdrink"));
        // After 3 seconds the hint hides while the drink button stays visible, and a further hit
        // does not bring the hint back.
        Play.Do("seconds 3");
        Assert.False(hint.activeSelf);
        Assert.True(w.drinkbtn.activeSelf);
        Hit("object_35");
        Assert.False(hint.activeSelf);
    }
}
