using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J14 Level select and J15 Difficulty choice and level start, on the progress J9 saves.
public class J05_LevelSelectTests : GameTest
{
    readonly Sprite starOn = J05.Art(), starOff = J05.Art(), normal = J05.Art(), hard = J05.Art(), insane = J05.Art(), none = J05.Art(), highlighted = J05.Art();
    readonly Color notPlayed = new Color(0.5f, 0.5f, 0.5f, 1);
    ShowPanelsUI panels;
    GameObject content;
    Image background;
    readonly Dictionary<int, ChooseLevel> icons = new Dictionary<int, ChooseLevel>();
    readonly Dictionary<int, Text> status = new Dictionary<int, Text>();
    StartLevelUI start;
    Text title;
    DifficultButtons buttons;

    // The level menu: screen 0 the scrolling sector icons, screen 1 the chosen sector's stars per
    // difficulty with the difficulty buttons and Play.
    void LevelMenu()
    {
        var canvas = J05.Go("Canvas");
        var list = J05.Go("Sectors", canvas);
        var startPanel = J05.Go("StartLevel", canvas);
        panels = canvas.AddComponent<ShowPanelsUI>();
        panels.allMenus = new[] { list, startPanel };
        content = J05.Go("Content", list);
        content.AddComponent<ScrollSnapRect>();
        list.AddComponent<SaveScrollPosition>().scrollObject = content;
        foreach (int build in new[] { 21, 22, 23, 24, 8 })
        {
            var icon = J05.Go("Sector " + build, content).AddComponent<ChooseLevel>();
            icon.levelBuildIndex = build;
            icon.levelIcon = J05.Go("Icon", icon);
            icon.levelIcon.AddComponent<Button>();
            (icon.star1, icon.star2, icon.star3) = (J05.Img("Star1", icon).gameObject, J05.Img("Star2", icon).gameObject, J05.Img("Star3", icon).gameObject);
            (icon.difficulty, icon.lockedIcon) = (J05.Img("Difficulty", icon).gameObject, J05.Img("Locked", icon).gameObject);
            (icon.starsBG, icon.payToContinueImage) = (J05.Go("StarsBG", icon), J05.Go("PayToContinue", icon));
            (icon.starOn, icon.defaultImage, icon.normal, icon.hard, icon.insane) = (starOn, none, normal, hard, insane);
            icons[build] = icon;
            var print = J05.Go("Status", icon).AddComponent<PrintLevelStatusStatistics>();
            print.sceneIndex = build;
            status[build] = print.gameObject.AddComponent<Text>();
        }
        var bg = canvas.AddComponent<ChangeBGColor>();
        (bg.contentLevels, bg.backgroundImage) = (content, background = J05.Img("Background", canvas));

        start = startPanel.AddComponent<StartLevelUI>();
        (start.starOn, start.normalDifSprite, start.hardDifSprite, start.insaneDifSprite, start.noneDifSprite) = (starOn, normal, hard, insane, none);
        Image Row(string name) { var i = J05.Img(name, startPanel); i.sprite = starOff; return i; }
        (start.normalStar1, start.normalStar2, start.normalStar3, start.normalStarBG) = (Row("n1"), Row("n2"), Row("n3"), Row("nBG"));
        (start.hardStar1, start.hardStar2, start.hardStar3, start.hardStarBG, start.hardlocked) = (Row("h1"), Row("h2"), Row("h3"), Row("hBG"), Row("hLock"));
        (start.insaneStar1, start.insaneStar2, start.insaneStar3, start.insaneStarBG, start.insanelocked) = (Row("i1"), Row("i2"), Row("i3"), Row("iBG"), Row("iLock"));
        (start.normalDifficult, start.hardDifficult, start.insaneDifficult) = (Row("nDif"), Row("hDif"), Row("iDif"));
        start.normalDifficult.color = notPlayed;
        startPanel.AddComponent<LevelTitle>().title = title = J05.Txt("Title", startPanel);
        buttons = startPanel.AddComponent<DifficultButtons>();
        (buttons.normalButton, buttons.hardButton, buttons.insaneButton) = (J05.Img("nB", startPanel), J05.Img("hB", startPanel), J05.Img("iB", startPanel));
        (buttons.normalImage, buttons.hardImage, buttons.insaneImage) = (J05.Img("nI", startPanel), J05.Img("hI", startPanel), J05.Img("iI", startPanel));
        (buttons.normalText, buttons.hardText, buttons.insaneText) = (J05.Txt("nT", startPanel), J05.Txt("hT", startPanel), J05.Txt("iT", startPanel));
        (buttons.highlitedSprite, buttons.fontNormal, buttons.fontBold) = (highlighted, new Font(), new Font());
    }

    // Sector 01 won on normal with 3 stars, then on hard with 1; sector 02 won on normal with 2 stars;
    // sector 03 open and not played.
    static void Progress()
    {
        J05.Win(21, 1, 3);
        J05.Win(21, 2, 1);
        J05.Win(22, 1, 2);
        Relaunch();
    }

    bool[] Stars(Image a, Image b, Image c) => new[] { a, b, c }.Select(i => i.enabled && i.sprite == starOn).ToArray();

