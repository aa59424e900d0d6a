// Tests of the localized parts of the game scene: sprites, icons, terms, font size and letter spacing.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests
{
    // Each language switch sets the localized sprite (English restoring its scale), the diary's "new" icons
    // (zh_ch for Simplified, zh_tw for Traditional), the term's text and the English font size (3 smaller, then restored).
    [Fact]
    public void SwitchingLanguageUpdatesSpritesIconsAndFont()
    {
        Play.Game();
        var sprite = Play.Get<SpriteLocalize>("sprite_localize");
        sprite.englishRevertScale = true;
        sprite.transform.localScale = new Vector3(2f, 2f, 1f);
        var diary = Play.Get<Diary_icon_new_localization>("diary_icons");
        var label = Play.Get<Text>("label_status_max");
        Sprite[] Shown() => new[] { sprite.GetComponent<SpriteRenderer>().sprite, Play.Get<Image>("diary_0/icon_new").sprite, Play.Get<Image>("diary_1/icon_new").sprite };

        LocalizationManager.CurrentLanguage = "English";
        Assert.Equal(new[] { sprite.en, diary.en, diary.en }, Shown());
        Assert.Equal(Vector3.one, sprite.transform.localScale);
        Assert.Equal(("MAX", 27), (label.text, label.fontSize));
        LocalizationManager.CurrentLanguage = "Chinese (Traditional)";
        Assert.Equal(new[] { sprite.zh_tw, diary.zh_tw, diary.zh_tw }, Shown());
        Assert.Equal(("已滿級", 30), (label.text, label.fontSize));
        LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
        Assert.Equal(new[] { sprite.zh_ch, diary.zh_ch, diary.zh_ch }, Shown());
        Assert.Equal("已满级", label.text);
        LocalizationManager.CurrentLanguage = "Klingon"; // no terms: not taken
        Assert.Equal("Chinese (Simplified)", LocalizationManager.CurrentLanguage);
        Assert.Equal(new[] { sprite.zh_ch, diary.zh_ch, diary.zh_ch }, Shown());
        var (renderer, icon) = (sprite.GetComponent<SpriteRenderer>(), Play.Get<Image>("diary_0/icon_new"));
        Play.Restart(); // the old scene's objects are destroyed and no longer follow the language
        LocalizationManager.CurrentLanguage = "English";
        Assert.Equal(new[] { sprite.zh_ch, diary.zh_ch }, new[] { renderer.sprite, icon.sprite });
    }

    // A game scene loaded after the title chose English gets the smaller font once, from the size it had (not again on the next switch);
    // a term without a translation leaves the size alone.
    [Fact]
    public void EnglishFontSizeFromBackupAndMissingTerm()
    {
        Play.Title();
        LocalizationManager.CurrentLanguage = "English";
        EngineHost.LoadScene(1);
        EngineHost.Step();
        var label = Play.Get<Text>("label_status_max");
        Assert.Equal(27, label.fontSize);
        LocalizationManager.CurrentLanguage = "English";
        Assert.Equal(27, label.fontSize);
        label.GetComponent<Localize>().Term = "no_such_term";
        LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
        Assert.Equal(27, label.fontSize);
    }

    // Under a Chinese system language each letter's six vertices move by its place times 14 * fontSize / 100, less the
    // line's share for its alignment, a line break skipping its quad; other languages add no spacing; a mesh shorter than
    // the text is left as it was.
    [Fact]
    public void LetterSpacingBySystemLanguage()
    {
        Play.Game();
        var spacing = Play.Get<LetterSpacing>("letter_spacing");
        var text = spacing.GetComponent<Text>();
        text.text = "A\nBC";
        text.fontSize = 50;
        text.alignment = TextAnchor.MiddleCenter;
        float[] Offsets(string culture, int quads)
        {
            var old = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            var vh = new VertexHelper();
            vh.AddUIVertexTriangleStream(Enumerable.Repeat(new UIVertex(), quads * 6).ToList());
            try { spacing.ModifyMesh(vh); } finally { CultureInfo.CurrentUICulture = old; }
            var list = new List<UIVertex>();
            vh.GetUIVertexStream(list);
            Assert.All(Enumerable.Range(0, list.Count), i => Assert.Equal(list[i - i % 6].position, list[i].position));
            return Enumerable.Range(0, quads).Select(q => list[q * 6].position.x).ToArray();
        }
        Assert.Equal(new[] { 0f, 0f, -3.5f, 3.5f }, Offsets("zh-CN", 4));
        Assert.Equal(new[] { 0f, 0f, -3.5f, 3.5f }, Offsets("zh-TW", 4));
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Offsets("en-US", 4));
        Assert.Equal(new[] { 0f, 0f, 0f }, Offsets("zh-CN", 3));
    }
}
