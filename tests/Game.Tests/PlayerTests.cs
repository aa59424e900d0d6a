// The player (player.cs, chr_joystick, chr_action, spot_icon_script): moving and turning, the attack button,
// auto-attack with its item, and what the player touches.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Reads the name of the sprite on the named object's Image, so the button checks compare
    /// states by sprite name.
    /// </summary>
    static string Sprite(string name) => Play.Get<Image>(name).sprite.name;
    /// <summary>
    /// Only the horizontal velocity of player_object_one's Rigidbody2D is read, since every move in
    /// these tests is along x.
    /// </summary>
    static float Speed() => Play.Get<Rigidbody2D>("player_object_one").velocity.x;
    /// <summary>
    /// World x of player_object_one, sampled before and after a timed step to measure distance
    /// covered.
    /// </summary>
    static float X() => Play.Find("player_object_one").transform.position.x;

    [Fact]
    public void JoystickMovesAndTurnsAndTheAttackButtonAttacksUntilReleased()
    {
        var w = Play.Game()._world;
        // A pull of -50 gives a speed of -1.5 and a later drag to 80 gives 1.5, so speed keeps the
        // same size however far the joystick is pulled.
        Play.Do("press joystick -50 0");
        Play.Do("frames 1");
        Assert.Equal(-1.5f, Speed(), 3); // base speed 1.5, not slowed by an empty cart
        // Facing is read from the x scale of "player", not from the physics body player_object_one
        // that carries the velocity.
        Assert.True(Play.Find("player").transform.localScale.x < 0);
        Assert.Equal(1f, w.chr_movestats);
        Assert.Equal("btn_move_downimg01", Sprite("btn_left"));
        Play.Do("drag joystick 80 0");
        Play.Do("frames 1");
        Assert.Equal(1.5f, Speed(), 3);
        Assert.True(Play.Find("player").transform.localScale.x > 0);
        Assert.Equal("btn_move_downimg03", Sprite("btn_right"));
        float x = X();
        // At 1.5 units per second, one second moves the player from x to x + 1.5.
        Play.Do("seconds 1");
        Assert.Equal(x + 1.5f, X(), 3);
        // One frame is stepped after release before x is sampled, so the next second must leave x
        // unchanged, checked exactly without a tolerance.
        Play.Do("release joystick");
        Play.Do("frames 1");
        x = X();
        Play.Do("seconds 1");
        Assert.Equal((0f, x), (Speed(), X()));
        Assert.Equal(0f, w.chr_movestats);
        Assert.Equal("btn_move_downimg02", Sprite("btn_right"));

        // No frame is stepped after the press, so the attack state is already set when the press
        // returns.
        Play.Do("press btn_attack");
        Assert.Equal("btn_move_downimg05", Sprite("btn_attack"));
        Assert.Equal(1, w.attack_on);
        Assert.Equal(1, w.chr_attackstop);
        // At press time the hit object is placed at atk_spot's position.
        Assert.Equal(Play.Find("atk_spot").transform.position, Play.Find("atk_object").transform.position);
        // Either trigger is accepted, so the test passes whichever of the two is fired.
        Assert.Contains(Play.Get<Animator>("player_object").triggers, t => t == "attack_0" || t == "attack_1");
        Play.Do("press joystick 80 0");
        Play.Do("frames 1");
        Assert.Equal(0f, w.chr_movestats); // held still while attacking
        // After 0.4 s the attack stop has cleared while the joystick is still held, and
        // chr_movestats reads 2, not the 1 seen during the first press.
        Play.Do("seconds 0.4");
        Assert.Equal(0, w.chr_attackstop);
        Assert.Equal(2f, w.chr_movestats);
        // Releasing shows img04 and clears attack_on; while held the button showed img05.
        Play.Do("release btn_attack");
        Assert.Equal("btn_move_downimg04", Sprite("btn_attack"));
        Assert.Equal(0, w.attack_on);
    }

    [Fact]
    public void TheAutoAttackItemKeepsAttackingUntilTheJoystickMoves()
    {
        var w = Play.Game()._world;
        // Pocket slot 3 gets item 29 and is saved, and the restart reloads that save so the item
        // is in place from the start.
        var pocket = h.script._inven_stats.pocket_arr[3];
        pocket.stats = 1; pocket.item = 29;
        w.Save_playerdata();
        // Restart builds a new game, so the world is fetched again instead of keeping the old
        // reference.
        w = Play.Restart()._world;
        Play.Do("seconds 0.2");
        var anim = Play.Get<Animator>("player_object");
        Play.Do("press btn_attack");
        Play.Do("release btn_attack"); // ignored in auto-play
        // Two seconds at one attack per 0.3 s is about 6 triggers; the range 4 to 8 leaves room
        // for frame timing.
        Play.Do("seconds 2");
        Assert.InRange(anim.triggers.Count, 4, 8); // one attack each 0.3 s
        Assert.Equal(1, w.attack_on);
        Assert.Equal("btn_move_downimg05", Sprite("btn_attack"));
        Assert.Equal(PLAYERSTATE.ATTACK, h.script._player.playerState);
        // Moving the joystick ends the attacking; within 0.4 s the state is MOVE and the button is
        // back to img04.
        Play.Do("press joystick -50 0");
        Play.Do("seconds 0.4");
        Assert.Equal(PLAYERSTATE.MOVE, h.script._player.playerState);
        Assert.Equal(0, w.attack_on);
        Assert.Equal("btn_move_downimg04", Sprite("btn_attack"));
    }

    [Fact]
    public void NpcContactsTurnTheAttackButtonIntoTheirPanel()
    {
        var w = Play.Game()._world;
        var sound = Play.Get<AudioSource>("world");
        Play.Do("trigger-enter player npc 02_sot_h2");
        Assert.Equal("action_icon01", Sprite("actionbutton_icon"));
        // With this NPC in contact the press opens ui_arr[5] and plays sound_talk05, and
        // chr_attackstop stays 0, so no attack starts.
        Play.Do("press btn_attack");
        Assert.True(w.ui_arr[5].activeSelf);
        Assert.Equal("sound_talk05", sound.lastPlayed.name);
        Assert.Equal(0, w.chr_attackstop);
        Play.Do("trigger-exit player coin");
        Assert.Equal("action_icon01", Sprite("actionbutton_icon")); // a coin leaving changes nothing
        // A second enter without an exit replaces the contact; the press now opens ui_arr[27] with
        // sound_menu00.
        Play.Do("trigger-enter player npc box_machine_gold");
        Play.Do("press btn_attack");
        Assert.True(w.ui_arr[27].activeSelf);
        Assert.Equal("sound_menu00", sound.lastPlayed.name);
        // Entering npc_20_quest opens ui_sub_arr[2] at once, with no press.
        Play.Do("trigger-enter player npc npc_20_quest");
        Assert.True(w.ui_sub_arr[2].activeSelf);
        Play.Do("trigger-exit player npc");
        Assert.Equal("action_icon00", Sprite("actionbutton_icon"));
        Play.Do("trigger-enter player npc box_machine_zombie"); // the zombie box waits for tutorial step 6
        Assert.Equal("action_icon00", Sprite("actionbutton_icon"));
        // Before the tutorial step the press attacks as usual: ui_arr[15] stays closed and
        // chr_attackstop becomes 1.
        Play.Do("press btn_attack");
        Assert.False(w.ui_arr[15].activeSelf);
        Assert.Equal(1, w.chr_attackstop);
        // The box is entered again after the tutorial step is set, because the earlier enter left
        // the contact unset.
        singletone.Instance.On_tutorial = 6;
        Play.Do("trigger-enter player npc box_machine_zombie");
        Play.Do("press btn_attack");
        Assert.True(w.ui_arr[15].activeSelf);
    }

    [Fact]
    public void SpotsTakeThePlayerThereExceptTheCellarAtNight()
    {
        var w = Play.Game()._world;
        // Both sides are triggered: the spot icon sees the Player and the player sees a spot, and
        // together they show action_icon02.
        Play.Do("trigger-enter spot_icon_46 Player");
        Play.Do("trigger-enter player spot");
        Assert.Equal("action_icon02", Sprite("actionbutton_icon"));
        // ui_arr[3] is opened first so the press can be shown to close it.
        w.ui_arr[3].SetActive(true);
        Play.Do("press btn_attack");
        Assert.Equal(Play.Find("spot_46").transform.position, Play.Find("player_object_one").transform.position);
        Assert.Equal(1, w.playerGPS);
        Assert.True(w.minimap_mark[1].activeSelf);
        Assert.False(w.ui_arr[3].activeSelf);
        // The icon's exit resets spot_stats to 0.
        Play.Do("trigger-exit spot_icon_46 Player");
        Assert.Equal(0, h.script._player.spot_stats);
        // With time_stats 3 and spot_stats 70 the press shows system text 17 and the player stays
        // where the previous move left it.
        w.time_stats = 3;
        h.script._player.spot_stats = 70;
        Play.Do("press btn_attack");
        Assert.True(w.systemtext_arr[17].activeSelf);
        Assert.Equal(Play.Find("spot_46").transform.position, Play.Find("player_object_one").transform.position);
    }

    [Fact]
    public void BulletsHurtByDefenceTalkersSpeakAndCameraLimitsAreKept()
    {
        var w = Play.Game()._world;
        // Worked: 120 - (10 - 2) = 112.
        Play.Do("trigger-enter player bullet");
        Assert.Equal("112/120", Play.Do("text text_player_HP")); // 10 - defence 2
        Assert.True(w.effect_damage_object.activeSelf);
        // With defence 15 above the hit of 10, HP still drops by one, from 112 to 111, so a hit
        // takes at least 1.
        h.script._player_stats.player_def = 15;
        Play.Do("trigger-enter player bullet");
        Assert.Equal(111f, w.player_HP);
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        Play.Do("trigger-enter player NPC_talk");
        Assert.True(Play.Find("frame_talk").activeSelf);
        // The talk sprite's name, minus its first four characters, must parse as a number from 24
        // to 35.
        Assert.InRange(int.Parse(Play.Get<SpriteRenderer>("sprite_talk").sprite.name.Substring(4)), 24, 35);
        Play.Do("trigger-exit player NPC_talk");
        Assert.False(Play.Find("frame_talk").activeSelf);
        // The camera limit flag is 1 only while the player is inside the trigger.
        Play.Do("trigger-enter player cameralimit");
        Assert.Equal(1, w.cameralimit_stats);
        Play.Do("trigger-exit player cameralimit");
        Assert.Equal(0, w.cameralimit_stats);
    }
}
