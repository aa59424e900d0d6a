// The vaccine: make_vaccine's price and refusals, the zombie change's result, and making it again
// after a rewarded ad (AD_script, AdsManager and the ad stand-in), or the no-ad notice when none is filled.
using Xunit;

public class VaccineTests
{
    static world_stats W => h.script._world;
    static bool Said(int n) => W.systemtext_arr[n].activeSelf;
    static string Send(string method) => Play.Do("send store_stats " + method);

    static GameScript Ready()
    {
        var gs = Play.Game();
        Send("TestAddDiaAndGoldAnddrug");
        W.generator = 400f;
        Send("click_target_vaccine 1");
        return gs;
    }

    static int Opened(GameScript gs, int group) => System.Array.FindAll(gs._all_stats.zombie_group_arr[group].zombie_group_arr, z => z.open == 1).Length;

    // The vaccine costs its gold, drug and 400 generator; after the change one zombie of its group is opened and shown
    [Fact]
    public void Vaccine_changes_the_zombie_into_one_of_its_group()
    {
        var gs = Ready();
        Assert.True(gs._store_stats.target_vaccine[1].activeSelf && !gs._store_stats.target_vaccine[0].activeSelf);
        Send("make_vaccine");
        Assert.Equal((998000L, 49800, 0f, 1), (W.gold, W.drug, W.generator, W.zombie_change_ing));
        Assert.True(W.vaccine_effect_arr[1].activeSelf && !W.vaccine_effect_arr[0].activeSelf);
        Play.Do("seconds " + (W.zombie_change_time + 0.5f));
        Assert.Equal((0, 1, 1), (W.zombie_change_ing, W.each_achieve[1], Opened(gs, 1)));
        Assert.True(W.ui_arr[31].activeSelf);
        var zombie = System.Array.Find(gs._all_stats.zombie_group_arr[1].zombie_group_arr, z => z.open == 1);
        Assert.Equal(zombie.name, W.text_change_result.text);
        Assert.True(zombie.image.activeSelf);
        gs = Play.Restart();
        Assert.Equal((1, 1), (W.each_achieve[1], Opened(gs, 1)));
    }

    // each refusal takes nothing: dead zombie, gold, drug, generator, a change already running
    [Fact]
    public void Vaccine_refusals()
    {
        Play.Game();
        W.zombie_stats[0] = 8;
        Send("make_vaccine");
        Assert.True(Said(8));
        W.zombie_stats[0] = 0;
        W.drug = 50000;
        W.generator = 400f;
        Send("make_vaccine");
        Assert.True(Said(13));
        W.gold = 1000;
        W.drug = 99;
        Send("make_vaccine");
        Assert.True(Said(14));
        W.drug = 100;
        W.generator = 399f;
        Send("make_vaccine");
        Assert.True(Said(20));
        Assert.Equal((1000L, 100, 399f, 0), (W.gold, W.drug, W.generator, W.zombie_change_ing));
        W.gold = 2000;
        W.drug = 200;
        W.generator = 800f;
        Send("make_vaccine");
        Send("make_vaccine");
        Assert.True(Said(18));
        Assert.Equal((1000L, 100, 400f), (W.gold, W.drug, W.generator));
    }

    // A rewarded ad makes the same vaccine again for free and closes the result panel; with no ad filled, the notice shows
    [Fact]
    public void Vaccine_again_after_a_rewarded_ad()
    {
        var gs = Ready();
        Send("make_vaccine");
        Play.Do("seconds " + (W.zombie_change_time + 0.5f));
        long gold = W.gold;
        Send("WatchAndToVaccin");
        Assert.Equal((6, 1, gold), (gs._AD.reward_num, W.zombie_change_ing, W.gold));
        Assert.False(W.ui_arr[31].activeSelf);
        Play.Do("seconds " + (W.zombie_change_time + 0.5f));
        Assert.Equal(2, W.each_achieve[1]);
        Assert.InRange(Opened(gs, 1), 1, 2);
        AndroidSDK.NoFill = true;
        try { Send("WatchAndToVaccin"); }
        finally { AndroidSDK.NoFill = false; }
        Assert.True(gs._AD.adsManager.adFail_Notice.activeSelf);
        Assert.Equal(0, W.zombie_change_ing);
        Assert.True(W.ui_arr[31].activeSelf);
    }
}
