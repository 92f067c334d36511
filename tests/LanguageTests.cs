/*
 * Exercises LanguageManager and the components that read the stored language and country from
 * PPref. The first test covers translated texts under a stored language, storing a choice through
 * ChangeIt, and loading each language file by name and by number, including the failures. It then
 * checks the choice screens that store a language and reload Menu. The second test builds the same
 * scene for three language and country pairs and checks that layouts, sprites, the German variant,
 * the pack and logo and the store links change only for their matching setting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 7 (languages) and 8 (country and language variants).
public class LanguageTests : GameTest
{
    /// <summary>
    /// Gives the Image a RectTransform, so components that resize or move it have a UI transform to
    /// work on.
    /// </summary>
    internal static Image Img(string name) { return new GameObject(name, typeof(RectTransform)).AddComponent<Image>(); }

    [Fact]
    public void StoredLanguageLoadsAndChoosingOneStoresItAndGoesToMenu()
    {
        PPref.Language = "Italian";
        Text name = null, popup = null;
        Host.Build(() =>
        {
            new GameObject("Language").AddComponent<LanguageController>();
            var n = new GameObject("Name", typeof(RectTransform));
            name = n.AddComponent<Text>();
            // The key is translated and Number is appended after a space, as "SQUADRA PRIRERA 2"
            // shows.
            var c = n.AddComponent<CharacterNamePlusNumber>(); c.TextToTraduce = "team prirera Name"; c.Number = 2;
            var p = new GameObject("Popup", typeof(RectTransform));
            popup = p.AddComponent<Text>();
            // Each key is translated and the results are joined with a blank line between them. A
            // key with no entry is kept as written.
            p.AddComponent<HomeTutorialPopupTraduction>().Keys = new[] { "ROUND", "no such key" };
        });
        Frames(0.1f);
        Assert.Equal("SQUADRA PRIRERA 2", name.text);
        Assert.Equal("TURNO\n\nno such key", popup.text);

        // ChangeIt stores the inspector's language and location before loading.
        Host.Build(() =>
        {
            var l = new GameObject("Language").AddComponent<LanguageController>();
            // The Czech table is already active right after Build, without stepping a frame.
            l.ChangeIt = true; l.Language = PPref.Languages.Czech; l.Localation = PPref.Localations.CzechRepublic;
        });
        Assert.Equal("CzechRepublic", PPref.Localation);
        Assert.Equal("KOLO", LanguageManager.GetText("ROUND"));

        // Every language's file, named or numbered, parses (a repeated key would throw) and translates the looked-up keys.
        foreach (string l in Enum.GetNames(typeof(PPref.Languages)).Concat(new[] { "French", "Germany Swe", "Flemish" }))
            Assert.True(LanguageManager.LoadLanguage(l) && LanguageManager.GetText("MALAKTIC13") != "MALAKTIC13", l);
        for (int n = 0; n <= 5; n++)
            Assert.True(LanguageManager.LoadLanguage(n) && LanguageManager.GetText("MALAKTIC13") != "MALAKTIC13", "" + n);
        // Loading by number replaces the table, and this file translates ROUND to RONDA.
        Assert.True(LanguageManager.LoadLanguage(4));
        Assert.Equal("RONDA", LanguageManager.GetText("ROUND"));

        // A missing file or a number past 5 loads nothing; no file name drops the table; then keys come back as they are.
        Assert.False(LanguageManager.LoadLanguage("Klingon"));
        Assert.Contains(Debug.Logs, m => m.type == LogType.Error && m.message.Contains("Languages/Klingon file not found"));
        // A failed load leaves the table that was loaded before it in place.
        Assert.False(LanguageManager.LoadLanguage(9));
        Assert.Equal("RONDA", LanguageManager.GetText("ROUND"));
        Assert.False(LanguageManager.LoadLanguage((string)null));
        Assert.Equal("ROUND", LanguageManager.GetText("ROUND"));

        // Choosing a language passes through Loading to Menu. Menu rebuilds a rank text in
        // whichever language is stored at that moment.
        WorldMapTests.RegisterLoading();
        Text rank = null;
        Host.RegisterScene("Menu", () =>
        {
            new GameObject("Language").AddComponent<LanguageController>();
            var n = new GameObject("Rank", typeof(RectTransform));
            rank = n.AddComponent<Text>();
            var c = n.AddComponent<CharacterNamePlusNumber>(); c.TextToTraduce = "Professional"; c.Number = 7;
        });
        Text button = null, title = null;
        var screen = Host.Build(() =>
        {
            var s = new GameObject("LanguageScreen").AddComponent<LanguageScreenController>();
            // With Switzeland set, the first frame stores that location and labels the second
            // button DEUTSCH.
            s.Switzeland = true;
            s.SecondButtonText = button = new GameObject("B").AddComponent<Text>();
            s.SecondText = title = new GameObject("T").AddComponent<Text>();
            return s;
        });
        Host.Step();
        Assert.Equal("Switzeland", PPref.Localation);
        Assert.Equal("DEUTSCH", button.text);
        // Button 1 on the Swiss screen stores the Swiss German variant, marks a language as chosen
        // and reaches Menu within 3 s.
        screen.LanguageSelect(1);
        Assert.Equal("Germany Swe", PPref.Language);
        Assert.True(PPref.LanguageSelected);
        Assert.True(Host.Run(3, () => Application.loadedLevelName == "Menu"));
        Host.Step();
        // In the Swiss German table, "Professional" with Number 7 reads "PROFI 7".
        Assert.Equal("PROFI 7", rank.text);

        // Button 0 is French wherever the screen is.
        Host.Build(() => new GameObject("LanguageScreen").AddComponent<LanguageScreenController>()).LanguageSelect(0);
        // The same registered Menu scene now shows the French rank.
        Assert.True(Host.Run(3, () => Application.loadedLevelName == "Menu" && rank.text == "PROFESSIONNEL 7"));

        // LanguageTestController stores the language and reloads Menu directly, with no Loading
        // scene in between.
        new GameObject("Test").AddComponent<LanguageTestController>().SelectLanguage("Slovak");
        Host.Step(); Host.Step();
        Assert.Equal("Slovak", PPref.Language);
        Assert.Equal("PROFESIONÁL 7", rank.text);
        // Three Menu loads, and only the first two went through Loading.
        Assert.Equal(new[] { "Loading", "Menu", "Loading", "Menu", "Menu" }, Host.LoadedLevels);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LayoutsSpritesAndLinksFollowStoredLanguageAndCountry()
    {
        // Only Italian has entries in LanguageChanges and the swap list, so the other two runs
        // should show the defaults.
        foreach (var (lang, loc) in new[] { ("Italian", "Germany"), ("Germany Swe", "Switzeland"), ("Flemish", "Belgium") })
        {
            // Reset clears objects and preferences, so each pair starts from nothing.
            Host.Reset();
            // AustriaVersion is on in every run, yet the Austria pack appears only where the
            // location is Germany.
            PPref.Language = lang; PPref.Localation = loc; PPref.AustriaVersion = true;
            Sprite it = new Sprite(), fl = new Sprite(), austria = new Sprite(), be = new Sprite(), ch = new Sprite();
            GameObject ui = null, plain = null, url = null;
            Image swap = null, battle = null, pack = null, logo = null; Text german = null;
            Host.Build(() =>
            {
                ui = new GameObject("UI", typeof(RectTransform)); ui.AddComponent<Text>();
                plain = new GameObject("Plain");
                var s = new GameObject("Scene");
                var lc = s.AddComponent<LanguageChanges>();
                lc.Language = "Italian";
                // The first entry changes the UI object's scale, position, size and maximum text
                // size. The second only moves a plain object, to (7, 8, 0).
                lc.GameObjectsToChange = new[] {
                    new LanguageChanges.ToChange { Object = ui, ChangeScale = true, Scale = new Vector3(2, 2, 2), ChangePosition = true, Position = new Vector2(5, 6),
                        ChangeWidthHeight = true, WidhtHeight = new Vector2(30, 40), ChangeMaxSize = true, MaxSize = 22 },
                    new LanguageChanges.ToChange { Object = plain, ChangePosition = true, Position = new Vector2(7, 8) } };
                var sw = s.AddComponent<LanguageImageSwap>();
                sw.ImageTarget = swap = Img("Swap");
                sw.LanguageSetup = new[] { new LanguageImageSwap.LanguageSetupClass { Language = PPref.Languages.Czech, Spr = new Sprite() },
                    new LanguageImageSwap.LanguageSetupClass { Language = PPref.Languages.Italian, Spr = it } };
                var bb = s.AddComponent<ButtonBattleController>();
                bb.ButtonsImages = new[] { battle = Img("Battle") };
                // Only Fl gets a sprite that is checked, so the Flemish run is the only one that
                // sets the battle button image.
                bb.Fl = new[] { fl }; bb.Fr = new[] { new Sprite() }; bb.Sp = new[] { new Sprite() };
                var g = s.AddComponent<GermanyVersionChanges>();
                g.Object = Img("German").gameObject; german = g.Object.AddComponent<Text>(); german.enabled = false;
                // The German object is enabled and moved to (9, 9) only in the Swiss German run.
                g.ChangePosition = g.SetActive = true; g.PositionToChange = new Vector2(9, 9);
                var cp = s.AddComponent<ChangePack>(); cp.Img = pack = Img("Pack"); cp.AustriaPack = austria;
                var lm = s.AddComponent<LogoMenuController>();
                lm.Logo = logo = Img("Logo"); lm.BelgiumLogo = be; lm.SwitzerlandLogo = ch; lm.SpainLogo = new Sprite();
                url = new GameObject("Url");
                // Only Italian has link entries. In the other runs the stored iOS link and the
                // opened URLs are empty strings.
                url.AddComponent<OpenUrl>().UrlSetup = new[] { new OpenUrl.UrlSetupClass { Language = PPref.Languages.Italian, AndroidUrl = "market://it", IosUrl = "itms://it" } };
            });
            Host.Step();
            bool italian = lang == "Italian";
            // Where nothing matches, the values stay at scale one, size 100 by 100 and a maximum
            // text size of 40.
            Assert.Equal(italian ? new Vector3(2, 2, 2) : Vector3.one, ui.transform.localScale);
            Assert.Equal(italian ? new Vector2(30, 40) : new Vector2(100, 100), ((RectTransform)ui.transform).sizeDelta);
            Assert.Equal(italian ? 22 : 40, ui.GetComponent<Text>().resizeTextMaxSize);
            Assert.Equal(italian ? new Vector3(7, 8, 0) : Vector3.zero, plain.transform.localPosition);
            Assert.Equal(italian ? it : null, swap.sprite);
            Assert.Equal(lang == "Flemish" ? fl : null, battle.sprite);
            Assert.Equal(lang == "Germany Swe", german.enabled);
            Assert.Equal(lang == "Germany Swe" ? new Vector2(9, 9) : Vector2.zero, german.rectTransform.anchoredPosition);
            Assert.Equal(loc == "Germany" ? austria : null, pack.sprite);
            Assert.Equal(loc == "Belgium" ? be : loc == "Switzeland" ? ch : null, logo.sprite);
            // The URL object is inactive after the first step, yet OpenAppUrl still opens the link
            // when it is called directly.
            Assert.False(url.activeSelf);
            Assert.Equal(italian ? "itms://it" : "", PPref.IosLink);
            url.GetComponent<OpenUrl>().OpenAppUrl();
            Assert.Equal(italian ? "market://it" : "", Host.OpenedUrls[0]);
            // On iPhone the same call opens the iOS link instead of the Android one.
            Host.SetPlatform(RuntimePlatform.IPhonePlayer);
            url.GetComponent<OpenUrl>().OpenAppUrl();
            Assert.Equal(italian ? "itms://it" : "", Host.OpenedUrls[1]);
            Assert.Empty(Host.Exceptions);
        }
    }
}
