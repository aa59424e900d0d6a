// Tests of the title scene: start-up, start button, story intro, popups, privacy, cross promotion.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    static intro_script Intro => Play.Get<intro_script>("intro");

    static bool On(string name) => Play.Find(name).activeInHierarchy;

    // The title started again from the same save file, under the device language culture.
    static void Restart(string culture)
    {
        var old = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try { EngineHost.Reset(); GameHost.Start(0); } finally { CultureInfo.CurrentUICulture = old; }
    }

    static Sprite[] LangSprites() => Intro.btn_lang.Select(b => b.GetComponent<Image>().sprite).ToArray();

    static int[] Panels() => Enumerable.Range(0, 12).Where(i => Intro.intro[i].activeSelf).ToArray();

    // Start loads the saved settings, marks language 1 (saved back), mutes music and effects; a Traditional device picks Traditional.
    [Fact]
    public void StartUpLoadsSettingsAndDeviceLanguage()
    {
        Play.Title();
        foreach (string key in new[] { "first_time", "Ending_complete", "BGM_onoff", "Effect_sound_onoff", "On_tutorial_v2", "lang_num" })
            SecurityPlayerPrefs.SetString(key, key == "lang_num" ? "2" : "1");
        Restart("zh-TW");
        var s = singletone.Instance;
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { s.first_time, s.ending_complete, s.BGM_onoff, s.effect_sound_onoff, s.On_tutorial, s.lang_num });
        Assert.Equal("1", SecurityPlayerPrefs.GetString("lang_num", ""));
        var intro = Intro;
        Assert.Equal(new[] { intro.btn_sprite[0], intro.btn_sprite[1], intro.btn_sprite[0] }, LangSprites());
        Assert.Equal(0f, intro.sound_object.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, intro.GetComponent<AudioSource>().volume);
        Assert.Equal("ChineseTraditional", PlayerPrefs.GetString("language"));
        Assert.Equal("Chinese (Traditional)", LocalizationManager.CurrentLanguage);
        Assert.Equal(new[] { "fanlist00", "fanlist01" }, new[] { "imageList00", "imageList01" }.Select(n => Play.Get<Image>(n).sprite.name));
    }

    // With nothing saved the sound stays on and every other device language (English here) falls back to Simplified.
    [Fact]
    public void StartUpDefaultsAndSimplifiedFallback()
    {
        Play.Title();
        singletone.Instance.first_time = 1;
        Restart("en-US");
        Assert.Equal(0, singletone.Instance.first_time);
        Assert.Equal(1f, Intro.sound_object.GetComponent<AudioSource>().volume);
        Assert.Equal(1f, Intro.GetComponent<AudioSource>().volume);
        Assert.Equal("ChineseSimplified", PlayerPrefs.GetString("language"));
        Assert.Equal("Chinese (Simplified)", LocalizationManager.CurrentLanguage);
        Assert.Null(Play.Get<Image>("imageList00").sprite);
        // the language test object switches to Traditional and back, the images with it
        Play.Find("LacationTest").SetActive(true);
        EngineHost.Step();
        Play.Do("send LacationTest ClickToChangeLanguage");
        Assert.Equal("fanlist00", Play.Get<Image>("imageList00").sprite.name);
        Play.Do("send LacationTest ClickToChangeLanguage");
        Assert.Equal("Chinese (Simplified)", LocalizationManager.CurrentLanguage);
        Assert.Null(Play.Get<Image>("imageList00").sprite);
    }

    // The stand-in refuses the signature, so the start button alerts; its confirm opens the page, quits and closes.
    // A switches file with key1 OFF does not pass the check: it is asked for all the same.
    [Fact]
    public void StartWithRefusedSignatureAlertsAndQuits()
    {
        Play.Title("key1=OFF");
        Assert.Equal(-2, ZalrelixNetworkCheck.CheckState);
        Play.Do("click btn_start");
        Assert.Equal("安装包已损坏,请到官网下载最新版本", Play.Get<Text>("PopoutAlert/Content").text);
        Assert.False(On("privacyWindow"));
        string printed = Play.Printed(() => Play.Do("click ConfirmButton"));
        Assert.Contains("Application.OpenURL: https://www.3839.com/a/100528.htm", printed);
        Assert.Contains("Application.Quit", printed);
        Assert.Throws<ArgumentException>(() => Play.Find("PopoutAlert"));
    }

    // Behind the check (CheckState 1 set after it has answered): the button opens the privacy window until agreed,
    // then the story intro on the first play, then (tutorial begun) the loading popup and scene 1.
    [Fact]
    public void StartByPrivacyAndFirstPlay()
    {
        Play.Title();
        Play.Do("set ZalrelixNetworkCheck ZalrelixNetworkCheck CheckState 1");
        Play.Do("click btn_start");
        Assert.True(On("privacyWindow"));
        Assert.False(On("pop_intro"));
        PlayerPrefs.SetInt("PrivacyPolicy", 1);
        Play.Do("click btn_start");
        Assert.True(On("pop_intro"));
        Assert.False(On("leaf") || On("health") || On("btn_previous") || On("pop_loading"));
        singletone.Instance.On_tutorial = 1;
        Play.Do("click btn_start");
        Assert.True(On("pop_loading"));
        EngineHost.Step();
        Assert.NotNull(h.script);
        Assert.Throws<ArgumentException>(() => Play.Find("intro"));
    }

    // The startup check: when the service cannot be reached, the signature check's network error lets the game start (no network
    // needed) as the version 1.0.0 is not below the minimum 1.0.0.
    [Fact]
    public void CheckPassesWhenServiceUnreachable()
    {
        Play.Title();
        ZalrelixNetworkCheck.ServerBase = "http://127.0.0.1:9";
        ZalrelixNetworkCheck.key_1 = true;
        Restart("en-US");
        Assert.Equal(1, ZalrelixNetworkCheck.CheckState);
    }

    // The story intro starts with the cover slide, steps forward one panel a press (the button locked meanwhile) and
    // back at once (not before the first); the next press on the last panel loads scene 1.
    [Fact]
    public void StoryIntroNextBackAndEnd()
    {
        Play.Title();
        Play.Do("click btn_start_withintro");
        Assert.Empty(Panels());
        EngineHost.Advance(0.7f);
        Assert.Equal(new[] { 0 }, Panels());
        Assert.False(On("btn_next"));
        EngineHost.Advance(1.7f);
        Play.Do("click btn_next");
        Assert.Contains("not interactable", Commands.Run("click btn_next"));
        EngineHost.Advance(1.6f);
        Assert.Equal(new[] { 1 }, Panels());
        Play.Do("send intro btn_intro_back");
        Play.Do("send intro btn_intro_back");
        Assert.Equal(new[] { 0 }, Panels());
        for (int i = 0; i < 11; i++)
        {
            Play.Do("click btn_next");
            EngineHost.Advance(1.6f);
        }
        Assert.Equal(new[] { 11 }, Panels());
        Assert.False(On("pop_loading"));
        Play.Do("click btn_next");
        Assert.True(On("pop_loading"));
        EngineHost.Step();
        Assert.NotNull(Play.Find("GameScript"));
    }

    // The language popup marks and saves the choice (open, select and close sounds), other games and the store link
    // (only store 0 has one), and the save reset clears the settings for the next start.
    [Fact]
    public void TitlePopupsAndSaveReset()
    {
        Play.Title();
        var intro = Intro;
        var audio = intro.GetComponent<AudioSource>();
        Play.Do("click btn_pop_lang");
        Assert.True(On("pop_lang_selet"));
        Assert.Same(intro.sound_menu_intro[0], audio.lastPlayed);
        Play.Do("click btn_lang2");
        Assert.Equal(2, singletone.Instance.lang_num);
        Assert.Equal("2", SecurityPlayerPrefs.GetString("lang_num", ""));
        Assert.Equal(new[] { intro.btn_sprite[0], intro.btn_sprite[0], intro.btn_sprite[1] }, LangSprites());
        Assert.Same(intro.sound_menu_intro[1], audio.lastPlayed);
        Play.Do("click btn_lang_close");
        Assert.False(On("pop_lang_selet"));
        Assert.Same(intro.sound_menu_intro[2], audio.lastPlayed);
        Play.Do("click btn_pop_othergames");
        Assert.True(On("pop_other_games"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.app", Play.Printed(() => Play.Do("click btn_store")));
        Assert.DoesNotContain("OpenURL", Play.Printed(() => Play.Do("send intro btn_storelink 1")));
        Play.Do("click btn_othergames_close");
        Assert.False(On("pop_other_games"));
        SecurityPlayerPrefs.SetString("first_time", "1");
        SecurityPlayerPrefs.SetString("BGM_onoff", "1");
        Play.Do("click btn_reset");
        Restart("en-US");
        Assert.Equal(0, singletone.Instance.first_time);
        Assert.Equal(1f, Intro.sound_object.GetComponent<AudioSource>().volume);
    }

    // The privacy window opens with its scrollbars at the top and opens its two links; the first agreement saves it,
    // closes the window and shows the cross promotion, a later one does not.
    [Fact]
    public void PrivacyWindowLinksAndAgree()
    {
        Play.Title();
        ZalrelixNetworkCheck.CheckState = 1;
        var policy = Play.Get<Scrollbar>("policy");
        var term = Play.Get<Scrollbar>("term");
        policy.value = term.value = 0.3f;
        Play.Do("click btn_start");
        Assert.Equal(new[] { 1f, 1f }, new[] { policy.value, term.value });
        Assert.Contains("Application.OpenURL: http://www.gamestudio.example/privacy-policy/", Play.Printed(() => Play.Do("click btn_policy")));
        Assert.Contains("Application.OpenURL: http://www.gamestudio.example/term-of-use/", Play.Printed(() => Play.Do("click btn_terms")));
        Play.Do("click btn_agree");
        Assert.False(On("privacyWindow"));
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicy"));
        Assert.True(LJCrossPromoPanel.instance.isShow);
        Play.Do("click closeButton");
        EngineHost.Advance(0.5f);
        Play.Do("send GDPR OpenPrivacyWindow");
        Play.Do("click btn_agree");
        Assert.False(On("privacyWindow"));
        Assert.False(LJCrossPromoPanel.instance.isShow);
    }

    // OppoMoreGame shows the promotion with the game paused, fading and sliding in; confirm hides it, resumes and opens the link.
    [Fact]
    public void CrossPromotionShowConfirmHide()
    {
        Play.Title();
        var panel = LJCrossPromoPanel.instance;
        var window = panel.window.GetComponent<CanvasGroup>();
        Assert.False(On("background") || On("window"));
        Play.Do("click OppoMoreGame");
        Assert.True(panel.isShow);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { 0f, 0f, -20f }, new[] { panel.background.alpha, window.alpha, ((RectTransform)panel.window).anchoredPosition.x });
        Assert.False(window.blocksRaycasts);
        EngineHost.Advance(0.3f);
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { panel.background.alpha, window.alpha, ((RectTransform)panel.window).anchoredPosition.x });
        Assert.True(window.blocksRaycasts);
        string printed = Play.Printed(() => { Play.Do("click confirmButton"); EngineHost.Advance(0.5f); });
        Assert.Contains("Application.OpenURL: https://taptap.com/app/68288", printed);
        Assert.False(panel.isShow);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(On("background") || On("window"));
    }

    // "No more" toggles its check and saved flag, kept for the next start; LogoEnd (the logo's end, about 1 s in)
    // shows the promotion only once privacy is agreed and "no more" is off, pausing the title and its check.
    [Fact]
    public void CrossPromotionNoMoreAndLogoEnd()
    {
        Play.Title();
        Play.Do("send LogoEnd AnimationEnd");
        EngineHost.Advance(0.3f);
        Assert.False(LJCrossPromoPanel.instance.isShow);
        PlayerPrefs.SetInt("PrivacyPolicy", 1);
        Restart("en-US");
        Assert.True(LJCrossPromoPanel.instance.isShow);
        Assert.Equal((0f, 0), (Time.timeScale, ZalrelixNetworkCheck.CheckState));
        Play.Do("click noMoreButton");
        Assert.True(On("check"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoMoreShow"));
        Play.Do("click noMoreButton");
        Assert.False(On("check"));
        Assert.Equal(0, PlayerPrefs.GetInt("NoMoreShow"));
        Play.Do("click noMoreButton");
        Restart("en-US");
        Assert.True(Play.Find("check").activeSelf);
        Play.Do("send LogoEnd AnimationEnd");
        EngineHost.Advance(0.3f);
        Assert.False(LJCrossPromoPanel.instance.isShow);
    }

    // Tab does nothing while hidden, then moves the focus through the inputs and back to the first; Escape closes.
    [Fact]
    public void CrossPromotionTabAndEscape()
    {
        Play.Title();
        Play.Do("key Tab");
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        Play.Do("click OppoMoreGame");
        var focus = new string[3];
        for (int i = 0; i < 3; i++)
        {
            Play.Do("key Tab");
            focus[i] = EventSystem.current.currentSelectedGameObject.name;
        }
        Assert.Equal(new[] { "input0", "input1", "input0" }, focus);
        Play.Do("key Escape");
        EngineHost.Advance(0.3f);
        Assert.False(LJCrossPromoPanel.instance.isShow);
        Assert.False(On("window"));
    }
}
