// The UI helpers as the game scene (and the title's loading animation) place them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    class IndexProbe : MonoBehaviour
    {
        public List<int> got = new List<int>();
        void REC_ScrollRectChangeToIndex(int i) => got.Add(i);
    }

    // ScrollRectSnap: buttons and drags snap the content to a page, which grows and brightens; each new index is sent once.
    [Fact]
    public void ScrollRectSnapPagesAndHighlights()
    {
        Play.Game();
        var snap = Play.Get<ScrollRectSnap>("scroll_snap");
        var content = snap.GetComponent<ScrollRect>().content;
        var probe = new GameObject("probe").AddComponent<IndexProbe>();
        snap.target = probe.transform;
        Assert.Equal(new[] { 1f, 0.7f, 0.7f }, Scales(content));
        Play.Do("send scroll_snap MovePrevious"); // none before the first
        Play.Do("send scroll_snap MoveNext");
        EngineHost.Advance(10f);
        Assert.Equal(-500f, content.localPosition.x, 1);
        Assert.Equal(new[] { 0.7f, 1f, 0.7f }, Scales(content));
        Assert.Equal((0.2f, 1f), (System.MathF.Round(content.GetChild(0).GetComponent<Image>().color.a, 2), System.MathF.Round(content.GetChild(1).GetComponent<Image>().color.a, 2)));
        snap.MoveNext();
        snap.MoveNext(); // none after the last
        EngineHost.Advance(10f);
        Assert.Equal((-1000f, 2), (System.MathF.Round(content.localPosition.x), snap.tarIndex));

        snap.OnDrag();
        content.localPosition = new Vector3(-300f, 0f, 0f); // released nearer page 1 than page 0
        snap.DragEnd();
        EngineHost.Advance(10f);
        Assert.Equal((-500f, 1), (System.MathF.Round(content.localPosition.x), snap.tarIndex));
        snap.MoveTo(0);
        EngineHost.Advance(10f);
        Assert.Equal(new[] { 1, 2, 1, 0 }, probe.got);
        Assert.Equal(new[] { 1f, 0.7f, 0.7f }, Scales(content));
    }

    static float[] Scales(Transform content)
    {
        var s = new float[content.childCount];
        for (int i = 0; i < s.Length; i++) s[i] = content.GetChild(i).localScale.x;
        return s;
    }

    // text_bind: shows the bound Text through its format every frame and on enable, numbers as numbers.
    [Fact]
    public void TextBindFollowsItsText()
    {
        var gs = Play.Game();
        var self = Play.Get<Text>("text_bind");
        Assert.Equal("Lv.1", self.text);
        gs._player_stats.player_exp = 7f;
        gs._player_stats.check_player_level();
        EngineHost.Step();
        Assert.Equal("Lv.2", self.text);
        gs._battle.battle_lv_text[0].text = "MAX";
        self.gameObject.SetActive(false);
        self.gameObject.SetActive(true);
        Assert.Equal("Lv.MAX", self.text);
    }

    // FrameByFrameAnimation: frame k shows once k/frame seconds of its cycle have passed; the next cycle starts a whole cycle after the last one.
    [Fact]
    public void FrameByFrameAnimationCycles()
    {
        Play.Title();
        var anim = Play.Get<FrameByFrameAnimation>("loading_anim");
        var sr = anim.GetComponent<SpriteRenderer>();
        Play.Find("pop_loading").SetActive(true);
        var changes = new List<(int, string)>();
        for (int i = 1; i <= 27; i++)
        {
            var before = sr.sprite;
            EngineHost.Step();
            if (sr.sprite != before) changes.Add((i, sr.sprite.name));
        }
        // at 30 frames a second: frame k of each cycle once k/8 s of the cycle have passed (frames 1, 4, 8, 12), the last as long as the others
        Assert.Equal(new[] { (1, "sprites00"), (4, "sprites01"), (8, "sprites02"), (12, "sprites03"), (15, "sprites00"), (19, "sprites01"), (23, "sprites02"), (27, "sprites03") }, changes);
    }

    // iphoneXFilter: a screen twice as long as wide (either way) shrinks its object to 0.2; others are left alone.
    [Fact]
    public void IphoneXFilterByScreenShape()
    {
        try
        {
            foreach (var (w, hgt, scale) in new[] { (1080, 1920, 1f), (1125, 2436, 0.2f), (2436, 1125, 0.2f) })
            {
                Screen.width = w;
                Screen.height = hgt;
                Play.Game();
                Assert.Equal(scale, Play.Find("iphoneXFilter").transform.localScale.x);
            }
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
        }
    }

    // CECommonUI: Show fades the overlay in and moves the root in after 0.3 s; the back button moves out, fades and hides; events in order.
    [Fact]
    public void CommonUiShowAndHideEvents()
    {
        Play.Game();
        var ui = Play.Get<CECommonUI>("CECommonUI");
        var events = new List<string>();
        ui.triggerActions = (u, e) => events.Add(e);
        ui.Show();
        Assert.True(ui.gameObject.activeSelf);
        Assert.False(ui.mainUIRoot.gameObject.activeSelf);
        Assert.Equal(new[] { "BEFORE_SHOW" }, events);
        EngineHost.Advance(0.7f);
        Assert.True(ui.mainUIRoot.gameObject.activeSelf);
        Assert.Equal(1f, ui.mainUIRoot.localScale.x, 2);
        Assert.Equal(0.5f, ui.blackoverlay.color.a, 2);
        Play.Do("click btn_back");
        Assert.Equal("BEFORE_HIDE", events[2]);
        EngineHost.Advance(1f);
        Assert.False(ui.gameObject.activeSelf);
        Assert.Equal(0f, ui.mainUIRoot.localScale.x, 2);
        Assert.Equal(0f, ui.blackoverlay.color.a, 2);
        Assert.Equal(new[] { "BEFORE_SHOW", "AFTER_SHOW", "BEFORE_HIDE", "AFTER_HIDE" }, events);
    }

    // CELoaderCommonManager: one kept manager; copies of an object are made up to the reuse number, then handed out in turn;
    // unloading by keyword removes the copies only, by path the object too; a missing resource gives null.
    [Fact]
    public void LoaderReusesAndUnloads()
    {
        Play.Game();
        var m = CELoaderCommonManager.Instance;
        EngineHost.LoadScene(1);
        Assert.Same(m, CELoaderCommonManager.Instance);
        var source = Play.Find("page0");
        var a = m.InstantiateGameObject(source, 2, "kw");
        var b = m.InstantiateGameObject(source, 2, "kw");
        Assert.NotSame(a, b);
        Assert.NotSame(source, a);
        Assert.Same(a, m.InstantiateGameObject(source, 2, "kw"));
        Assert.Same(b, m.InstantiateGameObject(source));
        m.UnloadPrefabsByKeyword("kw");
        EngineHost.Step();
        Assert.False(a || b);
        Assert.True(source);
        Assert.Null(m.GetLoadedPrefabByGameObject(source));

        var c = m.InstantiateGameObject(source);
        m.UnloadPrefab("not_res_" + source.GetInstanceID());
        EngineHost.Step();
        Assert.False(c || source);
        Assert.Null(m.InstantiateGameObject("no_such_prefab"));
        Assert.Empty(m.loadedPrefabs);
    }

    // Singleton<T>.GetInstance: finds the active T, finds it again once the scene is reloaded, null when there is none.
    [Fact]
    public void SingletonFindsTheLiveInstance()
    {
        var gs = Play.Game();
        Assert.Same(gs._world, Singleton<world_stats>.GetInstance);
        var world = Play.Restart()._world;
        Assert.Same(world, Singleton<world_stats>.GetInstance);
        Assert.Null(Singleton<CECommonUI>.GetInstance);
    }
}
