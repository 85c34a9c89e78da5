/*
 * Drives achievements through the main menu hub. One test pushes an achievement's count to just
 * below its goal and earns gold; another marks achievements completed directly. Both then open the
 * achievement list and read its rows. The helper properties re-read the hub and the player's
 * achievement list on every use, so they follow whatever Game.Created or Game.Boot loaded last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Achievement progress, the unlocked toast, the list and its rewards, through the host's MainScene.
public class AchievementTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static List<AchievementClass> List => PlayerInfo.playerinfo.achievementlist;
    static AchievementClass Get(int id) => List.Find(a => a.id == id);

    /// <summary>
    /// Opens the menu and waits one second so the rows exist before they are collected in display
    /// order.
    /// </summary>
    static AchievementUI[] OpenList()
    {
        Hub.ShowAchievementMenu();
        Game.Seconds(1f);
        return Hub.achievementmenu.achievement_trans_parent.GetComponentsInChildren<AchievementUI>();
    }

    [Fact]
    public void EarningGoldCompletesMoneyMakerOnceWithToastRedDotAndAClaimableReward()
    {
        // The returned save is reloaded by Game.Boot at the end to check what was kept.
        string save = Game.Created();
        var toast = AchievementDialog._instance;
        // The gold figures fit a start of 1000, plus 100 from the plus button, 10 from GetGold and
        // 500 as the reward: 1000 + 100 + 10 + 500 = 1610. The count stops at 4950 + 100 = 5050
        // once the achievement is completed, so the later 10 gold is not counted.
        Get(1011).count = 4950;
        Hub.mainmenu.OnGoldPlusBtnClick();
        Game.Seconds(2.5f);
        Assert.True(Get(1011).completed);
        Assert.Equal("Money Maker", toast.aname.text);
        Assert.Equal(new Vector2(-188, -104), toast.thisrect.anchoredPosition);
        Assert.Equal(Vector3.one, Hub.mainmenu.achievementred.localScale);
        Game.Seconds(4f);
        Assert.Equal(Vector3.zero, toast.thisrect.localScale);
        // Clearing the name lets the next assert see whether an already completed achievement
        // shows its toast a second time.
        toast.aname.text = "";
        PlayerInfo.playerinfo.GetGold(10);
        Assert.Equal("", toast.aname.text);

        // The claimable achievement is sorted into the first row.
        AchievementUI row = OpenList()[0];
        Assert.Same(Get(1011), row._achievement);
        Assert.True(row.GetRewardBtn.interactable);
        row.OnGetRewardBtnClick();
        Assert.False(row.GetRewardBtn.interactable);
        Assert.Equal(Vector3.zero, Hub.mainmenu.achievementred.localScale);
        Assert.Equal("500", GetRewardMenu._instance.GoldText.text);
        GetRewardMenu._instance.OnGetRewardBtnClick();
        Game.Seconds(1f);
        Assert.Equal(1610, PlayerInfo.playerinfo.gold);
        Game.NoErrors();

        // After the reload, the claim, the count and the hidden red dot must all still hold.
        Game.Boot(save);
        Game.Seconds(2.1f);
        Assert.Equal(1610, PlayerInfo.playerinfo.gold);
        Assert.Equal((true, true, 5050), (Get(1011).completed, Get(1011).gotreward, Get(1011).count));
        Assert.Equal(Vector3.zero, Hub.mainmenu.achievementred.localScale);
        Assert.False(OpenList().First(r => r._achievement.id == 1011).GetRewardBtn.interactable);
        Game.NoErrors();
    }

    [Fact]
    public void TheListShowsClaimableThenClaimedThenLockedRows()
    {
        // Two achievements are completed and unclaimed, and two are completed and claimed. The
        // rows group them in that order, and the ids inside a group may come in any order.
        Game.Created();
        foreach (int id in new[] { 1003, 1005, 1009, 1012 }) Get(id).completed = true;
        Get(1003).gotreward = Get(1005).gotreward = true;
        AchievementUI[] rows = OpenList();
        Assert.Equal(14, rows.Length);
        int[] ids = rows.Select(r => r._achievement.id).ToArray();
        Assert.Equal(new[] { 1009, 1012 }, ids.Take(2).OrderBy(i => i));
        Assert.Equal(new[] { 1003, 1005 }, ids.Skip(2).Take(2).OrderBy(i => i));
        Assert.All(rows.Skip(4), r => Assert.False(r._achievement.completed || r.GetRewardBtn.interactable));
        // The player's own list is left in the displayed order, not only the rows.
        Assert.Equal(rows.Select(r => r._achievement), List);
        Assert.Same(rows[0].CanGetRewardSprite, rows[0].state_achievement.sprite);
        Assert.Same(rows[2].UnLockSprite, rows[2].state_achievement.sprite);
        var dodge = rows.First(r => r._achievement.id == 1013);
        Assert.Same(dodge.LockSprite, dodge.state_achievement.sprite);
        Assert.Equal(("Dodge Master", "Dodge 100 times."), (dodge.name_achievement.text, dodge.content_achievement.text));
        Game.NoErrors();
    }
}
