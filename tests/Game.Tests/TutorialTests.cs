// The tutorial (Tutorial_script, tuto_object, the vaccine change for steps 4 and 5): steps in order, the rewards of steps 3 and 6, step 7's end and
// the saved progress.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the tutorial through the same commands the game receives (trigger-enter, send,
/// seconds) and reads progress from On_tutorial and the tutorial_arr entries.
/// </summary>
public class TutorialTests
{
    /// <summary>
    /// Step(i) goes through h.script each time it is called, so it reads the tuto component of
    /// whatever game is current, including after Play.Restart.
    /// </summary>
    static Tutorial_script.tutorial Step(int i) => h.script._tuto.tutorial_arr[i];
    static int OnStep => singletone.Instance.On_tutorial;

    [Fact]
    public void StepsRunInOrderWithTheirRewardsToTheEnd()
    {
        var w = Play.Game()._world;
        Assert.Equal(0, OnStep);
        Assert.True(Step(0).sign_object.activeSelf);
        // Three hits are an upper bound; the loop stops as soon as tuto_object is deactivated.
        for (int i = 0; i < 3 && Play.Find("tuto_object").activeSelf; i++) Play.Do("trigger-enter tuto_object attack_col");
        Assert.Equal(1, OnStep);
        Assert.True(Step(0).complete_bar.activeSelf);
        Assert.True(Step(1).sign_object.activeSelf);
        // Repairing machines 2, 1 and 0 in that order moves OnStep from 1 to 4, after which gold
        // is 15000 and drug 200.
        foreach (int repair in new[] { 2, 1, 0 }) Play.Do("send tuto btn_repair_machine " + repair); // with the dropped materials
        Assert.Equal(4, OnStep);
        Assert.Equal((15000L, 200), (w.gold, w.drug));
        w.generator = 400;
        Play.Do("send store_stats make_vaccine");
        Assert.Equal(5, OnStep);
        // Waiting half a second past zombie_change_time lets the vaccine change end, which
        // completes step 5.
        Play.Do("seconds " + (w.zombie_change_time + 0.5f));
        Assert.Equal(6, OnStep);
        // The sale value is read before selling because sellall_junkshop empties the inventory;
        // expected gold is the earlier 15000 plus this sale plus the 1000 step reward.
        w.check_invenprice();
        long sale = w.tmp_all_sellprice;
        Play.Do("send store_stats sellall_junkshop");
        Assert.Equal(7, OnStep);
        Assert.Equal(15000 + sale + 1000, w.gold);
        Play.Do("send tuto check_tutorial"); // step 6's reward is paid once
        Assert.Equal(15000 + sale + 1000, w.gold);
        Assert.True(Play.Find("tuto_7_sign_sub").activeSelf);
        // The player is moved off the home spot, since home_teleport refuses a teleport to the
        // place it already is.
        w.playerGPS = 5;
        Play.Do("send store_stats home_teleport");
        Assert.Equal(8, OnStep);
        Assert.True(w.ui_arr[37].activeSelf);
        Assert.Equal(1, singletone.Instance.first_time);
        Play.Restart();
        Assert.False(Play.Find("tutorial_frame_object").activeSelf);
        Assert.False(Step(1).sign_object.activeSelf);
        Assert.True(Play.Find("machine_gold").activeSelf && Play.Find("machine_drug").activeSelf && Play.Find("machine_ZHP").activeSelf);
    }

    [Fact]
    public void ProgressIsSavedAndResumedAtTheSameStep()
    {
        Play.Game();
        for (int i = 0; i < 3 && Play.Find("tuto_object").activeSelf; i++) Play.Do("trigger-enter tuto_object attack_col");
        // Repairing only machine 2 leaves the step at 2, so after the restart only machine_gold is
        // active.
        Play.Do("send tuto btn_repair_machine 2");
        Play.Restart();
        Assert.Equal(2, OnStep);
        Assert.False(Play.Find("tuto_object").activeSelf);
        Assert.True(Step(2).sign_object.activeSelf && Step(1).complete_bar.activeSelf);
        Assert.True(Play.Find("machine_gold").activeSelf);
        Assert.False(Play.Find("machine_drug").activeSelf);
    }

    [Fact]
    public void Step3OnlyRaisesMoneyStep6WaitsItsTurnAndASavedStep7EndsOnLoad()
    {
        var w = Play.Game()._world;
        w.gold = 20000;
        w.drug = 50;
        // Marking steps 0 to 3 done by hand skips their actions; check_tutorial then raises drug
        // from 50 to 200 and leaves gold at 20000.
        for (int i = 0; i < 4; i++) Step(i).tuto_completed = 1;
        Play.Do("send tuto check_tutorial");
        Assert.Equal((20000L, 200), (w.gold, w.drug));
        // Selling while still on step 4 does not complete step 6.
        Play.Do("send store_stats sellall_junkshop");
        Assert.Equal(0, Step(6).tuto_completed);
        Assert.Equal(4, OnStep);

        // All eight steps are saved as done with step 7 current, so the load itself ends the
        // tutorial at step 8 and saves first_time as "1".
        SecurityPlayerPrefs.SetString("Tuto_completed", "1,1,1,1,1,1,1,1");
        SecurityPlayerPrefs.SetString("On_tutorial_v2", "7");
        w = Play.Restart()._world; // the title has read the saved step, as on every restart
        Assert.False(w.ui_arr[37].activeSelf); // the end panel is not shown again
        Assert.Equal(8, OnStep);
        Assert.Equal("1", SecurityPlayerPrefs.GetString("first_time", "0"));
        Assert.False(Play.Find("tutorial_frame_object").activeSelf);
    }
}