    [Fact]
    public void ChoosingASectorShowsItsSavedStarsAndLocksPerDifficultyAndNamesIt()
    {
        Progress();
        var locks = new List<(bool, bool)>();
        EventManager.onLockedButtons += (h, i) => locks.Add((h, i));
        StartScene(3, LevelMenu);
        UnityHost.Step();
        panels.ShowOneScreenQuick(1);
        panels.ChangeSceneIndex(21);
        Assert.Equal("SECTOR 01", title.text);
        Assert.Equal(new[] { true, true, true }, Stars(start.normalStar1, start.normalStar2, start.normalStar3));
        Assert.Equal(new[] { true, false, false }, Stars(start.hardStar1, start.hardStar2, start.hardStar3));
        Assert.False(start.hardlocked.enabled);
        Assert.True(start.insanelocked.enabled && !start.insaneStar1.enabled && !start.insaneStarBG.enabled);
        Assert.Same(hard, start.hardDifficult.sprite);
        Assert.Equal((false, true), locks.Last());

        panels.ChangeSceneIndex(23);
        Assert.Equal("SECTOR 03", title.text);
        Assert.Equal(new[] { false, false, false }, Stars(start.normalStar1, start.normalStar2, start.normalStar3));
        Assert.Same(none, start.normalDifficult.sprite);
        Assert.Equal(notPlayed, start.normalDifficult.color);
        Assert.True(start.hardlocked.enabled);
        Assert.Equal((true, true), locks.Last());
        NoScriptErrors();
    }

    [Fact]
    public void SectorIconsShowLockedUnfinishedFinishedAndStarsWithBestDifficultyAndStatus()
    {
        Progress();
        StartScene(3, LevelMenu);
        UnityHost.Step();
        bool[] IconStars(ChooseLevel c) => new[] { c.star1, c.star2, c.star3 }.Select(s => s.activeSelf && s.GetComponent<Image>().sprite == starOn).ToArray();
        Assert.Equal(new[] { true, false, false }, IconStars(icons[21]));
        Assert.Same(hard, icons[21].difficulty.GetComponent<Image>().sprite);
        Assert.Equal(new[] { true, true, false }, IconStars(icons[22]));
        Assert.Same(normal, icons[22].difficulty.GetComponent<Image>().sprite);
        Assert.True(!icons[23].starsBG.activeSelf && icons[23].levelIcon.activeSelf && !icons[23].lockedIcon.activeSelf);
        Assert.Same(none, icons[23].difficulty.GetComponent<Image>().sprite);
        Assert.True(icons[24].lockedIcon.activeSelf && !icons[24].levelIcon.activeSelf);
        Assert.False(icons[24].payToContinueImage.activeSelf);
        Assert.True(icons[8].lockedIcon.activeSelf && icons[8].payToContinueImage.activeSelf);
        Assert.False(icons[8].levelIcon.GetComponent<Button>().enabled);
        Assert.Equal(new[] { "Hard Completed", "Normal Completed", "Not Completed" }, new[] { status[21].text, status[22].text, status[23].text });

        var pages = content.GetComponent<ScrollSnapRect>();
        pages.SetPage(1); // sector 02, best on normal
        UnityHost.Run(0.6f);
        Assert.Equal((Color)new Color32(167, 231, 0, 255), background.color);
        pages.SetPage(0); // sector 01, best on hard
        UnityHost.Run(0.6f);
        Assert.Equal((Color)new Color32(208, 158, 0, 255), background.color);
        pages.SetPage(2); // sector 03, not finished
        UnityHost.Run(0.6f);
        Assert.Equal((Color)new Color32(0, 15, 200, 255), background.color);

        content.transform.position = new Vector3(-300, 0);
        J05.Press(KeyCode.Escape); // on the first screen of the level menu: back to the main menu
        Assert.Equal(2, J05.Active);
        StartScene(3, LevelMenu);
        Assert.True(content.transform.position == new Vector3(-300, 0));
        NoScriptErrors();
    }

    [Fact]
    public void AnUnlockedDifficultyIsChosenAndPlayLoadsTheSectorWithIt()
    {
        Progress();
        var shop = new List<ShowInAppScreen.Screen>();
        EventManager.onShopingMenu += (open, screen) => shop.Add(screen);
        StartScene(3, LevelMenu);
        UnityHost.AddScene(21, "Sector", () => { });
        panels.ShowOneScreenQuick(1);
        panels.ChangeSceneIndex(21);
        Assert.Same(highlighted, buttons.normalImage.sprite);

        buttons.TryToChangeDifficult(3); // insane is locked on sector 01
        UnityHost.Step();
        Assert.Equal(Color.red, buttons.insaneImage.color);
        Assert.True(UnityHost.RunUntil(() => shop.Count > 0, 0.5f));
        Assert.Equal(ShowInAppScreen.Screen.UnlockAll, shop.Single());
        Assert.Same(highlighted, buttons.normalImage.sprite);

        buttons.TryToChangeDifficult(2);
        Assert.Same(highlighted, buttons.hardImage.sprite);
        Assert.NotSame(highlighted, buttons.normalImage.sprite);
        buttons.LoadScene();
        UnityHost.Step();
        Assert.Equal(21, J05.Active);
        Assert.Equal(2, GlobalPrefs.Instance.GlobalDifficult);
        Relaunch();
        Assert.Equal(2, GlobalPrefs.Instance.GlobalDifficult);
        NoScriptErrors();
    }

    [Fact]
    public void AChosenDifficultyFallsBackWhereTheSectorHasItLocked()
    {
        Progress();
        GlobalPrefs.Instance.GlobalDifficult = 3;
        StartScene(3, LevelMenu);
        panels.ShowOneScreenQuick(1);
        Assert.Same(highlighted, buttons.insaneImage.sprite);
        panels.ChangeSceneIndex(21);
        Assert.Same(highlighted, buttons.hardImage.sprite);
        panels.ChangeSceneIndex(23);
        Assert.Same(highlighted, buttons.normalImage.sprite);
        Assert.NotSame(highlighted, buttons.hardImage.sprite);
        NoScriptErrors();
    }
}
