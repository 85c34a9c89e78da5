/*
 * Checks quick play from the main menu to the fight and back. Chosen creates a character and opens
 * the arena choice. OpenReady then confirms an arena to reach the fight-ready menu, where items
 * and skills are bought. Purchases are checked again after Game.Boot on the same save to show they
 * were written. The last test fights and checks that the result is credited once on return.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Quick play through the host's MainScene: arena choice, the fight-ready menu, skill choice, the result.
public class QuickPlayTests
{
    static MainMenuUIController Hub => MainMenuUIController._instance;
    static FightReadyMenu Ready => Hub.fightreadtmenu;
    static RoleInfoClass Player => PlayerInfo.playerinfo;

    // A created character with the quick-play arena choice open.
    static string Chosen()
    {
        string save = Game.Created();
        Hub.OnQuickPlayBtnClick();
        Game.Seconds(0.6f);
        return save;
    }

    internal static void OpenReady()
    {
        // Confirms the highlighted arena, then waits 0.4 s for the ready menu's tween.
        Hub.chosescenemenu.OnChooseBtnClick();
        Game.Seconds(0.4f);
    }

    /// <summary>
    /// Reads an achievement's count by id; Single throws if the id is missing or repeated.
    /// </summary>
    static int Result(int id) => Player.achievementlist.Single(a => a.id == id).count;

    [Fact]
    public void ArrowsTogglesAndSwipesChooseBetweenTheTwoArenasThenEscapeReturns()
    {
        Chosen();
        var chose = Hub.chosescenemenu;
        var pager = chose.choosemenucontent;
        // Waits for the page tween, then checks that the index, the page offset and the toggle
        // agree.
        void Is(int arena, float x)
        {
            Game.Seconds(0.3f);
            Assert.Equal(arena, ChoseSceneMenu.selectindex);
            Assert.Equal(x, pager.rect.anchoredPosition.x);
            Assert.True(chose.toggles[arena].isOn);
        }
        // With two arenas, next from the last wraps to 0 and prev from the first wraps to 1; each
        // arena is 666 units along.
        chose.OnNextBtnClick();
        Is(1, -666f);
        chose.OnNextBtnClick();
        Is(0, 0f);
        chose.OnPrevBtnClick();
        Is(1, -666f);
        chose.OnToggleClick(0);
        Is(0, 0f);
        // A drag from x 800 leftward by 200 or by 400 pages to arena 1, and from arena 1, the
        // last, it stays there.
        foreach (float to in new[] { 600f, 400f })
        {
            Input.mousePosition = new Vector3(800, 375);
            pager.OnPointerDown(null);
            Input.mousePosition = new Vector3(to, 375);
            Game.Frames(3);
            pager.OnPointerUp(null);
            Is(1, -666f);
        }

        OpenReady();
        Assert.Equal(Vector3.zero, chose.transform.localScale);
        Assert.Equal(Vector3.one, Ready.transform.localScale);
        Assert.Equal(FightReadyMenuFrom.QuickPlay, Ready.from);
        // Escape from the ready menu goes straight to the main menu, not back to the arena choice.
        Input.keysDown.Add(KeyCode.Escape);
        Game.Seconds(0.6f);
        Assert.Equal(MainSceneMenu.MainMenu, MainMenuUIController.showingmenu);
        Assert.Equal(Vector3.zero, Ready.transform.localScale);
        Assert.Equal(244.93f, Hub.mainmenu.QuickBtn.anchoredPosition.x);
        Game.NoErrors();
    }

    [Fact]
    public void HealthPacksAndBatteriesAreBoughtUpToTheirMaxThenTheMaxIsRaisedSaved()
    {
        string save = Chosen();
        OpenReady();
        // A new character has two of three health packs.
        Assert.Equal("2/3", Ready.healthpack_count_text.text);
        Ready.OnAddHealthPackCountBtnClick();
        Ready.OnAddHealthPackCountBtnClick();
        Assert.Equal("3/3", Ready.healthpack_count_text.text);
        // Two presses fill the packs to 3/3 for 50 gold in total.
        Assert.Equal(950, Player.gold);
        Assert.Equal(Color.white, CoinInadequate._instance.text.color);
        // At the cap the buy button gives way to a level-up button.
        Assert.True(Ready.LevelUpBtns[1].gameObject.activeSelf);
        Assert.False(Ready.ButCountBtns[1].activeSelf);

        Game.Boot(save);
        Assert.Equal((3, 950), (Player.healpackcount, Player.gold));
        // Adding 1050 gives 2000 gold. Two battery presses end at 3/4 with the cap raised to 4 and
        // 950 left, so together they cost 1050.
        Player.GetGold(1050);
        Ready.Show(FightReadyMenuFrom.QuickPlay);
        Ready.OnAddBatteryCountBtnClick();
        Ready.OnAddBatteryCountBtnClick();
        Assert.Equal("3/4", Ready.battery_count_text.text);
        // Below the new cap the battery buy button is back.
        Assert.True(Ready.ButCountBtns[0].activeSelf);
        Game.Boot(save);
        Assert.Equal((3, 4, 950), (Player.batterycount, Player.maxbatterycount, Player.gold));
        Game.NoErrors();
    }

    [Fact]
    public void ASkillSlotListsTheOtherSkillsToBuyThenPutsTheChosenOneInTheSlot()
    {
        string save = Chosen();
        OpenReady();
        var menu = Ready.selectskill;
        // Slot 2's list shows the eight skills 1003 to 1010, leaving out 1001 and 1002.
        Ready.OnSkill2BtnClick();
        Game.Seconds(0.4f);
        Assert.Equal(Vector3.one, menu.transform.localScale);
        var rows = menu.content.GetComponentsInChildren<SkillUI>();
        Assert.Equal(Enumerable.Range(1003, 8), rows.Select(r => r.skill.id));
        SkillUI Row(int id) => rows.Single(r => r.skill.id == id);
        Assert.Equal("800", Row(1003).Price.text);
        Assert.Equal(Vector3.one, Row(1003).buybtn.localScale);

        // Skill 1007 is refused with the notice; the gold is unchanged, as the next purchase's
        // 1000 → 200 shows.
        Row(1007).OnConfrimBtnClick();
        Assert.Equal(Color.white, CoinInadequate._instance.text.color);
        // The first press on 1003 buys it and shows select; the second press equips it and closes
        // the list.
        Row(1003).OnConfrimBtnClick();
        Assert.Equal(200, Player.gold);
        Assert.Equal(Vector3.one, Row(1003).selectbtn.localScale);
        Row(1003).OnConfrimBtnClick();
        Game.Seconds(0.4f);
        Assert.Equal(Vector3.zero, menu.transform.localScale);
        Assert.Equal(GameDataReader.skilldict[1003].name, Ready.skill2text.text);

        Game.Boot(save);
        // Slot 1 keeps 1001, and 1007 is still not owned.
        Assert.Equal((1001, 1003, 200), (Player.skill1id, Player.skill2id, Player.gold));
        Assert.False(GameDataReader.skilldict[1007].got);
        Assert.Contains(Player.skilllist, s => s.id == 1003);
        Game.NoErrors();
    }

    [Fact]
    public void AQuickFightsResultIsCreditedOnceOnReturnATutorialsIsNot()
    {
        string save = Chosen();
        // Next picks the second arena, which loads FightScene-002.
        Hub.chosescenemenu.OnNextBtnClick();
        OpenReady();
        Ready.OnFightBtnClick();
        Game.Frames(1);
        Assert.Equal("FightScene-002", Engine.activeScene);
        Game.Frames(2);
        FightSceneController._instance.KO();
        Game.Until(() => { Input.buttonsDown.Add(0); return Engine.activeScene == "MainScene"; }, 30);
        Game.Frames(2);
        // A new character starts with 1000 gold, so after one credited win it holds 1000 plus the
        // fight's reward.
        int gold = 1000 + GameResult.result.rewardgold;
        Assert.True(GameResult.result.rewardgold >= 30);
        void Credited()
        {
            Assert.Equal((1, 1, 0, gold), (Player.wincount, Player.knockdownwincount, Player.lostcount, Player.gold));
            Assert.Equal(1, Result(1001));
        }
        Credited();
        // Saving, loading MainScene again and then rebooting must leave the counts unchanged,
        // because the result is added only on the first return.
        GameDataReader.SaveRoleInfo();
        Engine.LoadNow("MainScene");
        Game.Frames(2);
        Credited();
        Game.Boot(save);
        Credited();

        Hub.mainmenu.askturialsmenu.OnYesBtnClick();
        Game.Seconds(1f);
        // The tutorial is moved on from index 19 with AddIndex, then a KO returns it to MainScene;
        // the counts must still equal the quick fight's alone.
        TuTorialsController.index = 19;
        TuTorialsController.AddIndex();
        FightSceneController._instance.KO();
        Game.Frames(2);
        Assert.Equal("MainScene", Engine.activeScene);
        Credited();
        Game.NoErrors();
    }
}
