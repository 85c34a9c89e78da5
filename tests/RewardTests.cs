/*
 * Checks the daily sign-in, the slot-machine time reward and the shared reward dialog on a created
 * character. Gold is checked in the player record, on screen and, where a save is kept, after a
 * reboot. Signed writes the PlayerPrefs keys the sign-in reads, so any day of a streak can be
 * reached. Pull drags the lever with a pointer down, a mouse move and a pointer up.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The daily sign-in, the time reward (slot machine) and the reward dialog, through the host's MainScene.
public class RewardTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static int Gold => PlayerInfo.playerinfo.gold;

    /// <summary>
    /// True while every coin of the add-gold animation is at full scale.
    /// </summary>
    static bool CoinsShown => AddGoldTween.addgoldtween.GoldsRect.All(c => c.localScale == Vector3.one);

    // Opens the sign-in screen and checks that only today's button (day `index`) can be pressed.
    static DailyRewardMenu OpenDaily(int index)
    {
        Hub.OnDailyRewardBtnClick();
        Game.Seconds(0.6f);
        var daily = Hub.dailymenu;
        // An index of -1 skips the day check and expects no button to be enabled, as after today
        // is signed.
        if (index >= 0) Assert.Equal(index, daily.todayindex);
        for (int i = 0; i < 7; i++) Assert.Equal(i == index, daily.getrewardbtns[i].interactable);
        return daily;
    }

    static void CloseDaily()
    {
        Hub.HideDailyReward();
        Game.Seconds(0.6f);
    }

    // The saved sign-in as it was left by a player who signed `days` days in a row, the last one `ago` days ago.
    static void Signed(int days, int ago)
    {
        // Days 0 to days-1 are marked signed, and the last sign date is set ago days back in
        // yyyy-MM-dd form.
        for (int i = 0; i < 7; i++) PlayerPrefs.SetInt("Day" + i, i < days ? 1 : 0);
        PlayerPrefs.SetString("LastSignDay", DateTime.Now.AddDays(-ago).ToString("yyyy-MM-dd"));
    }

    [Fact]
    public void TheDailyRewardPaysTodayOnceFliesCoinsAndSaves()
    {
        string save = Game.Created();
        Game.Seconds(2.1f);
        Assert.Equal(Vector3.one, Hub.mainmenu.dailyred.localScale);
        var daily = OpenDaily(0);
        daily.OnGetRewardBtnClick();
        // Paying day 0 adds 100 at once and marks the day signed; the gold label catches up after
        // the coin animation, 2.5 s later.
        Assert.True(CoinsShown);
        Assert.Equal(1100, Gold);
        Assert.Equal(Vector3.one, daily.ifsign[0].localScale);
        Assert.Equal(Vector3.zero, Hub.mainmenu.dailyred.localScale);
        Game.Seconds(2.5f);
        Assert.Equal("1100", Hub.mainmenu.GoldText.text);
        Assert.False(CoinsShown);
        CloseDaily();
        OpenDaily(-1);
        CloseDaily();

        // One day signed yesterday makes today day 1, which pays 150 (1100 → 1250).
        Signed(1, 1);
        OpenDaily(1).OnGetRewardBtnClick();
        Assert.Equal(1250, Gold);
        CloseDaily();
        OpenDaily(-1);
        Game.Boot(save);
        Assert.Equal(1250, Gold);
        Game.NoErrors();
    }

    [Fact]
    public void TheSeventhDayPaysItsOwnAmountThenAMissedDayStartsAgain()
    {
        Game.Created();
        // Each tuple is days, ago, index, pay. Six days signed through yesterday gives day 6 for
        // 400 and sets all seven flags. All seven done restarts at day 0 for 100, and a two-day
        // gap restarts too.
        foreach (var (days, ago, index, pay) in new[] { (6, 1, 6, 400), (7, 1, 0, 100), (3, 2, 0, 100) })
        {
            Signed(days, ago);
            int gold = Gold;
            OpenDaily(index).OnGetRewardBtnClick();
            Assert.Equal(gold + pay, Gold);
            // After a restart only today's flag is set; otherwise all seven are.
            Assert.Equal(index == 0 ? 1 : 7, Enumerable.Range(0, 7).Sum(i => PlayerPrefs.GetInt("Day" + i)));
            CloseDaily();
        }
        Game.NoErrors();
    }

    static void Pull()
    {
        var rod = UnityEngine.Object.FindObjectOfType<PullRod>();
        rod.OnPointerDown(new PointerEventData());
        Input.mousePosition = new Vector3(667, 100);
        Game.Frames(1);
        rod.OnPointerUp(new PointerEventData());
    }

    [Fact]
    public void AtZeroAPullSpinsTheReelsAndOffersTheirSumEachPullItsOwn()
    {
        Game.Created();
        var time = Hub.timerewardmenu;
        var dialog = GetRewardMenu._instance;
        GameTimer.ReSetTime();
        Hub.ShowTimeRewardMenu();
        Game.Seconds(0.6f);
        // Before the countdown ends, a pull only shakes the machine and the reels stay stopped.
        Pull();
        Assert.True(UnityEngine.Object.FindObjectsOfType<DOTweenAnimation>().Single(a => a.id == "TimerRewardShake").playing);
        Assert.False(TimeReward.scrolling);
        Assert.All(time.rewardrextscrolllist, r => Assert.True(r.stop));

        // In one-second steps, 31 s from 10:30 leave 9:59, which is written to PlayerPrefs.
        Engine.RunSeconds(31f, 1f);
        Assert.Equal((9, 59), (PlayerPrefs.GetInt("min"), PlayerPrefs.GetInt("second")));
        Assert.StartsWith("00:09:5", Hub.timetext.text);
        // Another 600 s reach zero and enable the reward.
        Engine.RunSeconds(600f, 1f);
        Assert.True(GameTimer.cangetreward);
        for (int pull = 0; pull < 2; pull++)
        {
            if (pull == 1)
            {
                // The second pull uses TimerToZero instead of waiting out the countdown.
                UnityEngine.Object.FindObjectOfType<GameTimer>().TimerToZero();
                Engine.RunSeconds(6f, 1f);
            }
            int gold = Gold;
            Pull();
            Assert.True(TimeReward.scrolling);
            // A paying pull restarts the countdown at 10:30, both in memory and in PlayerPrefs.
            Assert.Equal((10, 30, 10, 30), (GameTimer.min, GameTimer.second, PlayerPrefs.GetInt("min"), PlayerPrefs.GetInt("second")));
            // Hiding the menu during the spin keeps the TimeRewardMenu state until the dialog
            // shows.
            Hub.HideTimeRewardMenu();
            Game.Until(() => dialog.showing, 20);
            Assert.Equal(MainSceneMenu.TimeRewardMenu, MainMenuUIController.showingmenu);
            Assert.False(TimeReward.scrolling);
            // The offered gold is the sum of the numbers each reel stopped on, between 60 and 237,
            // and it is paid in full.
            int sum = time.rewardrextscrolllist.Sum(r => r.bitmapnumbers[r.index].number);
            Assert.InRange(sum, 60, 237);
            Assert.Equal(sum.ToString(), dialog.GoldText.text);
            dialog.OnGetRewardBtnClick();
            Assert.Equal(gold + sum, Gold);
            Game.Seconds(0.5f);
        }
        Game.NoErrors();
    }

    [Fact]
    public void TheRewardDialogPaysOnCollectOrTwiceByVideoOnce()
    {
        string save = Game.Created();
        var dialog = GetRewardMenu._instance;
        dialog.Show(120);
        Game.Seconds(0.5f);
        Assert.Equal(Vector3.one, dialog.rewardmenu.localScale);
        // Watching the video doubles the 120: 1000 + 240 = 1240, and the dialog closes.
        dialog.OnPlayVedioBtnClick();
        Game.Seconds(0.5f);
        Assert.Equal(1240, Gold);
        Assert.Equal(Vector3.zero, dialog.transform.localScale);

        dialog.Show(80);
        Game.Seconds(0.5f);
        // Collect pays 80 once, so 1240 becomes 1320, in the label after the coins and in the
        // save.
        dialog.OnGetRewardBtnClick();
        Assert.True(CoinsShown);
        Game.Seconds(2.5f);
        Assert.False(dialog.showing);
        Assert.Equal("1320", Hub.mainmenu.GoldText.text);
        Game.Boot(save);
        Assert.Equal(1320, Gold);
        Game.NoErrors();
    }
}
