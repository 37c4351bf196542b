/*
 * Changes language through languageSetup.OnLanguageButtonClick with a numeric index, then checks
 * the menu's labels, sprites, font sizes and fonts, and the fixed-up Arabic text. The 0.1 s wait
 * after Game.Start lets the menu scene's scripts run before any label is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// GameObject.Find only returns active objects, so this throws a NullReferenceException if the
    /// label is inactive or missing.
    /// </summary>
    static Text Label(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    [Fact]
    public void ChangingLanguageRelabelsTheMenuAndSwapsItsImages()
    {
        Game.Start();
        Game.Run("wait 0.1");
        Assert.Equal("Settings", Label("Settings").text);
        Assert.Equal("Languages/en/logo", GameObject.Find("logo").GetComponent<SpriteRenderer>().sprite.name);

        Game.Run("languageSetup.OnLanguageButtonClick 7");

        Assert.Equal("Einstellungen", Label("Settings").text);
        Assert.Equal("Languages/de/logo", GameObject.Find("logo").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentlangIndex"));
        Assert.Equal("Verbinden", FBLoginButton.Obj.LoginText.text);
        // Going to the train screen and back reloads the menu; the label must still be in the
        // chosen language.
        Game.ToTrainSelection();
        Game.Run("TrainSelectionHandler.OnButtonClick Back\nwait 6");
        Assert.Equal("Einstellungen", Label("Settings").text);

        // The logo is found before it is deactivated, because Find skips inactive objects; the
        // test expects the new sprite to be applied once the logo is active again.
        var logo = GameObject.Find("logo");
        logo.SetActive(false);
        Game.Run("languageSetup.OnLanguageButtonClick 1");
        logo.SetActive(true);
        Assert.Equal("Languages/fr/logo", logo.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void UnderscoresBreakLinesAndArabicIsFixedALineAtATime()
    {
        Game.Start();
        Game.Run("wait 0.1");
        Assert.Equal("More\nGames", Label("MoreGames").text);

        Game.Run("languageSetup.OnLanguageButtonClick 11");
        // The underscore gives two lines, and the expected text keeps them in their original
        // order, with each line fixed on its own.
        Assert.Equal("نم ديزملا\nباعلألا", Label("MoreGames").text);
    }

    [Fact]
    public void FontSizeFollowsButtonLengthAndLanguageRules()
    {
        Game.Start();
        Game.Run("wait 0.1\nlanguageSetup.OnLanguageButtonClick 6");
        Assert.Equal(30, Label("Play").fontSize);          // a button in language 6: ten points smaller
        // In integer arithmetic 200 / 7 is 28, and 28 + 5 gives 33.
        Assert.Equal(33, Label("Store").fontSize);         // "Магазин" is longer than "Store": 5 * 40 / 7 + 5

        Game.Run("languageSetup.OnLanguageButtonClick 8");
        Assert.Equal(39, Label("Settings").fontSize);      // shorter text, language above 5: one point smaller
        Assert.Equal(40, Label("Play").fontSize);
    }

    [Fact]
    public void FontIsChosenByLanguage()
    {
        Game.Start();
        Game.Run("wait 0.1");
        var fonts = languageSetup.langObj.LanguageFonts;
        Assert.Same(languageSetup.langObj.buttonsFont, Label("Play").font);
        // With the default language, Play uses buttonsFont while Settings uses fonts[0]. Later,
        // language 9 picks fonts[1] and language 11 picks fonts[2], so the font index is not the
        // language index.
        Assert.Same(fonts[0], Label("Settings").font);

        Game.Run("languageSetup.OnLanguageButtonClick 4");
        Assert.Same(fonts[4], Label("Play").font);
        Game.Run("languageSetup.OnLanguageButtonClick 9");
        Assert.Same(fonts[1], Label("Play").font);
        Game.Run("languageSetup.OnLanguageButtonClick 11");
        Assert.Same(fonts[2], Label("Settings").font);
    }

    [Fact]
    public void ArabicTextComponentsShowTheirTextFixedWithTheirOwnOptions()
    {
        Game.Start();
        Game.Run("wait 0.1");

        Assert.Equal("٢٠١٦ راطق", GameObject.Find("ArabicTitle").GetComponent<TextMesh>().text);
        Assert.Equal("بعلل طغضا", GameObject.Find("ArabicHint").GetComponent<GUIText>().text);
        // The example text has several lines; only the second line and the last line are checked.
        var example = GameObject.Find("ArabicExample").GetComponent<Text>().text.Split('\n');
        Assert.Equal("مَرحبا 3", example[1]);
        Assert.Equal("3 ابحرم", example.Last());
    }
}
