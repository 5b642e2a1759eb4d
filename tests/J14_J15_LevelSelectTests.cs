/*
 * Tests the level menu built by LevelMenu, which has sector icons for build indices 21 to 24 and 8
 * and a start panel with stars, lock images, difficulty sprites and buttons. Progress records wins
 * per sector and difficulty and relaunches, so every check reads saved progress. The tests pick a
 * sector through ShowPanelsUI.ChangeSceneIndex or the page scroller, then check star and lock
 * images against the art fields by reference, the locked-button event, the status texts, the
 * background color, the restored scroll position, and difficulty choice with its shop fallback and
 * its effect on the scene that loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J14 Level select and J15 Difficulty choice and level start, on the progress J9 saves.
public class J14_J15_LevelSelectTests : GameTest
{
    /// <summary>
    /// Each sprite is a separate object, so assertions can tell them apart by reference.
    /// </summary>
    readonly Sprite starOn = MenuScenes.Art(), starOff = MenuScenes.Art(), normal = MenuScenes.Art(), hard = MenuScenes.Art(), insane = MenuScenes.Art(), none = MenuScenes.Art(), highlighted = MenuScenes.Art();
    /// <summary>
    /// Grey, set on the normal-difficulty image below and expected to stay for an unplayed sector.
    /// </summary>
    readonly Color notPlayed = new Color(0.5f, 0.5f, 0.5f, 1);
    ShowPanelsUI panels;
    GameObject content;
    Image background;
    /// <summary>
    /// Icons and status texts keyed by build index.
    /// </summary>
    readonly Dictionary<int, ChooseLevel> icons = new();
    readonly Dictionary<int, Text> status = new();
    StartLevelUI start;
    Text title;
    DifficultButtons buttons;

    // The level menu: 0 the sector icons, 1 the chosen sector's stars, difficulty buttons and Play.
    void LevelMenu()
    {
        GameObject canvas = MenuScenes.Go("Canvas"), list = MenuScenes.Go("Sectors", canvas), startPanel = MenuScenes.Go("StartLevel", canvas);
        (panels = canvas.AddComponent<ShowPanelsUI>()).allMenus = new[] { list, startPanel };
        content = MenuScenes.Go("Content", list);
        content.AddComponent<ScrollSnapRect>();
        // The scroll's start position, which the scroll test compares before and after a saved
        // position.
        content.transform.position = new Vector3(120, 40, 5);
        list.AddComponent<SaveScrollPosition>().scrollObject = content;
        // Five sector icons, in page order, with build index 8 after 24.
        foreach (int build in new[] { 21, 22, 23, 24, 8 })
        {
            var icon = MenuScenes.Go("Sector " + build, content).AddComponent<ChooseLevel>();
            icon.levelBuildIndex = build;
            icon.levelIcon = MenuScenes.Go("Icon", icon);
            icon.levelIcon.AddComponent<Button>();
            GameObject Img(string name) => MenuScenes.Img(name, icon).gameObject;
            (icon.star1, icon.star2, icon.star3, icon.difficulty, icon.lockedIcon) = (Img("1"), Img("2"), Img("3"), Img("Difficulty"), Img("Locked"));
            (icon.starsBG, icon.payToContinueImage) = (MenuScenes.Go("StarsBG", icon), MenuScenes.Go("PayToContinue", icon));
            (icon.starOn, icon.defaultImage, icon.normal, icon.hard, icon.insane) = (starOn, none, normal, hard, insane);
            icons[build] = icon;
            status[build] = MenuScenes.Txt("Status", icon);
            // Each status text is bound to its sector's build index.
            status[build].gameObject.AddComponent<PrintLevelStatusStatistics>().sceneIndex = build;
        }
        var bg = canvas.AddComponent<ChangeBGColor>();
        (bg.contentLevels, bg.backgroundImage) = (content, background = MenuScenes.Img("Background", canvas));

        start = startPanel.AddComponent<StartLevelUI>();
        (start.starOn, start.normalDifSprite, start.hardDifSprite, start.insaneDifSprite, start.noneDifSprite) = (starOn, normal, hard, insane, none);
        // Every start-panel image starts as starOff, so a star counts as lit only once it is set
        // to starOn.
        Image Row() { var i = MenuScenes.Img("Image", startPanel); i.sprite = starOff; return i; }
        (start.normalStar1, start.normalStar2, start.normalStar3, start.normalStarBG) = (Row(), Row(), Row(), Row());
        (start.hardStar1, start.hardStar2, start.hardStar3, start.hardStarBG, start.hardlocked) = (Row(), Row(), Row(), Row(), Row());
        (start.insaneStar1, start.insaneStar2, start.insaneStar3, start.insaneStarBG, start.insanelocked) = (Row(), Row(), Row(), Row(), Row());
        (start.normalDifficult, start.hardDifficult, start.insaneDifficult) = (Row(), Row(), Row());
        start.normalDifficult.color = notPlayed;
        startPanel.AddComponent<LevelTitle>().title = title = MenuScenes.Txt("Title", startPanel);
        (buttons = MenuScenes.Buttons(startPanel)).highlitedSprite = highlighted;
    }

    // Sector 01 won on normal (3 stars) and hard (1), sector 02 on normal (2), sector 03 open.
    static void Progress()
    {
        // The arguments are the build index, the difficulty and the star count.
        MenuScenes.Win(21, 1, 3);
        MenuScenes.Win(21, 2, 1);
        MenuScenes.Win(22, 1, 2);
        // Reloads the saved progress, as a fresh launch would.
        Relaunch();
    }

    /// <summary>
    /// A star is lit only when its image is enabled and shows starOn.
    /// </summary>
    bool[] Stars(Image a, Image b, Image c) => new[] { a, b, c }.Select(i => i.enabled && i.sprite == starOn).ToArray();

    [Fact]
    public void ChosenSectorShowsStarsLocksAndName()
    {
        Progress();
        GlobalPrefs.Instance.GlobalDifficult = 3;
        var locks = new List<(bool, bool)>();
        // Each event carries the locked state of hard and of insane, in that order.
        EventManager.onLockedButtons += (h, i) => locks.Add((h, i));
        StartScene(3, LevelMenu);
        UnityHost.Step();
        panels.ShowOneScreenQuick(1);
        // With the global difficulty at 3, the insane button is highlighted on the start screen.
        Assert.Same(highlighted, buttons.insaneImage.sprite);
        panels.ChangeSceneIndex(21);
        Assert.Same(highlighted, buttons.hardImage.sprite); // insane is locked here
        Assert.Equal("SECTOR 01", title.text);
        Assert.Equal(new[] { true, true, true }, Stars(start.normalStar1, start.normalStar2, start.normalStar3));
        // Sector 01 shows its 3 normal stars and its 1 hard star.
        Assert.Equal(new[] { true, false, false }, Stars(start.hardStar1, start.hardStar2, start.hardStar3));
        Assert.False(start.hardlocked.enabled);
        // Insane is locked, so its stars and background are hidden, and the difficulty image shows
        // hard, the best won.
        Assert.True(start.insanelocked.enabled && !start.insaneStar1.enabled && !start.insaneStarBG.enabled && start.hardDifficult.sprite == hard);
        Assert.Equal((false, true), locks.Last());

        panels.ChangeSceneIndex(23);
        Assert.Equal("SECTOR 03", title.text);
        Assert.Equal(new[] { false, false, false }, Stars(start.normalStar1, start.normalStar2, start.normalStar3));
        // Sector 03 has no wins: no stars, the none sprite kept grey, hard locked, and normal
        // highlighted.
        Assert.True(start.normalDifficult.sprite == none && start.normalDifficult.color.Equals(notPlayed) && start.hardlocked.enabled);
        Assert.Equal((true, true), locks.Last());
        Assert.Same(highlighted, buttons.normalImage.sprite);
        NoScriptErrors();
    }

    [Fact]
    public void SectorIconsPagesAndScroll()
    {
        Progress();
        StartScene(3, LevelMenu);
        UnityHost.Step();
        Assert.True(content.transform.position == new Vector3(120, 40, 5)); // nothing saved yet
        // The icons' stars are objects, so here a star counts when it is active and shows starOn.
        bool[] IconStars(ChooseLevel c) => new[] { c.star1, c.star2, c.star3 }.Select(s => s.activeSelf && s.GetComponent<Image>().sprite == starOn).ToArray();
        // Sector 01's icon shows its best difficulty, hard, with that difficulty's single star and
        // not the 3 normal stars.
        Assert.Equal(new[] { true, false, false }, IconStars(icons[21]));
        Assert.Same(hard, icons[21].difficulty.GetComponent<Image>().sprite);
        Assert.Equal(new[] { true, true, false }, IconStars(icons[22]));
        Assert.Same(normal, icons[22].difficulty.GetComponent<Image>().sprite);
        Assert.True(!icons[23].starsBG.activeSelf && icons[23].levelIcon.activeSelf && !icons[23].lockedIcon.activeSelf);
        Assert.Same(none, icons[23].difficulty.GetComponent<Image>().sprite);
        // Sector 04 is locked with no pay image, while sector 8 also shows the pay image and its
        // button is disabled.
        Assert.True(icons[24].lockedIcon.activeSelf && !icons[24].levelIcon.activeSelf && !icons[24].payToContinueImage.activeSelf);
        Assert.True(icons[8].lockedIcon.activeSelf && icons[8].payToContinueImage.activeSelf && !icons[8].levelIcon.GetComponent<Button>().enabled);
        Assert.Equal(new[] { "Hard Completed", "Normal Completed", "Not Completed" }, new[] { status[21].text, status[22].text, status[23].text });

        var pages = content.GetComponent<ScrollSnapRect>();
        // Page 1 is sector 02; after the 0.6 s move the background takes the color expected for a
        // best on normal.
        pages.SetPage(1); // sector 02, best on normal
        UnityHost.Run(0.6f);
        Assert.Equal((Color)new Color32(167, 231, 0, 255), background.color);

        // Escape on the first screen saves the scroll position and leaves; on reopening x and y
        // are restored while z stays at the 5 the setup gives.
        content.transform.position = new Vector3(-300, 0);
        Press(KeyCode.Escape); // on the first screen of the level menu: back to the main menu
        Assert.Equal(2, MenuScenes.Active);
        StartScene(3, LevelMenu);
        Assert.True(content.transform.position == new Vector3(-300, 0, 5));
        NoScriptErrors();
    }

    [Fact]
    public void DifficultyChoiceAndPlay()
    {
        Progress();
        var shop = ShopScreens();
        StartScene(3, LevelMenu);
        UnityHost.AddScene(21, "Sector", () => { });
        panels.ShowOneScreenQuick(1);
        panels.ChangeSceneIndex(21);
        Assert.Same(highlighted, buttons.normalImage.sprite);

        // Trying the locked insane button turns it red, opens the unlock-all shop screen within
        // 0.5 s, and leaves normal highlighted.
        buttons.TryToChangeDifficult(3); // insane is locked on sector 01
        UnityHost.Step();
        Assert.Equal(Color.red, buttons.insaneImage.color);
        Assert.True(UnityHost.RunUntil(() => shop.Count > 0, 0.5f));
        Assert.Equal(ShowInAppScreen.Screen.UnlockAll, shop.Single());
        Assert.Same(highlighted, buttons.normalImage.sprite);

        buttons.TryToChangeDifficult(2);
        Assert.Same(highlighted, buttons.hardImage.sprite);
        Assert.NotSame(highlighted, buttons.normalImage.sprite);
        // The chosen hard difficulty loads sector 01, is stored as the global difficulty, and
        // survives a relaunch.
        buttons.LoadScene();
        UnityHost.Step();
        Assert.Equal(21, MenuScenes.Active);
        Assert.Equal(2, GlobalPrefs.Instance.GlobalDifficult);
        Relaunch();
        Assert.Equal(2, GlobalPrefs.Instance.GlobalDifficult);
        NoScriptErrors();
    }
}
