// Host example: builds scene 0 (the title) and scene 1 (the game) in code, as Unity's scene load would: objects and
// components, inspector fields and data tables set, blank placeholders for the rest; EngineHost then activates them.
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

public static class Scenes
{
    static GameObject Img(string name, UnityEngine.Object parent, bool active = true) => Go(name, parent, active, typeof(Image));

    // A button (Image + Button) whose onClick runs action, as wired in the inspector.
    static Button Btn(string name, UnityEngine.Object parent, UnityAction action = null, bool active = true)
    {
        var b = Go(name, parent, active, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (action != null) b.onClick.AddListener(action);
        return b;
    }

    static Canvas Base()
    {
        Go("Main Camera", null, true, typeof(Camera)).tag = "MainCamera";
        Go("EventSystem", null, true, typeof(EventSystem));
        var canvas = Add<Canvas>("Canvas");
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1242, 2280);
        return canvas;
    }

    /// <summary>Scene 0: the title with the startup check, language, privacy window, cross promotion and story intro.</summary>
    public static void Title()
    {
        var canvas = Base();
        Fill(Add<ROTextHelper>("ROTextHelper", canvas));
        var loc = Add<ZombieLocationManager>("ZombieLocationManager", null, true, typeof(SetLanguage), typeof(ImageLacation));
        var images = Fill(loc.GetComponent<ImageLacation>(), "fanlist=2 imageList=2");
        Set(loc, "m_setlanguage", loc.GetComponent<SetLanguage>());
        Set(loc, "m_setImage", images);
        Set(Go("LacationTest", null, false, typeof(SetLanguage), typeof(LacationTest)).GetComponent<LacationTest>(), "m_setImage", images);
        Go("LanguageTest", null, true, typeof(LanguageTest));
        var intro = Add<intro_script>("intro", canvas, true, typeof(AudioSource));
        intro.sound_object = Go("sound_object", null, true, typeof(AudioSource));
        intro.adsManager = Fill(Add<AdsManager>("AdsManager"));
        intro.pop_loading = Go("pop_loading", canvas, false);
        var anim = Add<FrameByFrameAnimation>("loading_anim", intro.pop_loading, true, typeof(SpriteRenderer));
        anim.frame = 8;
        Fill(anim, "sprites=4");
        Btn("btn_start", canvas, intro.btn_game_start);
        intro.btn_start_withintro = Btn("btn_start_withintro", canvas, intro.btn_game_start_withintro).gameObject;
        Btn("btn_pop_lang", canvas, intro.btn_pop_lang_active);
        Btn("btn_pop_othergames", canvas, intro.btn_pop_othergames_active);
        Btn("btn_reset", canvas, intro.test_day_reset);
        intro.pop_lang_selet = Go("pop_lang_selet", canvas, false);
        intro.btn_lang = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int lang = i;
            intro.btn_lang[i] = Btn("btn_lang" + i, intro.pop_lang_selet.transform, () => intro.btn_Language(lang)).gameObject;
        }
        Btn("btn_lang_close", intro.pop_lang_selet.transform, intro.btn_pop_lang_unactive);
        intro.pop_other_games = Go("pop_other_games", canvas, false);
        Btn("btn_store", intro.pop_other_games.transform, () => intro.btn_storelink(0));
        Btn("btn_othergames_close", intro.pop_other_games.transform, intro.btn_pop_othergames_unactive);
        intro.pop_intro = Go("pop_intro", canvas, false);
        intro.intro = new GameObject[12];
        for (int i = 0; i < 12; i++) intro.intro[i] = Img("intro_" + i, intro.pop_intro.transform, i == 0);
        intro.btn_next = Btn("btn_next", intro.pop_intro.transform, intro.btn_intro_next).gameObject;
        intro.btn_previous = Btn("btn_previous", intro.pop_intro.transform, intro.btn_intro_back).gameObject;
        intro.story_cover = Img("story_cover", canvas, false).transform;
        intro.leaf = Go("leaf", canvas);
        intro.health = Go("health", canvas);
        var oppo = Add<OppoMoreGame>("OppoMoreGame", canvas, true, typeof(Image), typeof(Button));
        oppo.GetComponent<Button>().onClick.AddListener(oppo.OnMoreGameClick);
        intro.oppoMore = oppo.gameObject;
        Fill(intro, "btn_sprite=2 sound_menu_intro=3");

