// Inventory and zombie care: selecting a slot, using a health item, dropping, feeding the zombie
// water and food and reviving it, sent to store_stats as the inventory buttons' onClick does.
using System.Linq;
using Xunit;

public class InventoryTests
{
    static world_stats W => h.script._world;
    static store_stats S => h.script._store_stats;
    static inven_stats.inven[] Inven => h.script._inven_stats.inven_arr;
    static inven_stats.pocket[] Pocket => h.script._inven_stats.pocket_arr;
    static bool Said(int n) => W.systemtext_arr[n].activeSelf;
    static string Send(string method) => Play.Do("send store_stats " + method);

    static void Give(int slot, int item)
    {
        Pocket[slot].stats = 1;
        Pocket[slot].item = item;
        W.check_pocket();
    }

    static void Put(int slot, int item, int num)
    {
        Inven[slot].stats = 1; Inven[slot].item = item; Inven[slot].item_num = num;
        W.check_inven();
    }

    // Select a pocket slot and use its health item, drop an inventory slot, feed the zombie, revive it
    [Fact]
    public void Select_use_drop_feed_and_revive()
    {
        var gs = Play.Game();
        Give(0, 11);
        Give(1, 0);
        Give(2, 5);
        Put(0, 9, 3);
        Put(1, 17, 5);
        Send("click_target_inven 30");
        Assert.True(S.target_inven[30].activeSelf && !S.target_inven[0].activeSelf);
        W.player_HP = 50f;
        Send("btn_use_pocket");
        Assert.Equal((80f, 0), (W.player_HP, Pocket[0].stats));
        Assert.False(Pocket[0].pocket_object.activeSelf);
        Assert.Equal("80/120", Play.Do("text text_player_HP"));

        Send("click_target_inven 0");
        Send("ask_drop");
        Assert.True(S.frame_drop.activeSelf);
        Send("btn_drop_inven");
        Assert.False(S.frame_drop.activeSelf || Inven[0].inven_object.activeSelf);
        Assert.Equal(1.5f * 5 + 0.5f + 1.5f, W.player_weight); // five of source 17, pocket items 0 and 5

        W.zombie_water = W.zombie_food = 50f;
        Send("click_target_inven 31");
        Send("btn_feed_pocket");
        Send("click_target_inven 32");
        Send("btn_feed_pocket");
        Assert.Equal((60f, 60f, 0, 0), (W.zombie_water, W.zombie_food, Pocket[1].stats, Pocket[2].stats));
        Assert.Equal((1, 1), (gs._quest.quest_arr[1].achievement_ing, gs._quest.quest_arr[3].achievement_ing));

        W.zombie_stats[0] = 8;
        W.dia = 15;
        Send("btn_revive_pocket");
        Assert.Equal((6, 0, 100f, 100f, 0), (W.zombie_stats[0], W.dia, W.zombie_food, W.zombie_water, Inven[1].stats));
        Assert.True(W.zombie_condition_arr[6].activeSelf && W.btn_feed.activeSelf && !W.btn_revive.activeSelf);
        gs = Play.Restart();
        Assert.Equal((6, 0, 0), (W.zombie_stats[0], Inven.Count(s => s.stats == 1), Pocket.Count(p => p.stats == 1)));
    }

    // only pocket health items (11, 12) are used, below the HP limit; items 13-30 but 28 say 25, others 5; drops need the cart
    [Fact]
    public void Use_and_drop_rules()
    {
        Play.Game();
        Give(0, 12);
        Give(1, 20);
        Give(2, 28);
        Put(0, 9, 1);
        Send("click_target_inven 30");
        Send("btn_use_pocket");
        Assert.Equal((120f, 1), (W.player_HP, Pocket[0].stats));
        Send("click_target_inven 31");
        Send("btn_use_pocket");
        Assert.True(Said(25));
        Send("click_target_inven 32");
        Send("btn_use_pocket");
        Assert.True(Said(5));
        Assert.Equal(3, Pocket.Count(p => p.stats == 1));
        W.player_HP = 100f;
        Send("click_target_inven 30");
        Send("btn_use_pocket");
        Assert.Equal(120f, W.player_HP);

        Send("click_target_inven 1");
        Send("ask_drop");
        Assert.False(S.frame_drop.activeSelf);
        S.cart.SetActive(false);
        Send("click_target_inven 0");
        Send("ask_drop");
        Assert.True(Said(39));
        Assert.False(S.frame_drop.activeSelf);
        Send("click_target_inven 31");
        Send("ask_drop");
        Assert.True(S.frame_drop.activeSelf);
        Send("ask_drop_no");
        Assert.False(S.frame_drop.activeSelf);
    }

    // feeding: only a fed-state zombie (6 or below), from a used pocket slot, up to 100; a dead one shows the revive button
    [Fact]
    public void Feed_rules()
    {
        Play.Game();
        Give(0, 4);
        W.zombie_water = 95f;
        Send("click_target_inven 31");
        Send("btn_feed_pocket");
        Assert.True(Said(40));
        Send("click_target_inven 30");
        Send("btn_feed_pocket");
        Assert.Equal((100f, 0), (W.zombie_water, Pocket[0].stats));
        Assert.Equal(1f, W.gage_zombie_water.fillAmount);
        Give(0, 4);
        W.zombie_stats[0] = 8;
        Send("btn_feed_pocket");
        Assert.True(Said(8));
        Assert.Equal(1, Pocket[0].stats);
        Assert.True(W.btn_revive.activeSelf && !W.btn_feed.activeSelf);
    }

    // reviving costs 15 diamonds and five of item 17; short of either, nothing changes
    [Fact]
    public void Revive_rules()
    {
        Play.Game();
        W.zombie_stats[0] = 8;
        W.dia = 14;
        Put(3, 17, 5);
        Send("btn_revive_pocket");
        Assert.True(Said(10));
        W.dia = 15;
        Inven[3].item_num = 4;
        Send("btn_revive_pocket");
        Assert.True(Said(12));
        Inven[3].item = 16;
        Inven[3].item_num = 5;
        W.systemtext_arr[12].SetActive(false);
        Send("btn_revive_pocket");
        Assert.True(Said(12));
        Assert.Equal((8, 15, 5), (W.zombie_stats[0], W.dia, Inven[3].item_num));
    }
}
