// The game's start-up (world_stats.Start, singletone): saves loaded into the world, HUD and tutorial shown,
// offline time measured.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the game's start-up by writing saves in one scene and reading them back after
/// Play.Restart, which loads the scene again from the same save file. LastPlayed writes the last
/// play time a number of seconds back, so the restart measures a known offline Interval. The tests
/// check that interval's cap and floor and that quitting and pausing rewrite it.
/// </summary>
public class GameStartTests
{
    // Seconds since 2017, as singletone counts them, `ago` seconds back.
    static void LastPlayed(long ago) => SecurityPlayerPrefs.SetString("Last_playtime_GM",
        ((long)(DateTime.Now - new DateTime(2017, 1, 1)).TotalSeconds - ago).ToString());

    [Fact]
    public void StartLoadsSavesIntoTheWorldShowsHudAndTutorialAndMeasuresOfflineTime()
    {
        var w = Play.Game()._world;
        Assert.Equal(0, w.Interval); // never played before
        w.gold = 1234567;
        w.dia = 12;
        h.script._player_stats.player_arr[0].player_skilllevel = 2;
        var slot = h.script._inven_stats.inven_arr[4];
        slot.stats = 1; slot.item = 3; slot.item_num = 4;
        // The money, skill level and slot set here are expected back after the restart, and
        // check_moneyData is called before it.
        w.check_moneyData();
        // One hour back: the restart measures 3600 seconds plus its own run time, hence the range
        // up to 3610.
        LastPlayed(3600);

        w = Play.Restart()._world;
        Assert.Equal(1234567, w.gold);
        Assert.Equal("1,234,567", Play.Do("text text_gold"));
        Assert.Equal("12", Play.Do("text text_dia"));
        Assert.Equal("120/140", Play.Do("text text_player_HP")); // HP limit 120 + 2 skill levels x 10
        Assert.Equal("True", Play.Do("active inven_object04"));
        Assert.Equal("4", h.script._inven_stats.inven_arr[4].inven_num_text.text);
        Assert.Equal("10/50", Play.Do("text text_weight")); // 4 x 2.5 in the first cart
        Assert.InRange(w.Interval, 3600, 3610);
        // A start-up with the tutorial unfinished shows the tutorial frame at its first step.
        Assert.Equal("True", Play.Do("active tutorial_frame_object"));
        Assert.Equal("True", Play.Do("active tuto_object")); // step 0
        Assert.Equal("True", Play.Do("active tutorial_arr00.sign_object"));
        Assert.Equal("False", Play.Do("active drinkbtn"));
    }

    [Fact]
    public void OfflineTimeIsCappedNeverNegativeAndRecordedOnQuitAndPause()
    {
        Play.Game();
        LastPlayed(5 * 86400);
        // Five days are 432000 seconds, capped at 100000.
        Assert.Equal(100000, Play.Restart()._world.Interval);
        LastPlayed(-600); // a clock set back
        // A last play time in the future gives 0, never a negative interval.
        Assert.Equal(0, Play.Restart()._world.Interval);
        LastPlayed(1000);
        // Quitting, like pausing below, writes the current time, so the next start finds only the
        // few seconds the restart takes.
        Play.Do("quit");
        Assert.InRange(Play.Restart()._world.Interval, 0, 5);
        LastPlayed(1000);
        Play.Do("send world OnApplicationPause True");
        Assert.InRange(Play.Restart()._world.Interval, 0, 5);
    }

    [Fact]
    public void LoadedHealthIsKeptWithinItsLimitAndTheDrinkButtonIsRemembered()
    {
        var w = Play.Game()._world;
        w.player_HP = 500f;
        w.generator = -20f;
        w.Save_playerdata();
        PlayerPrefs.SetInt("showdrink", 1);
        w = Play.Restart()._world;
        // Loaded health above the 120 limit is cut down to it, and a negative generator is raised
        // to 0.
        Assert.Equal(120f, w.player_HP);
        Assert.Equal(0f, w.generator);
        Assert.Equal("120/120", Play.Do("text text_player_HP"));
        // The saved showdrink preference makes the drink button show at start.
        Assert.Equal("True", Play.Do("active drinkbtn"));
        Assert.Equal(1f, h.script._player_stats.speed_down); // an empty cart does not slow the player
    }
}