        var gdpr = Add<GDPRCTRL>("GDPR", canvas);
        var window = Go("privacyWindow", gdpr, false);
        Set(gdpr, "privacyWindow", window);
        gdpr.policy = Go("policy", window.transform, true, typeof(Scrollbar));
        gdpr.term = Go("term", window.transform, true, typeof(Scrollbar));
        Btn("btn_agree", window.transform, gdpr.AgreePrivacy);
        Btn("btn_policy", window.transform, gdpr.OpenPrivacyUrl);
        Btn("btn_terms", window.transform, gdpr.OpenTermsUrl);

        var promo = Add<LJCrossPromoPanel>("LJCrossPromoPanel", canvas);
        promo.background = Add<CanvasGroup>("background", promo, true, typeof(Image));
        var win = Go("window", promo, true, typeof(CanvasGroup)).transform;
        promo.window = win;
        promo.windows = Btn("windows", win);
        promo.confirmButton = Btn("confirmButton", win);
        promo.closeButton = Btn("closeButton", win);
        promo.noMoreButton = Btn("noMoreButton", win);
        Img("check", promo.noMoreButton, false);
        for (int i = 0; i < 2; i++) promo.inputList.Add(Add<InputField>("input" + i, win, true, typeof(Image)));

        // the logo animation's event calls AnimationEnd as the animation ends, about 1 s after the title loads
        Add<LogoEnd>("LogoEnd", canvas).Invoke("AnimationEnd", 1f);
        Add<ZalrelixNetworkCheck>("ZalrelixNetworkCheck");
    }

    static T Field<T>(string name, Transform root, int num) where T : MonoBehaviour
    {
        var c = Add<T>(name, root, true, typeof(Animator), typeof(CircleCollider2D));
        c.GetComponent<CircleCollider2D>().isTrigger = true;
        c.transform.localPosition = new Vector3(num * 2f, 0f, 0f);
        Set(c, "object_num", num);
        var frame = Go("hp_frame", c, false);
        Set(c, "hp_frame", frame);
        Set(c, "hp_bar", Go("hp_bar", frame));
        Set(c, "hp_grade_frame", Go("hp_grade_frame", frame, true, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
        return c;
    }

    /// <summary>Scene 1: the game, with GameScript and every system it references, the field, the player and the UI.</summary>
    public static void Game()
    {
        var gs = Add<GameScript>("GameScript", null, true, typeof(h), typeof(IOSLocalzNotification));
        var canvas = Base();
        var all = Add<all_stats>("all_stats");
        LoadTables(all);
        foreach (var g in all.zombie_group_arr)
            foreach (var z in g.zombie_group_arr) z.image = Img("zombie_" + z.name, all);
        gs._all_stats = Fill(all);

        var inv = Add<inven_stats>("inven_stats", canvas);
        inv.inven_arr = new inven_stats.inven[30];
        inv.pocket_arr = new inven_stats.pocket[30];
        for (int i = 0; i < 30; i++)
        {
            inv.inven_arr[i] = new inven_stats.inven { inven_object = Img("inven_object" + i.ToString("D2"), inv) };
            inv.pocket_arr[i] = new inven_stats.pocket { pocket_object = Img("pocket_object" + i.ToString("D2"), inv) };
        }
        gs._inven_stats = Fill(inv);

        var ps = Add<player_stats>("player_stats", canvas, true, typeof(AudioSource));
        LoadTables(ps);
        gs._player_stats = Fill(ps, "sound_effect=10");

        var quest = Add<quest_stats>("quest", canvas);
        LoadTables(quest);
        for (int i = 0; i < quest.quest_arr.Length; i++) quest.quest_arr[i].button = Img("quest_arr" + i.ToString("D2") + ".button", quest);
        gs._quest = Fill(quest, "button_arr=2 tab_arr=4");

        var store = Add<store_stats>("store_stats", canvas);
        LoadTables(store);
        store.cart = Go("cart", store);
        gs._store_stats = Fill(store, "target_inven=60 target_status=3 target_sot=5 target_bank=3 target_map=13 target_cookie=3 target_vaccine=5 m_spPayMent=2");
        gs._battle = Fill(Add<battle_script>("battle", canvas), "battle_lv_text=1");
        gs._AD = Add<AD_script>("AD");
        gs._AD.adsManager = Fill(Add<AdsManager>("AdsManager"));

        var pool = Add<ObjectPoolManager>("objPool");
        Type[] coin = { typeof(effect_field_coin_script), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator) };
        pool.pools = new[] { Pool(pool, "effect_broken", 5, 0, typeof(destroy_object)), Pool(pool, "field_coin_00", 48, 0, coin),
            Pool(pool, "gold_effect", 5, 3, typeof(destroy_gold_effect)), Pool(pool, "pill_effect", 5, 2, typeof(destroy_pill_effect)), Pool(pool, "ZHP_effect", 5, 0, typeof(destroy_object)) };
        gs._objPool = pool;

        var field = Go("field").transform;
        string[] machineNames = { "machine_gold", "machine_drug", "machine_ZHP" };
        var machines = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var m = Add<object_machine>(machineNames[i], field, true, typeof(Animator), typeof(CircleCollider2D));
            m.machine_num = i;
            machines[i] = Fill(m).gameObject;
        }
        foreach (int n in new[] { 1, 7, 19, 33, 35, 39 })
        {
            var o = Field<object_script>("object_" + n.ToString("D2"), field, n);
            o.object_num_forQuest = n < 10 ? n : 50;
            o.safe_num = n == 39 ? 1 : 0;
        }
        foreach (int n in new[] { 3, 43, 44, 45, 46 }) Field<object_mob_script>("object_" + n.ToString("D2"), field, n);
        var tutoObject = Field<tuto_object>("tuto_object", field, 2);
        int[] spotGps = { 47, 0, 46, 1, 77, 22 };
        for (int i = 0; i < spotGps.Length; i += 2)
        {
            var s = Add<spot_icon_script>("spot_icon_" + spotGps[i], field, true, typeof(CircleCollider2D));
            s.spot_num = spotGps[i];
            s.GPS_target = spotGps[i + 1];
        }

        // tutorial: step 0 is the tutorial object; repairs 0, 1, 2 bring back the ZHP, drug and gold machines
        var tuto = Add<Tutorial_script>("tuto", canvas);
        tuto.tutorial_arr = new Tutorial_script.tutorial[8];
        tuto.tutorial_arr[0] = new Tutorial_script.tutorial { tuto_object = tutoObject.gameObject };
        tuto.repair_machine = new int[3];
        tuto.machine_onoff_arr = new Tutorial_script.machine_onoff[3];
        int[] materials = all.object_arr[2].drop_source;
        for (int i = 0; i < 3; i++)
            tuto.machine_onoff_arr[i] = new Tutorial_script.machine_onoff { broken_machine = Go("broken_" + machineNames[2 - i], field),
                material_num = materials[i * 2], repaired_machine = new[] { machines[2 - i] } };
        gs._tuto = Fill(tuto, "tutorial_arr=8 hideObjects=1 showObjects=1");

        // the player: player_object_one carries the body, its child "player" the script, trigger and attack spot
        var body = Go("player_object_one", null, true, typeof(Rigidbody2D));
        body.tag = "Player";
        var pl = Add<player>("player", body, true, typeof(CircleCollider2D));
        pl.tag = "Player";
        pl.player_object_one = body;
        pl.player_object = Go("player_object", pl, true, typeof(Animator));
        pl.atk_object = Go("atk_object", pl, true, typeof(CircleCollider2D));
        pl.atk_object.tag = "attack_col";
        pl.atk_spot = Go("atk_spot", pl);
        pl.trush_object = Go("trush_object", pl, true, typeof(Animator));
        pl.cart_object = new GameObject[all.cart_arr.Length];
        for (int i = 0; i < pl.cart_object.Length; i++) pl.cart_object[i] = Go("cart_object" + i, pl, i == 0, typeof(Animator));
        pl.frame_talk = Go("frame_talk", pl, false);
        pl.sprite_talk = Go("sprite_talk", pl.frame_talk.transform, true, typeof(SpriteRenderer));
        var spots = Go("spots").transform;
        pl.spot_object = new GameObject[84];
        for (int i = 0; i < 84; i++) (pl.spot_object[i] = Go("spot_" + i, spots)).transform.position = new Vector3(i * 10f, 0f, 0f);
        var attack = Add<chr_action>("btn_attack", canvas, true, typeof(Image));
        pl.btn_move = new[] { Img("btn_left", canvas), Img("btn_right", canvas), attack.gameObject };
        pl.joystick = Add<chr_joystick>("joystick", canvas, true, typeof(Image));
        gs._player = Fill(pl, "btn_move_downimg=6 talk=36");

        // the world after the systems it reads in its Start; its numbered panels 0, 46, 47 and 48 are scripted ones
        var ui = new GameObject[49];
        var dice = Go("ui_dice", canvas, false);
        Go("dice", dice, true, typeof(Animator)).GetComponent<Animator>().behaviours.Add(new dice_result());
        ui[0] = dice;
        var diamonds = Add<DiamondsRewardBtn>("DiamondsRewardBtn", canvas, false);
        Btn("btn_close", diamonds, diamonds.CloseDiamondsRewardPanel);
        ui[46] = Fill(diamonds, "icons=3").gameObject;
        ui[47] = Go("UI_Rate", canvas, false, typeof(UI_Rate));
        Btn("btn_golink", ui[47].transform);
        Btn("btn_close", ui[47].transform);
        ui[48] = Go("UI_Link", canvas, false, typeof(UI_Link));
        Btn("btn_rate_link", ui[48].transform);
        var world = Add<world_stats>("world", canvas, true, typeof(AudioSource));
        world.ui_arr = ui;
        world.text_dice = Go("text_dice", dice, true, typeof(Text)).GetComponent<Text>();
        world.itemget_object = new GameObject[5];
        for (int i = 0; i < 5; i++) world.itemget_object[i] = Img("itemget_object" + i, world, false);
        world.actionbutton_icon = Img("actionbutton_icon", world);
        world.npc_buy_food_boy = Go("npc_33_buyfood", field);
        world.npc_coin_to_gems = Go("npc_coin_to_gems", field);
        gs._world = Fill(world, "ui_sub_arr=17 effect_arr=9 systemtext_arr=41 sound_effect=18 sound_menu=2 sound_talk=26 minimap_mark=23 " +
            "zombie_condition_arr=9 vaccine_effect_arr=" + all.zombie_group_arr.Length + " num_image=10 object_hpbar_frame=5 itemget_text=5 action_icon=3 autoplayhint=3");

        // purchases, share, rating
        var purchases = Add<ZombieWifeExternal>("PurchasedManager");
        var share = Add<share>("share", canvas);
        share.world_stats = world;
        share.share_button = Btn("share_button", share, share.Share);
        Fill(share, "vaccine_progress=" + all.zombie_group_arr.Length);
        var control = Add<share_control>("share_control", canvas);
        control.redeemHint = Go("redeemHint", control).transform;
        Img("hint_refused", control.redeemHint, false);
        Img("hint_accepted", control.redeemHint, false);
        control.redeemBtn = Btn("redeemBtn", control, purchases.ShowRedeem, false).gameObject;
        Fill(control);
        var top = Add<ROTopUIController>("ROTopUIController", canvas);
        top.rateUI = Go("rateUI", top, false).transform;
        top.thankSupportUI = Go("thankSupportUI", top, false).transform;

        // localization and UI helpers
        var diary = Add<Diary_icon_new_localization>("diary_icons", canvas);
        for (int i = 0; i < 2; i++) Img("icon_new", Go("diary_" + i, diary));
        Fill(diary);
        Fill(Add<SpriteLocalize>("sprite_localize", field, true, typeof(SpriteRenderer)));
        var label = Go("label_status_max", canvas, true, typeof(Text), typeof(Localize), typeof(EnglishFontSizeAdd));
        label.GetComponent<Text>().fontSize = 30;
        label.GetComponent<Localize>().Term = "main_status_max";
        Go("letter_spacing", canvas, true, typeof(Text), typeof(LetterSpacing)).GetComponent<Text>().text = "ABC";
        var scroll = Add<ScrollRect>("scroll_snap", canvas, true, typeof(ScrollRectSnap));
        scroll.content = (RectTransform)Go("content", scroll).transform;
        for (int i = 0; i < 3; i++) Img("page" + i, scroll.content).transform.localPosition = new Vector3(i * 500f, 0f, 0f);
        var bind = Add<text_bind>("text_bind", canvas, true, typeof(Text));
        bind.format = "Lv.{0}";
        bind.bind_text = gs._battle.battle_lv_text[0];
        Go("iphoneXFilter", canvas, true, typeof(iphoneXFilter));
        var ce = Add<CECommonUI>("CECommonUI", canvas, false);
        ce.blackoverlay = Img("blackoverlay", ce).GetComponent<Image>();
        ce.mainUIRoot = Go("mainUIRoot", ce).transform;
        Btn("btn_back", ce.mainUIRoot, ce.BackButtonTapped);
    }

    // A pool whose source stands in for its prefab: inactive, with digits number children (SpriteRenderer), cloned into the folder.
    static ObjectPool Pool(ObjectPoolManager manager, string name, int max, int digits, params Type[] components)
    {
        var source = Go(name, manager, false, components);
        if (digits > 0) Set(source.GetComponents<MonoBehaviour>()[0], "num", Array.ConvertAll(new int[digits], _ => Go("num", source, true, typeof(SpriteRenderer))));
        return new ObjectPool { source = source, maxAmount = max, folder = Go("folder_" + name, manager) };
    }
}
