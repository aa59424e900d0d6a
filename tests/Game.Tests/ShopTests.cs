// Shops, carts, junk shop, teleports, NPC trades and the dice game, sent to store_stats
// as the shop buttons' onClick does.
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ShopTests
{
    static world_stats W => h.script._world;
    static inven_stats.pocket[] Pocket => h.script._inven_stats.pocket_arr;
    static bool Said(int n) => W.systemtext_arr[n].activeSelf;
    static string Send(string method) => Play.Do("send store_stats " + method);

    static void Put(int slot, int item, int num)
    {
        var s = h.script._inven_stats.inven_arr[slot];
        s.stats = 1; s.item = item; s.item_num = num;
        W.check_inven();
    }

    static GameScript Rich()
    {
        var gs = Play.Game();
        Send("TestAddDiaAndGoldAnddrug");
        return gs;
    }

    // The test money button pays in; each shop sells its selected item into the next pocket slot for its price
    [Fact]
    public void Each_shop_sells_the_selected_item_into_the_pocket()
    {
        var gs = Rich();
        Assert.Equal("1,000,000 1,000 50,000", Play.Do("text text_gold") + " " + Play.Do("text text_dia") + " " + Play.Do("text text_drug"));
        string[] shops = { "store", "store2", "stall", "magicstore" };
        var lists = new[] { gs._store_stats.list_store_arr, gs._store_stats.list_store2_arr, gs._store_stats.list_stall_arr, gs._store_stats.list_magicstore_arr };
        for (int i = 0; i < 4; i++)
        {
            long gold = W.gold, dia = W.dia;
            Send("click_target_" + shops[i] + " 1");
            int item = lists[i][1].item_num, price = gs._all_stats.item_arr[item].buy_price;
            Assert.True(lists[i][1].target.activeSelf && !lists[i][0].target.activeSelf);
            Assert.Equal(Currency.currency(price), Play.Do("get store_stats store_stats text_price_" + shops[i] + ".text"));
            Send("buy_" + shops[i] + "_item");
            Assert.Equal(i < 3 ? gold - price : gold, W.gold);
            Assert.Equal(i < 3 ? dia : dia - price, W.dia);
            Assert.Equal((1, item), (Pocket[i].stats, Pocket[i].item));
            Assert.True(Pocket[i].pocket_object.activeSelf);
        }
        Assert.Equal("3/50", Play.Do("text text_weight")); // items 1, 3, 9 and 22: 1 + 0.5 + 0.5 + 1
        long left = W.gold;
        Play.Restart();
        Assert.Equal((left, 1, lists[3][1].item_num), (W.gold, Pocket[3].stats, Pocket[3].item));
    }

    // the pocket holds ten items for each sheet bought; short gold or diamonds and a full pocket buy nothing
    [Fact]
    public void Shops_refuse_short_money_and_a_full_pocket()
    {
        Play.Game();
        Send("buy_store_item");
        Assert.True(Said(13));
        Send("buy_magicstore_item");
        Assert.True(Said(10));
        Assert.All(Pocket, p => Assert.Equal(0, p.stats));
        Send("TestAddDiaAndGoldAnddrug");
        for (int sheet = 0; sheet < 3; sheet++)
        {
            W.buy_pocket_sheet_data = sheet;
            for (int k = 0; k < 11; k++) Send("buy_stall_item");
            Assert.True(Said(2));
            Assert.Equal(10 * (sheet + 1), Pocket.Count(p => p.stats == 1));
        }
        Assert.Equal(1000000 - 30 * 300, W.gold);
    }

    // The pub's drink (item 28's price) heals 10 up to the HP limit
    [Fact]
    public void Pub_drink_heals_for_its_price()
    {
        Play.Game();
        W.player_HP = 50f;
        Send("buy_pub_item");
        Assert.True(Said(13));
        Assert.Equal(50f, W.player_HP);
        Send("TestAddDiaAndGoldAnddrug");
        Send("buy_pub_item");
        Assert.Equal((999500L, 60f), (W.gold, W.player_HP));
        Assert.Equal("60/120", Play.Do("text text_player_HP"));
        W.player_HP = 115f;
        Send("buy_pub_item");
        Assert.Equal(120f, W.player_HP);
    }

    // Carts are bought with gold or diamonds (by their table), taken into use, switched back for free, and kept
    [Fact]
    public void Carts_are_bought_with_gold_or_diamonds_and_switched()
    {
        var gs = Play.Game();
        var store = gs._store_stats;
        string Price() => Play.Do("get store_stats store_stats text_price_sot.text");
        Send("click_target_sot 1");
        Assert.Equal("10,000", Price());
        Assert.Equal(I2.Loc.ScriptLocalization.Get("mian_sot_goumai"), Play.Do("get store_stats store_stats text_button_sot.text"));
        Send("buy_sot_item");
        Assert.True(Said(13));
        Send("click_target_sot 3");
        Assert.Equal("100", Price());
        Assert.Equal("m_spPayMent01", Play.Do("get store_stats store_stats m_imgPayMent.sprite"));
        Send("buy_sot_item");
        Assert.True(Said(10));
        Assert.Equal(0, W.use_cart);

        Send("TestAddDiaAndGoldAnddrug");
        Send("click_target_sot 1");
        Send("buy_sot_item");
        Assert.Equal((990000L, 1), (W.gold, W.use_cart));
        Assert.True(gs._player.cart_object[1].activeSelf && !gs._player.cart_object[0].activeSelf);
        Assert.Equal("0/100", Play.Do("text text_weight"));
        Assert.Equal("-", Play.Do("get store_stats store_stats text_button_sot.text"));
        Send("click_target_sot 3");
        Send("buy_sot_item");
        Assert.Equal((990000L, 900, 3), (W.gold, W.dia, W.use_cart));
        Send("click_target_sot 1");
        Send("buy_sot_item");
        Assert.Equal((990000L, 900, 1), (W.gold, W.dia, W.use_cart));
        gs = Play.Restart();
        Assert.Equal((1, 1, 1, 0), (W.use_cart, gs._all_stats.cart_arr[1].get, gs._all_stats.cart_arr[3].get, gs._all_stats.cart_arr[2].get));
    }

    // The junk shop buys the whole inventory at its sale value and empties it
    [Fact]
    public void Junk_shop_sells_all()
    {
        var gs = Play.Game();
        Put(0, 9, 3);
        Put(1, 10, 2); // check_inven, as loot calls it, shows the sale value
        Assert.Equal("285", Play.Do("text text_sellprice"));
        Send("sellall_junkshop");
        Assert.Equal(285, W.gold);
        Assert.All(gs._inven_stats.inven_arr, s => Assert.Equal(0, s.stats));
        Assert.Equal(("0", 0f), (Play.Do("text text_sellprice"), W.player_weight));
        Assert.Equal(3, gs._quest.quest_arr[11].achievement_ing);
    }

    // selling non-materials keeps what the machines' current levels need (10, 11); one slot sells alone; the level multiplies
    [Fact]
    public void Junk_shop_sells_non_materials_and_one_slot_by_the_level()
    {
        var gs = Play.Game();
        Put(0, 9, 3);
        Put(1, 10, 2);
        Put(2, 11, 1);
        Send("sellunUseful_junkshop");
        Assert.Equal(165, W.gold);
        Assert.Equal(new[] { 0, 1, 1 }, gs._inven_stats.inven_arr.Take(3).Select(s => s.stats));
        foreach (var (level, times) in new[] { (1, 1), (3, 1), (4, 2), (7, 3) })
        {
            W.gold = 0;
            gs._player_stats.player_level = level;
            Put(5, 9, 2);
            Send("click_target_inven 5");
            Send("sell_junkshop");
            Assert.Equal(110 * times, W.gold);
            Assert.Equal(0, gs._inven_stats.inven_arr[5].stats);
        }
        Send("sellall_junkshop");
        Assert.Equal(110 * 3 + (60 * 2 + 65) * 3, W.gold);
    }

    // A map teleport costs a diamond, the home teleport 1000 gold; each puts the player on its spot
    [Fact]
    public void Teleports_move_the_player()
    {
        var gs = Rich();
        Send("click_target_map 3");
        Assert.True(gs._store_stats.target_map[3].activeSelf && !gs._store_stats.target_map[0].activeSelf);
        Send("buy_map_teleport");
        Assert.Equal((999, 3), (W.dia, W.playerGPS));
        Assert.Equal(Play.Find("spot_52").transform.position, gs._player.player_object_one.transform.position);
        Assert.True(W.minimap_mark[3].activeSelf);
        Send("home_teleport");
        Assert.Equal((999000L, 22), (W.gold, W.playerGPS));
        Assert.Equal(Play.Find("spot_77").transform.position, gs._player.player_object_one.transform.position);
    }

    // refused at the same place, at night (map), without money; every third home teleport shows an interstitial
    [Fact]
    public void Teleports_refuse_and_count_interstitials()
    {
        Play.Game();
        Send("home_teleport");
        Assert.True(Said(3));
        Send("click_target_map 3");
        Send("buy_map_teleport");
        Assert.True(Said(10)); // no diamond
        Send("TestAddDiaAndGoldAnddrug");
        W.time_stats = 3;
        Send("buy_map_teleport");
        Assert.True(Said(17));
        Assert.Equal((1000, 22), (W.dia, W.playerGPS));
        W.time_stats = 0;
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            int Shown() => log.ToString().Split("interstitial shown").Length - 1;
            Send("buy_map_teleport");
            Send("buy_map_teleport");
            Assert.True(Said(3));
            Assert.Equal(999, W.dia);
            int map = Shown();
            Assert.InRange(map, 0, 1);
            for (int k = 1; k <= 3; k++)
            {
                W.playerGPS = 5;
                Send("home_teleport");
                Assert.Equal(map + k / 3, Shown());
            }
        }
        finally { Console.SetOut(output); }
        W.gold = 999;
        W.playerGPS = 5;
        Send("home_teleport");
        Assert.True(Said(13));
        Assert.Equal(5, W.playerGPS);
    }

    // NPC trades and exchanges swap gold, diamonds and drug by their fixed rates, or refuse without them
    [Fact]
    public void Npc_trades_and_exchanges_swap_money()
    {
        var gs = Play.Game();
        foreach (var (trade, text) in new[] { ("trade0", 13), ("trade1", 10), ("trade2", 14), ("exchange_1", 10) })
        {
            Send("btn_npc_" + trade);
            Assert.True(Said(text));
        }
        Assert.Equal((0L, 0, 0), (W.gold, W.dia, W.drug));
        Send("TestAddDiaAndGoldAnddrug");
        Send("btn_npc_trade0");
        Assert.Equal((500000L, 51000), (W.gold, W.drug));
        Send("btn_npc_trade1");
        Assert.Equal((550000L, 999), (W.gold, W.dia));
        Send("btn_npc_trade2");
        Assert.Equal((800000L, 50500), (W.gold, W.drug));
        Send("btn_npc_exchange_1");
        Assert.Equal((994, 51500), (W.dia, W.drug));
        Assert.Equal(4, gs._quest.quest_arr[17].achievement_ing);
    }

    // item trades take one of their item from the inventory; the drug stand sells item 17 into its stack or a free slot
    [Fact]
    public void Npc_item_trades()
    {
        var gs = Play.Game();
        var inv = gs._inven_stats.inven_arr;
        Put(0, 47, 2);
        Put(1, 48, 1);
        Put(2, 49, 1);
        Put(3, 46, 1);
        foreach (var t in new[] { "trade4", "trade5", "buyfeiji", "buyfeiji01" }) Send("btn_npc_" + t);
        Assert.Equal((10000000L, 1, 2000), (W.gold, W.dia, W.drug));
        Assert.Equal(new[] { 1, 0, 0, 0 }, inv.Take(4).Select(s => s.item_num));
        Send("btn_npc_trade5");
        Assert.True(Said(12));
        Send("btn_npc_buysavedrug");
        Assert.Equal((0, 1, 17, 1), (W.dia, inv[1].stats, inv[1].item, inv[1].item_num));
        Send("btn_npc_buysavedrug");
        Assert.True(Said(10));
        W.dia = 2;
        Send("btn_npc_buysavedrug");
        Assert.Equal((1, 2), (W.dia, inv[1].item_num));
        for (int i = 1; i < 30; i++) Put(i, 0, 1);
        Send("btn_npc_buysavedrug");
        Assert.True(Said(1));
        Assert.Equal(1, W.dia);
    }

    // the food boy buys five item-5 foods and the coin NPC five diamonds, then each leaves
    [Fact]
    public void Food_sale_and_coins_to_gems_stop_after_five()
    {
        var gs = Rich();
        for (int i = 0; i < 6; i++) Pocket[i] = new inven_stats.pocket { pocket_object = Pocket[i].pocket_object, stats = 1, item = 5 };
        for (int k = 0; k < 6; k++) Send("btn_npc_purchasefood");
        Assert.True(Said(23));
        Assert.Equal((1050000L, 1), (W.gold, Pocket.Count(p => p.stats == 1)));
        Assert.Equal("1,050,000", Play.Do("text text_gold"));
        Assert.False(W.npc_buy_food_boy.activeSelf);
        for (int k = 0; k < 6; k++) Send("btn_npc_goldtodia");
        Assert.True(Said(23));
        Assert.Equal((550000L, 1005), (W.gold, W.dia));
        Assert.False(W.npc_coin_to_gems.activeSelf);
        W.gold = 99999;
        Send("btn_npc_goldtodia");
        Assert.True(Said(30));
    }

    // The fever trade takes item 9 from the pocket and starts fever time, not twice at once
    [Fact]
    public void Fever_trade()
    {
        Play.Game();
        Send("btn_npc_trade3");
        Assert.True(Said(12));
        Pocket[2].stats = Pocket[3].stats = 1;
        Pocket[2].item = Pocket[3].item = 9;
        Send("btn_npc_trade3");
        Assert.True(W.IsInFever && W.fever_object.activeSelf);
        Assert.Equal((0, 1), (Pocket[2].stats, Pocket[3].stats));
        Send("btn_npc_trade3");
        Assert.True(Said(26));
        Assert.Equal(1, Pocket[3].stats);
        Play.Do("seconds " + (W.fever_time + 1));
        Assert.False(W.IsInFever);
    }

    // buy_cookie opens the dice game; its state exit wins or loses the selected stake by the roll shown
    [Fact]
    public void Dice_game_pays_by_the_roll()
    {
        Play.Game();
        Send("buy_cookie");
        Assert.True(Said(13));
        Send("TestAddDiaAndGoldAnddrug");
        W.time_stats = 3;
        Send("buy_cookie");
        Assert.True(Said(17));
        Assert.False(Play.Find("ui_dice").activeSelf);
        Assert.Contains("not active", Commands.Run("state-exit dice")); // no state runs on the closed dice
        W.time_stats = 0;
        Send("click_target_cookie 1");
        for (int k = 0; k < 10; k++)
        {
            long gold = W.gold;
            Send("buy_cookie");
            Assert.True(Play.Find("ui_dice").activeSelf);
            Play.Do("state-exit dice");
            int roll = int.Parse(Play.Do("text text_dice"));
            Assert.InRange(roll, 1, 6);
            Assert.Equal(gold + (roll >= 4 ? 5000 : -5000), W.gold);
            Assert.Equal(Currency.currency(W.gold), Play.Do("text text_gold"));
        }
    }
}
