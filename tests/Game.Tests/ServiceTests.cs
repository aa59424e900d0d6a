// Purchases, redeem, ads, share and rating through the game scene and the service stand-ins.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    // Runs frames until done() holds (the studio service answers on another thread), for at most 10 s.
    static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 10000)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    // Buying answers unpaid and hides the loading view; only the billing SDK's purchase-complete callback pays.
    [Fact]
    public void PurchaseUnpaidThenCompleted()
    {
        var w = Play.Game()._world;
        int dia = w.dia;
        w.isPurchasing = true;
        w.panel_loading.SetActive(true);
        Play.Do("send PurchasedManager BuyProduct monsterwife.gems100");
        Assert.False(w.isPurchasing);
        Assert.False(w.panel_loading.activeSelf);
        Assert.Equal(dia, w.dia);

        // paid, as the billing SDK would report it
        foreach (var id in new[] { "monsterwife.gems100", "monsterwife.gems3000", "monsterwife.gift1", "monsterwife.gift2", "monsterwife.gift3", "other" })
            GameObject.Find("PurchasedManager").SendMessage("PurchaseComplete", id);
        Assert.Equal(dia + 200 + 3000 + 100 + 600 + 6000, w.dia);
        Assert.Equal(Currency.currency(w.dia), w.text_dia.text);
        Assert.Equal(dia + 9900, Play.Restart()._world.dia);
    }

    // The redeem dialog refuses (system text 22), the service refuses a code (refused hint); an accepted code pays 50.
    [Fact]
    public void RedeemRefusedByDialogAndService()
    {
        var w = Play.Game()._world;
        int dia = w.dia;
        Until(() => Play.Find("redeemBtn").activeSelf); // the service's key2 is ON
        Play.Do("click redeemBtn");
        Assert.True(w.systemtext_arr[22].activeSelf);
        Assert.Equal(dia, w.dia);

        var control = Play.Get<share_control>("share_control");
        control.redeemCode = "ANYCODE";
        control.CheckRedeem();
        Until(() => Play.Find("hint_refused").activeSelf);
        Assert.False(Play.Find("hint_accepted").activeSelf);
        Assert.Equal(dia, w.dia);

        // a verify server that does not answer is a refusal too
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        string verify = share_control.VerifyServer;
        share_control.VerifyServer = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/gamestudio/game/verify";
        probe.Stop();
        Play.Find("hint_refused").SetActive(false);
        try
        {
            control.CheckRedeem();
            Until(() => Play.Find("hint_refused").activeSelf);
        }
        finally { share_control.VerifyServer = verify; }

        Play.Do("send PurchasedManager RedeemCodeCallback 0");
        Assert.Equal(dia + 50, w.dia);
    }

    // A rewarded video reports its result to AdsManager's object; GetReward and VideoFail run the latest stored callbacks.
    [Fact]
    public void RewardedVideoAndStoredCallbacks()
    {
        var gs = Play.Game();
        var ads = gs._AD.adsManager;
        int rewards = 0, fails = 0;
        try
        {
            AndroidSDK.NoFill = true;
            ads.ShowIncentivizeAds(() => rewards += 100, () => fails += 100, AdsManager.VideoAdBlockId0);
            Assert.True(ads.adFail_Notice.activeSelf);
            ads.adFail_Notice.SetActive(false);
        }
        finally { AndroidSDK.NoFill = false; }
        ads.ShowIncentivizeAds(() => rewards++, () => fails++, AdsManager.VideoAdBlockId0);
        Assert.False(ads.adFail_Notice.activeSelf);
        Assert.Equal((0, 0), (rewards, fails));
        Play.Do("send AdsManager GetReward");
        Play.Do("send AdsManager GetReward");
        Play.Do("send AdsManager VideoFail");
        Assert.Equal((2, 1), (rewards, fails));
        Assert.True(ads.adFail_Notice.activeSelf);
    }

    // An interstitial logs its analytics click event, then is shown.
    [Fact]
    public void InterstitialLogsItsEvent()
    {
        var gs = Play.Game();
        string log = Play.Printed(() => gs._AD.ShowInterstitialAds());
        Assert.Matches("inter_ads_click: inter(.|\n)*interstitial shown", log);
    }

    // Share writes a real PNG, hands it to the share stand-in and holds the button for 2 s.
    [Fact]
    public void ShareWritesPngAndHandsItOn()
    {
        Play.Game();
        com.unity3d.player.UnityPlayerActivity.LastShare = null;
        string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "data-" + Guid.NewGuid()));
        string path = Application.persistentDataPath + "/screenshot.png"; // in a folder not made before
        try { Play.Do("click share_button"); } finally { Environment.SetEnvironmentVariable("GAME_DATA_DIR", data); }
        Assert.False(Play.Get<UnityEngine.UI.Button>("share_button").interactable);
        EngineHost.Step(2);
        Assert.Equal(path, com.unity3d.player.UnityPlayerActivity.LastShare[2]);
        byte[] png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, png[..8]);
        EngineHost.Advance(2.1f);
        Assert.True(Play.Get<UnityEngine.UI.Button>("share_button").interactable);
    }

    // The achievements text counts completed quests; the vaccine counts come from the world.
    [Fact]
    public void AchievementsText()
    {
        var gs = Play.Game();
        gs._quest.quest_plus(1, 5);
        gs._quest.quest_plus(16, 3);
        gs._world.each_achieve[0] = 4;
        var s = Play.Get<share>("share");
        s.gameObject.SetActive(false);
        s.gameObject.SetActive(true);
        Assert.Equal("2/30", s.achievement_text.text);
        Assert.Equal("4", s.vaccine_progress[0].text);
    }

    // The service's key1 switches the Android progress button, key2 the iOS one and the redeem button.
    [Fact]
    public void ShareAndRedeemSwitchesFromService()
    {
        foreach (var (key1, key2) in new[] { ("ON", "OFF"), ("OFF", "ON") })
        {
            Play.Game("key1=" + key1 + " key2=" + key2);
            var control = Play.Get<share_control>("share_control");
            var on = key1 == "ON" ? control._androidGameProgressButton : control._iosGameProgressButton;
            Until(() => on.activeSelf && control.redeemBtn.activeSelf == (key2 == "ON"));
            EngineHost.Advance(1.5f);
            Assert.Equal(key1 == "ON", control._androidGameProgressButton.activeSelf);
            Assert.Equal(key2 == "ON", control._iosGameProgressButton.activeSelf);
            Assert.Equal(key2 == "ON", control.redeemBtn.activeSelf);
        }
    }

    // The fifth rating event opens the prompt (and restarts the count); rate or feedback thank and stop it for good.
    [Fact]
    public void RatingPrompt()
    {
        Play.Game();
        var top = Play.Get<ROTopUIController>("ROTopUIController");
        for (int i = 0; i < 4; i++) Play.Do("send ROTopUIController RateEventAdd 1");
        Assert.False(top.rateUI.gameObject.activeSelf);
        Play.Do("send ROTopUIController RateEventAdd 1");
        Assert.True(top.rateUI.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("rateEvent", -1));
        Play.Do("send ROTopUIController RateUIClose");
        Assert.False(top.rateUI.gameObject.activeSelf);

        Play.Do("send ROTopUIController RateEventAdd 5");
        Assert.Contains("Application.OpenURL", Play.Printed(() => Play.Do("send ROTopUIController GetRate")));
        Assert.False(top.rateUI.gameObject.activeSelf);
        Assert.True(top.thankSupportUI.gameObject.activeSelf);
        Play.Do("send ROTopUIController ThankSupportClose");
        Assert.False(top.thankSupportUI.gameObject.activeSelf);
        Play.Do("send ROTopUIController RateEventAdd 7"); // never shown again
        Assert.False(top.rateUI.gameObject.activeSelf);

        PlayerPrefs.SetInt("rateNeverShow", 0);
        Play.Do("send ROTopUIController PopRate");
        Play.Do("send ROTopUIController GetFeedback");
        Assert.Equal(1, PlayerPrefs.GetInt("rateNeverShow", 0));
        Assert.True(top.thankSupportUI.gameObject.activeSelf);
    }

    // The rate panel's link opens the link panel, whose button pays 50 diamonds once rated; the close buttons close.
    [Fact]
    public void RateLinkPaysAndPanelsClose()
    {
        var w = Play.Game()._world;
        int dia = w.dia;
        w.ui_enter(47);
        EngineHost.Step();
        Play.Do("click UI_Rate/btn_golink");
        Assert.True(w.ui_arr[48].activeSelf);
        EngineHost.Step();
        Play.Do("click btn_rate_link");
        Assert.Equal(dia + 50, w.dia);
        Assert.True(Play.Get<UI_Link>("UI_Link").hadRate);
        Assert.False(w.ui_arr[48].activeSelf);
        Play.Do("click UI_Rate/btn_close");
        Assert.False(w.ui_arr[47].activeSelf);

        w.ui_enter(46);
        world_stats.isDiary = true;
        var d = Play.Get<DiamondsRewardBtn>("DiamondsRewardBtn");
        d.close2.SetActive(true);
        Play.Do("click DiamondsRewardBtn/btn_close");
        Assert.False(w.ui_arr[46].activeSelf);
        Assert.False(world_stats.isDiary);
        Assert.True(d.close1.activeSelf);
        Assert.False(d.close2.activeSelf);
    }
}
