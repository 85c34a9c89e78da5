/*
 * Plays career mode from the main menu hub. Opened creates a character and shows the career
 * screen, ToFightDay runs the days, and CareerFight plays the fight day through to the return to
 * MainScene. Tests put days, finish day and progress straight into the career's fields to reach a
 * case at once. They seed Random before each draw the outcome depends on, then reload the save
 * with Game.Boot to check what was kept. The shortcut properties read the live singletons, so they
 * follow each reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Career mode through the host's MainScene: start, days, offers, the career fight and its result, the tabs.
public class CareerTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static CareerMenu Menu => Hub.careermenu;
    static CareerClass C => CareerClass.Instance;
    static RoleInfoClass P => PlayerInfo.playerinfo;

    /// <summary>
    /// Returns the count of the player's achievement with this id. Single throws if the id is
    /// missing or repeated.
    /// </summary>
    static int Achieved(int id) => P.achievementlist.Single(a => a.id == id).count;
    /// <summary>
    /// Returns the first child of a scroll content. The news test shows this is the newest entry.
    /// </summary>
    static T First<T>(Transform content) => content.Cast<Transform>().First().GetComponent<T>();

    // A created character with the career screen open.
    internal static string Opened()
    {
        string save = Game.Created();
        Hub.OnCareerBtnClick();
        Game.Until(() => Menu.showing, 10);
        Game.Frames(20);
        return save;
    }

    // Continue pressed: the days run until the fight day.
    internal static void ToFightDay()
    {
        Menu.OnContinue();
        Game.Until(() => Menu.continuemodel == ContinueModel.Fight, 30);
    }

    // Fight on the fight day: ready menu, entrance cut-scene skipped by two keys, the fight, a KO, the statistics
    // clicked through back to MainScene, where the career reopens and settles the result with its draws from the seed.
    static void CareerFight(bool playerko, int seed = 0)
    {
        Menu.OnContinue();
        Game.Frames(20);
        Assert.Equal(FightReadyMenuFrom.Career, Hub.fightreadtmenu.from);
        Hub.fightreadtmenu.OnFightBtnClick();
        Game.Frames(1);
        Assert.Equal("EntranceScene", Engine.activeScene);
        for (int i = 0; i < 2; i++)
        {
            Input.keysDown.Add(KeyCode.Space);
            Game.Frames(1);
        }
        Game.Until(() => Engine.activeScene == "FightScene-002", 3);
        // The loaded fight uses the opponent chosen for this fight day.
        Assert.Same(GameDataReader.roledict[C.nextenemyid], EnemyState.role);
        Game.Until(() => !FightSceneController.gamestop, 8);
        FightSceneController._instance.playerbeknocked = playerko;
        FightSceneController._instance.KO();
        // Space is pressed every 30 frames to click through the statistics, for at most 3600
        // frames.
        for (int i = 0; i < 3600 && Engine.activeScene != "MainScene"; i++)
        {
            if (i % 30 == 0) Input.keysDown.Add(KeyCode.Space);
            Game.Frames(1);
        }
        Assert.Equal("MainScene", Engine.activeScene);
        // The seed is set after the scene change and before the career menu shows again, so the
        // draws it makes while reopening repeat on every run.
        Random.InitState(seed);
        Game.Until(() => Menu.showing, 2);
        Game.Seconds(7);
    }

    [Fact]
    public void ANewCareerStartsFromTheTemplateAndRunsToTheFightDayWithNewsAndTheNextOpponent()
    {
        string save = Opened();
        Assert.Equal(1, PlayerPrefs.GetInt("begincarrer"));
        // A fresh career starts at date 2018-1-1 with 15 days to the first fight.
        Assert.Equal(("2018-1-1", CareerLevel.Novice, 0, 0, 15), (C.date, C.level, C.progress, C.days, C.finishday));
        Assert.Equal(("2018", "1", "Novice", "0%"), (Menu.year1.text, Menu.day1.text, Menu.level.text, Menu.progress.text));
        Assert.Equal(ContinueModel.Continue, Menu.continuemodel);

        ToFightDay();
        // Fifteen days after 2018-1-1 gives 2018-1-16.
        Assert.Equal(("2018-1-16", 15), (C.date, C.days));
        Assert.Same(Menu.FightSprite, Menu.continuebtnimage.sprite);
        Assert.Equal(Vector3.zero, Menu.careermask.localScale);
        RoleInfoClass enemy = GameDataReader.roledict[C.nextenemyid];
        Assert.Equal(1, enemy.level);
        Assert.NotEqual(1001, enemy.id);
        Game.Frames(1);
        Assert.Equal("Your next opponent is " + enemy.name + "!", C.newslist.Last().econtent);
        Assert.Equal(C.newslist.Last().econtent, First<NewsUI>(Menu.news_content).content.text);
        string[] news = C.newslist.Select(n => n.date + n.econtent).ToArray();
        Game.NoErrors();

        // The reload must keep the date, the opponent and the news history in order.
        Game.Boot(save);
        Assert.Equal(("2018-1-16", 15, enemy.id), (C.date, C.days, C.nextenemyid));
        Assert.Equal(news, C.newslist.Select(n => n.date + n.econtent));
        Game.NoErrors();
    }

    [Fact]
    public void TheCalendarRollsOverTheYearAndALeapDay()
    {
        string save = Opened();
        // Days start at 0, so finishday 2 runs two days: 2019-12-30, then 12-31, then 2020-1-1.
        C.date = "2019-12-30";
        // GetYMD is called after each direct write of the date, before any days are run from it.
        C.GetYMD();
        C.finishday = 2;
        ToFightDay();
        Assert.Equal("2020-1-1", C.date);
        C.date = "2020-2-28";
        C.GetYMD();
        // Days now stand at 2, so two more are run: 2020-2-29, then 2020-3-1.
        C.finishday = 4;
        // The fight day was already reached at day 2, so the continue model is read again for the
        // raised finishday.
        Menu.GetContinueModel();
        ToFightDay();
        Assert.Equal("2020-3-1", C.date);
        Game.Frames(30);
        Assert.Equal(("2020", "3", "1"), (Menu.year1.text, Menu.month1.text, Menu.day1.text));
        Game.Boot(save);
        Assert.Equal("2020-3-1", C.date);
        Game.NoErrors();
    }

    [Fact]
    public void ASponsorshipOfferIsAcceptedForGoldAndTenDaysOrRefused()
    {
        string save = Opened();
        (C.days, C.finishday, C.progress) = (19, 40, 30);
        // This is day 19 of 40 with 30 progress. With seed 1 the next day brings the sponsorship
        // offer.
        Random.InitState(1);
        Menu.OnContinue();
        Game.Until(() => Menu.AskAdsGo.gameObject.activeSelf, 1);
        Assert.Equal(Menu.rewardgold.ToString(), Menu.adsrewardtext.text);
        // The offered gold lies between 50 and 299.
        Assert.InRange(Menu.rewardgold, 50, 299);
        Menu.OnConfirmAdsBtnClick();
        Game.Seconds(0.5f);
        Assert.False(Menu.AskAdsGo.gameObject.activeSelf);
        // The date moves only with days actually run, not with the direct write of 19. One day
        // brings it to 2018-1-2 and accepting adds ten more, giving day 30 and 2018-1-12.
        Assert.Equal((1000 + Menu.rewardgold, 30 - Menu.subprogress, 30, "2018-1-12"), (P.gold, C.progress, C.days, C.date));
        Assert.Equal("Rocky signed an endorsement deal with a company.", C.newslist.Last().econtent);
        Assert.Equal(1, Achieved(1008));

        (C.days, C.finishday) = (39, 41);
        // This is day 39 of 41. The offer comes on day 40 (2018-1-13). Refusing leaves gold and
        // progress as they were and runs on to day 41, 2018-1-14.
        Random.InitState(1);
        Menu.OnContinue();
        Game.Until(() => Menu.AskAdsGo.gameObject.activeSelf, 1);
        Menu.OnRefuseAdsBtnClick();
        Game.Until(() => Menu.continuemodel == ContinueModel.Fight, 2);
        var state = (1000 + Menu.rewardgold, 30 - Menu.subprogress, 41, "2018-1-14");
        Assert.Equal(state, (P.gold, C.progress, C.days, C.date));
        Assert.Equal(1, Achieved(1009));
        Game.Boot(save);
        Assert.Equal(state, (P.gold, C.progress, C.days, C.date));
        Game.NoErrors();
    }

    [Fact]
    public void AWonAndALostCareerFightAreSettledOnceWithTheLevelChangeAndRanked()
    {
        string save = Opened();
        (C.days, C.progress) = (15, 98);
        // With days already at the finish day and 98 progress, Continue goes straight to the
        // fight, and a win promotes.
        ToFightDay();
        string enemy = GameDataReader.roledict[C.nextenemyid].name;
        CareerFight(false);
        var r = GameResult.result;
        Assert.Equal(HitLevel.D, r.level);
        Assert.Equal(GameModelEnum.Normal, GameModel.gamemodel);
        Assert.Equal((0, 0, 1, 1), (C.nextenemyid, C.days, C.WON, C.KO));
        Assert.InRange(C.finishday, 12, 20);
        // Gold gains the fight's reward, careerscore is 4, the win streak is 1, and achievement
        // 1002 counts one.
        Assert.Equal((1000 + r.rewardgold, 4, 1, 1), (P.gold, P.careerscore, P.liansheng, Achieved(1002)));
        // The numbers fit 98 + 4 passing 100: the level is Amateur with 2 progress left, and the
        // player's level is 2.
        Assert.Equal((CareerLevel.Amateur, 2, 2), (C.level, C.progress, P.level));
        Assert.Equal(("2%", "Amateur"), (Menu.rewardmenu.ProgressBarText.text, Menu.rewardmenu.Level.text));
        Assert.Equal(Vector3.zero, Menu.rewardmenu.transform.localScale);
        Assert.Equal("Rocky defeated " + enemy + "!", C.newslist.Last().econtent);
        // Calling GetResult again must not settle the fight twice, so there is still one match and
        // the same gold.
        Menu.GetResult();
        Assert.Equal((1, 1000 + r.rewardgold), (C.matchlist.Count, P.gold));

        Menu.ShowRankingList();
        Assert.Equal("Amateur", Menu.rankmenu.Title.text);
        // The Amateur ranking lists four rivals and then the player last.
        Assert.Equal(new[] { "Hans Weber", "Marco Rossi", "Kenji Sato", "Tomasz Nowak", "Rocky" }, Menu.rankmenu.roleuilist.Select(u => u.NameText.text));

        // Setting days to finishday makes the next Continue reach the second fight day at once.
        C.days = C.finishday;
        ToFightDay();
        enemy = GameDataReader.roledict[C.nextenemyid].name;
        CareerFight(true);
        Assert.Equal(HitLevel.D, GameResult.result.level);
        Assert.Equal((1, 1, 1, 2), (C.WON, C.Lost, C.LostByKO, C.matchlist.Count));
        // The loss undoes the promotion: back to Novice at 98, player level 1, with the streak and
        // careerscore at 0.
        Assert.Equal((CareerLevel.Novice, 98, 1, 0, 0), (C.level, C.progress, P.level, P.liansheng, P.careerscore));
        Assert.Equal("Rocky lost to " + enemy + ".", C.newslist.Last().econtent);
        Game.NoErrors();

        // After the reload, the career menu rebuilds its tabs from the saved matches.
        Game.Boot(save);
        Hub.OnCareerBtnClick();
        Game.Seconds(1);
        Assert.Equal((CareerLevel.Novice, 2, 1), (C.level, C.matchlist.Count, C.Lost));
        Menu.ShowMatchStatsMenu();
        Game.Frames(1);
        var match = First<MatchStatsUI>(Menu.match_content);
        Assert.Equal(("Rocky vs " + enemy, "D"), (match.VSRole.text, match.Level.text));
        Assert.Same(match.losesprite, match.winorloseimage.sprite);
        Menu.ShowDataStatsMenu();
        // The two fights give one each of won, lost, KO and lost by KO.
        Assert.Equal(("1", "1", "1", "1"), (Menu.Won.text, Menu.Lose.text, Menu.KO.text, Menu.Lostbyko.text));
        Game.NoErrors();
    }

    [Fact]
    public void AfterACareerFightTheWaitMayBeTwentyDaysAndContinueThenReachesTheSponsorshipOffer()
    {
        Opened();
        C.progress = 30;
        ToFightDay();
        // Seed 8 draws a 20-day wait, the top of the 12 to 20 range seen in the earlier test.
        CareerFight(false, 8);
        Assert.Equal((0, 20), (C.days, C.finishday));
        Random.InitState(1);
        Menu.OnContinue();
        // Stops at whichever comes first. The offer must appear on day 20, before any fight day.
        Game.Until(() => Menu.AskAdsGo.gameObject.activeSelf || Menu.continuemodel == ContinueModel.Fight, 30);
        Assert.Equal((20, true), (C.days, Menu.AskAdsGo.gameObject.activeSelf));
        Game.NoErrors();
    }
}
