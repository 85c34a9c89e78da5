/*
 * Checks the main scene's menus for a new or created character by calling their handlers and
 * reading labels, scales and saved data. Screens open and close by tween, so tests run frames
 * between a click and a check. Press queues one key in the host's Input and runs a frame so
 * scripts can read it. Where a save matters, the test boots again on the same folder and checks
 * what was read back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Character creation, main menu, profile, exit and the +100 gold video, through the host's MainScene.
public class MainMenuTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;

    static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        Game.Frames(1);
    }

    [Fact]
    public void ACreatedCharacterIsSavedAndLoadedOnTheNextStart()
    {
        // A fresh folder holds no saved role, so the creation screen shows instead of the main
        // menu.
        string save = Game.NewSave();
        Game.Boot(save);
        Game.Frames(2);
        Assert.True(Hub.createmenu.gameObject.activeSelf);
        Assert.False(Hub.mainmenu.gameObject.activeSelf);
        // The padding is trimmed: the saved name read back below is "Rocky".
        Hub.createmenu.InputName.text = " Rocky ";
        // Country button 3 selects China and puts its body texture on the preview at once.
        Hub.createmenu.OnCountryBtnClick(3);
        Assert.Same(GameDataReader.body_tex_dict[CountryEnum.CHINA], Hub.createmenu.bodymaterial.mainTexture);
        Hub.createmenu.OnConfirmBtnClick();
        Game.Frames(1);
        Assert.True(Hub.mainmenu.gameObject.activeSelf);
        Assert.False(Hub.createmenu.gameObject.activeSelf);
        Game.NoErrors();

        // The second boot must read the role file written at confirm.
        Game.Boot(save);
        Game.Frames(2);
        Assert.Equal("Rocky", PlayerInfo.playerinfo.name);
        Assert.Equal(CountryEnum.CHINA, PlayerInfo.playerinfo.country);
        Assert.True(Hub.mainmenu.gameObject.activeSelf);
        Assert.False(Hub.createmenu.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void CreationRefusesAnEmptyOrLongNameOrNoCountry()
    {
        string save = Game.NewSave();
        Game.Boot(save);
        Game.Frames(2);
        var create = Hub.createmenu;
        // Each is refused: a blank name, a twelve-character name, and a valid name with the
        // country cleared. No role file is written and newgame stays 0.
        foreach (string name in new[] { "   ", "Apollo Creed", "Apollo" })
        {
            create.InputName.text = name;
            if (name == "Apollo") create.SelectCountry = CountryEnum.Null;
            create.OnConfirmBtnClick();
            Game.Frames(1);
            Assert.True(create.gameObject.activeSelf, name);
            Assert.Equal(0, GameDataReader.newgame);
            Assert.False(File.Exists(Path.Combine(save, "RoleInfoXml.xml")));
        }
        // Ten characters are accepted, and button 12 selects UNITEDSTATES, as written into the
        // role XML.
        create.InputName.text = "ApolloCree";
        create.OnCountryBtnClick(12);
        create.OnConfirmBtnClick();
        Game.Frames(1);
        Assert.True(Hub.mainmenu.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("newgame"));
        Assert.Contains("name=\"ApolloCree\" country=\"UNITEDSTATES\"", File.ReadAllText(Path.Combine(save, "RoleInfoXml.xml")));
        Game.NoErrors();
    }

    [Fact]
    public void MainMenuShowsGoldCashPowerAndTheRewardCountdown()
    {
        string save = Game.Created();
        // Power is changed and saved, then read back by the reboot; a power of 4 shows as half the
        // power bar.
        PlayerInfo.playerinfo.power = 4;
        GameDataReader.SaveRoleInfo();
        Game.Boot(save);
        // The timer is set to 3:30 after the boot, so two seconds later the countdown text still
        // starts 00:03:.
        GameTimer.min = 3;
        GameTimer.second = 30;
        Game.Seconds(2f);
        var main = Hub.mainmenu;
        Assert.Equal("1000", main.GoldText.text);
        Assert.Equal("0", main.CashText.text);
        Assert.Equal(0.5f, main.powerbar.fillAmount);
        Assert.StartsWith("00:03:", Hub.timetext.text);
        Game.NoErrors();
    }

    [Fact]
    public void RedDotsFollowTheDailyTimeAndAchievementRewards()
    {
        Game.Created();
        var main = Hub.mainmenu;
        // ReSetTime restarts the time-reward countdown, so its red dot stays off while the daily
        // dot is on for a new save.
        GameTimer.ReSetTime();
        Game.Seconds(2.1f);
        Assert.Equal(Vector3.one, main.dailyred.localScale);
        Assert.Equal(Vector3.zero, main.timered.localScale);
        Assert.Equal(Vector3.zero, main.achievementred.localScale);

        Hub.OnDailyRewardBtnClick();
        Hub.dailymenu.OnGetRewardBtnClick();
        Assert.Equal(Vector3.zero, main.dailyred.localScale);
        // Enabling the time reward and completing the first achievement turns both dots on within
        // 2.1 s of frames.
        GameTimer.cangetreward = true;
        PlayerInfo.playerinfo.achievementlist[0].completed = true;
        Game.Seconds(2.1f);
        Assert.Equal(Vector3.one, main.timered.localScale);
        Assert.Equal(Vector3.one, main.achievementred.localScale);
        Game.NoErrors();
    }

    [Fact]
    public void EachButtonOpensItsScreenItsHideAndEscapeCloseIt()
    {
        Game.Created();
        // Each tuple holds how to open a screen, how its own hide works, its root and the
        // showingmenu state it sets. Settings is left through its back button before its hide.
        var screens = new (Action open, Action hide, Component menu, MainSceneMenu state)[]
        {
            (Hub.OnGymBtnClick, Hub.HideGtmBtn, Hub.gymmenu, MainSceneMenu.GymMenu),
            (() => Hub.OnShopBtnClick(2), Hub.HideShop, Hub.shopmenu, MainSceneMenu.ShopMenu),
            (Hub.OnDailyRewardBtnClick, Hub.HideDailyReward, Hub.dailymenu, MainSceneMenu.DailyRewardMenu),
            (Hub.OnSettingBtnClick, () => { Hub.settingmenu.OnBackBtnClick(); Hub.HideSetting(); }, Hub.settingmenu, MainSceneMenu.SettingMenu),
            (Hub.OnProfileBtnClick, Hub.HideProfile, Hub.profilemenu, MainSceneMenu.ProfileMenu),
            (Hub.ShowAchievementMenu, Hub.HideAchievementMenu, Hub.achievementmenu, MainSceneMenu.AchievementMenu),
            (Hub.ShowTimeRewardMenu, Hub.HideTimeRewardMenu, Hub.timerewardmenu, MainSceneMenu.TimeRewardMenu),
            (Hub.OnQuickPlayBtnClick, Hub.HideChoosceneMenu, Hub.chosescenemenu, MainSceneMenu.ChoseSceneMenu),
        };
        // Each screen is closed twice, once by its hide and once by Escape, and both must return
        // to MainMenu.
        foreach (var s in screens)
            foreach (Action close in new[] { s.hide, () => Press(KeyCode.Escape) })
            {
                s.open();
                Game.Seconds(0.6f);
                Assert.Equal(s.state, MainMenuUIController.showingmenu);
                Assert.Equal(Vector3.one, s.menu.transform.localScale);
                // The quick-play button sits at x 865 while a screen is open and at 244.93 on the
                // main menu.
                Assert.Equal(865f, Hub.mainmenu.QuickBtn.anchoredPosition.x);
                close();
                Game.Seconds(0.6f);
                Assert.Equal(MainSceneMenu.MainMenu, MainMenuUIController.showingmenu);
                Assert.Equal(Vector3.zero, s.menu.transform.localScale);
                Assert.Equal(244.93f, Hub.mainmenu.QuickBtn.anchoredPosition.x);
                // An Escape that closes a screen must not also open the exit dialog.
                Assert.False(Hub.exitmenu.showing);
            }
        Game.NoErrors();
    }

    [Fact]
    public void ProfileShowsTheStatisticsNameAndFlag()
    {
        Game.Created("Apollo", 7);
        var p = PlayerInfo.playerinfo;
        (p.wincount, p.knockdownwincount, p.knockdowncount, p.hitcount, p.hittargetcount) = (1, 2, 3, 4, 5);
        (p.lostcount, p.beknockdownlosecount, p.counterattackcounts, p.drawncount, p.cashearned) = (6, 7, 8, 9, 10);
        Hub.OnProfileBtnClick();
        Game.Seconds(0.4f);
        for (int i = 0; i < 10; i++) Assert.Equal((i + 1).ToString(), Hub.ProfileMenuTexts[i].text);
        Assert.Equal("Apollo", Hub.ProfileMenuTexts[10].text);
        // Country button 7 gives Japan, shown by its flag sprite.
        Assert.Same(GameDataReader.country_spirte_dict[CountryEnum.JAPAN], Hub.profile_country_image.sprite);
        Game.NoErrors();
    }

    [Fact]
    public void EscapeOpensTheExitMenuNoOrEscapeClosesItYesQuits()
    {
        Game.Created();
        var exit = Hub.exitmenu;
        Press(KeyCode.Escape);
        Assert.True(exit.gameObject.activeSelf);
        exit.OnNoBtnClick();
        Assert.False(exit.gameObject.activeSelf);
        // The first Escape opens the dialog and the second closes it.
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        Assert.False(exit.gameObject.activeSelf);
        Press(KeyCode.Escape);
        exit.OnYesBtnClick();
        // Yes asks the host application to quit.
        Assert.True(Application.quitRequested);
        Game.NoErrors();
    }

    [Fact]
    public void GoldPlusPlaysAVideoThenPaysAndSaves100Gold()
    {
        string save = Game.Created();
        Hub.mainmenu.OnGoldPlusBtnClick();
        // The video and payment take time; two seconds later 1000 has become 1100 on screen, and
        // after the reboot in the save too.
        Game.Seconds(2f);
        Assert.Equal("1100", Hub.mainmenu.GoldText.text);
        Game.Boot(save);
        Assert.Equal(1100, PlayerInfo.playerinfo.gold);
        Game.NoErrors();
    }

    [Fact]
    public void TheFirstMainMenuAsksForTheTutorialAndYesLoadsIt()
    {
        Game.Created();
        // Zero marks the tutorial as not yet offered, so loading MainScene again offers it.
        PlayerPrefs.SetInt("showturials", 0);
        Engine.LoadNow("MainScene");
        Game.Seconds(1.7f);
        var ask = Hub.mainmenu.askturialsmenu;
        Assert.Equal(Vector3.one, ask.transform.localScale);
        // Showing the offer writes 1 to the flag.
        Assert.Equal(1, PlayerPrefs.GetInt("showturials"));
        Game.NoErrors();
        ask.OnYesBtnClick();
        Game.Frames(1);
        // Yes loads the tutorial fight scene in Tutorials mode on the next frame.
        Assert.Equal("FightScene-001", Engine.activeScene);
        Assert.Equal(GameModelEnum.Tutorials, GameModel.gamemodel);
    }
}
