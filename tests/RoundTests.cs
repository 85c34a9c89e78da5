/*
 * Plays fights in the fight scene and reads the controller, fighter states, count and statistics
 * panes through static shortcuts. Quick makes a character and starts a seeded quick fight; Land
 * throws jabs until one connects. Down fires the knock-down event and fixes how long the fighter
 * stays down. ToMainScene taps through the statistics back to MainScene, where GameResult and the
 * player record are checked. Dispose runs after each test, restoring the time scale a pause may
 * leave at 0 and asserting that no errors were logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// Rounds, knockdown and KO, revive by video, statistics, pause, and the GameResult MainScene gets back.
// Clip events and trigger contacts are fired as in FightTests; a fighter's HP is set low to reach a knockdown in one punch.
public class RoundTests : IDisposable
{
    static FightSceneController Fc => FightSceneController._instance;
    static FightSceneScriptManager M => FightSceneScriptManager._instance;
    static RoleInfoClass P => PlayerInfo.playerinfo;
    static GameStatistics Stats => FightSceneUIController._instance.gamestatistics;
    static GameResult R => GameResult.result;
    static bool Stopped => FightSceneController.gamestop;

    public void Dispose()
    {
        Time.timeScale = 1;
        Game.NoErrors();
    }

    /// <summary>
    /// Reads the private hp field of a fighter state by reflection, writing it first when set is
    /// given. If the field name or int type does not match, GetField returns null and the call
    /// throws.
    /// </summary>
    internal static int Hp(Component state, int? set = null)
    {
        var f = state.GetType().GetField("hp", BindingFlags.NonPublic | BindingFlags.Instance);
        if (set != null) f.SetValue(state, set.Value);
        return (int)f.GetValue(state);
    }

    static void Key(KeyCode key = KeyCode.Space)
    {
        Input.keysDown.Add(key);
        Game.Frames(1);
    }

    // The tweens running on a target, read from the DOTween stand-in's list as Hp reads a fighter's hp.
    static int Tweens(UnityEngine.Object target)
    {
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        // The running list is static, so GetValue takes null; each entry's target field is
        // compared by reference.
        var running = (System.Collections.IList)typeof(DG.Tweening.Tween).GetField("running", hidden).GetValue(null);
        var of = typeof(DG.Tweening.Tween).GetField("target", hidden);
        return running.Cast<object>().Count(t => ReferenceEquals(of.GetValue(t), target));
    }

    static string[] Row(int i) => Stats.rounds_childs[i].texts.Select(t => t.text).ToArray();

    // A created character in a quick fight (banner up before it), its opponent drawn from the seed.
    static void Quick(int seed)
    {
        Game.Created();
        Advertisement.Instance.ShowAdmobBar();
        // The seed fixes which opponent the fight draws.
        Random.InitState(seed);
        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(2);
    }

    // Jabs until one lands, each thrown on a running combo of the given length.
    static void Land(int combo = 0)
    {
        int landed = Fc.playerhittargetcount;
        // At most 30 tries, one second apart, so a missed jab waits for the next chance instead of
        // hanging.
        for (int i = 0; i < 30 && Fc.playerhittargetcount == landed; i++)
        {
            Game.Seconds(1);
            // Set before each tap so the landing jab extends a running combo: 19 gives a combo of
            // 20.
            if (combo > 0) (Fc.hitcount, Fc.hittimer) = (combo, 3);
            FightTests.Tap();
            FightTests.Clip(true, HitType.R_Jab);
        }
    }

    // The knock-down clip's event, then the count, whose get-up roll (tested apart) is set to the given count.
    static void Down(bool player, int restand)
    {
        // The knock-down clip must already be set on the animator before its event is fired by
        // hand.
        Assert.True((player ? M.playeranim.anim : M.enemyanim.anim).GetBool("Dead"));
        if (player) M.playeranimevent.KnockedDownEvent();
        else M.enemyanim.KnockedDownEvent();
        Game.Until(() => M.counddown.transform.localScale == Vector3.one, 2);
        // Setting restandtime after the count shows overrides the drawn get-up count: 6 gets up,
        // while 20 stays down.
        M.counddown.restandtime = restand;
    }

    /// <summary>
    /// Each try taps Space and runs 30 frames, for up to 60 s.
    /// </summary>
    internal static void ToMainScene() => Game.Until(() => { Key(); Game.Frames(30); return Engine.activeScene == "MainScene"; }, 60);

    [Fact]
    public void AQuickFightStartsOnTheCountAndAKnockOutInRoundOneWinsIt()
    {
        Quick(4);
        var ready = M.readyfight;
        var shown = new List<Sprite>();
        // Records each new countdown sprite until play starts; they must be the number sprites in
        // reverse.
        Game.Until(() => { if (shown.LastOrDefault() != ready.numberimg.sprite) shown.Add(ready.numberimg.sprite); return !Stopped; }, 8);
        Assert.Equal(ready.number_sprite.Reverse(), shown);
        Assert.False(Advertisement.Instance.bannershown);
        // Seed 4 gives an opponent in 1002 to 1013. Fighters start at 20 HP per Health point, and
        // stamina capacity is Stamina / 1.5.
        Assert.InRange(EnemyState.role.id, 1002, 1013);
        Assert.Equal(EnemyState.role.Health * 20, Hp(M.enemystate));
        Assert.Equal(P.Health * 20, Hp(M.playerstate));
        Assert.Equal(P.Stamina / 1.5f, M.playerstate.maxstamina);

        Land();
        // One HP is left, so the next landed jab knocks the enemy down.
        Hp(M.enemystate, 1);
        Land(19);
        var badge = Fc.playerhitnumber;
        // The combo badge shows 20 as the sprites for 2 and 0.
        Assert.Equal((badge.NumberSprites[2], badge.NumberSprites[0]), (badge.Two_one.sprite, badge.Two_two.sprite));
        Down(false, 20);
        Game.Until(() => Fc.ko, 15);
        // Achievements 1004 and 1007 each count this win once.
        Assert.Equal(new[] { 1, 1 }, P.achievementlist.Where(a => a.id == 1004 || a.id == 1007).Select(a => a.count));
        Game.Until(() => Stats.cannext, 10);
        // Row 0 has a blank first cell; both rows give a 100% hit rate, a top combo of 20 and
        // grade A.
        Assert.Equal(new[] { "", "HITRATE 100%", "HIGHEST COMBO 20", "DAMAGE " + Fc.playerdamage, "A" }, Row(0));
        Assert.Equal(new[] { "HITRATE 100%", "HIGHEST COMBO 20", "DAMAGE " + Fc.playerdamage, "A" }, Row(9));
        ToMainScene();
        Assert.Equal((true, 1, 1, 1, HitLevel.A), (R.win, R.won, R.ko, R.knockdown, R.level));
        // The reward is between 30 and 50, added to the starting 1000.
        Assert.InRange(R.rewardgold, 30, 50);
        Assert.Equal((1000 + R.rewardgold, 1, 1, 1), (P.gold, P.wincount, P.knockdownwincount, P.knockdowncount));
    }

    // The clock runs in career fights (quick fights end by KO): three one-minute rounds with the default settings.
    [Fact]
    public void ACareerFightRunsItsTimedRoundsWithBreaksAndIsDecidedOnPoints()
    {
        CareerTests.Opened();
        CareerTests.ToFightDay();
        var hub = MainMenuUIController._instance;
        hub.careermenu.OnContinue();
        Game.Frames(20);
        hub.fightreadtmenu.OnFightBtnClick();
        Game.Frames(1);
        Key();
        Key();
        Game.Until(() => Engine.activeScene == "FightScene-002", 3);
        Game.Frames(2);
        Game.Until(() => !Stopped, 8);
        var clock = RoundTime._instance;
        var fin = FightSceneUIController._instance.roundfinash;
        int ads = Advertisement.Instance.interstitialcount;
        // Three rounds, each starting at 1:00; ten seconds in, the clock shows 0:50.
        Assert.Equal((3, "1:00"), (FightSceneController.maxround, clock.Roundtime.text));
        Game.Seconds(10);
        Assert.Equal("0:50", clock.Roundtime.text);
        Land();
        for (int round = 0; round < 3; round++)
        {
            // One enemy punch per round, after which the round ends on the clock.
            FightTests.EnemyPunch();
            Game.Until(() => Stopped, 60);
            Assert.Equal("0:00", clock.Roundtime.text);
            if (round == 2) break;
            // Player HP is set to 100 before the break; after it HP is 100 + Health × 10, so a
            // break restores ten per Health point.
            Hp(M.playerstate, 100);
            Game.Until(() => fin.playanim, 8);
            var r = Fc.rounds[round];
            Assert.Equal(new[] { P.name, r.playerhitrate + " %", "" + r._playerhighestcombo, "0", "0", "" + r._playerdamage }, fin.playertexts.Select(t => t.text));
            Assert.Equal(new[] { EnemyState.role.name, "100 %", "1", "0", "0", "" + r._enemydamage }, fin.enemytexts.Select(t => t.text));
            Assert.Equal(new[] { "S", "D", "", "", "D" }, fin.enemyleveltexts.Select(t => t.text));
            // One interstitial ad is counted at each round break, three in all with the end of the
            // fight.
            Assert.Equal(round + 1, Advertisement.Instance.interstitialcount - ads);
            Key();
            Game.Until(() => Fc.round == round + 1, 8);
            Assert.Equal(("1:00", "Round " + (round + 2), 100 + P.Health * 10), (clock.Roundtime.text, clock.RoundNumber.text, Hp(M.playerstate)));
            Game.Until(() => !Stopped, 8);
        }
        Game.Until(() => Stats.cannext, 10);
        Assert.Equal(3, Advertisement.Instance.interstitialcount - ads);
        // Rows 1, 2 and 9 end in D; after a tap a tween runs on roundtrans[0], and rows 0, 1, 2
        // and 9 then end in C.
        Assert.Equal(new[] { "D", "D", "D" }, new[] { 1, 2, 9 }.Select(i => Row(i).Last()));
        Key();
        Game.Seconds(0.6f);
        Assert.Equal(1, Tweens(Stats.roundtrans[0]));
        Game.Until(() => Stats.cannext, 10);
        Assert.Equal(new[] { "C", "C", "C", "C" }, new[] { 0, 1, 2, 9 }.Select(i => Row(i).Last()));
        ToMainScene();
        Assert.Equal((false, 1, 0, HitLevel.D), (R.win, R.lost, R.ko, R.level));
        // A loss on points pays 0 to 10 and is recorded in the career as a loss graded D.
        Assert.InRange(R.rewardgold, 0, 10);
        Game.Until(() => CareerClass.Instance.matchlist.Count == 1, 8);
        Assert.Equal((1, "D", 1000 + R.rewardgold), (CareerClass.Instance.Lost, CareerClass.Instance.matchlist[0].level, P.gold));
    }

    [Fact]
    public void AKnockedDownFighterGetsUpAtTheDrawnCountThePlayerOnceByAVideoThenIsKnockedOut()
    {
        Quick(4);
        Game.Until(() => !Stopped, 8);
        Hp(M.enemystate, 1);
        Land();
        // With a drawn count of 6, play stays stopped until the count reaches 6; then the enemy
        // rises with Health × 4 HP on the ToIdle clip.
        Down(false, 6);
        Assert.True(Stopped);
        Game.Until(() => M.counddown.time == 6, 4);
        Assert.Equal(Vector3.zero, M.counddown.transform.localScale);
        Assert.Equal(EnemyState.role.Health * 4, Hp(M.enemystate));
        Assert.True(M.enemyanim.anim.GetCurrentAnimatorStateInfo(0).IsName("ToIdle"));
        M.enemyanim.ReStandEvent();
        Assert.False(Stopped);

        Hp(M.playerstate, 1);
        FightTests.EnemyPunch();
        // The player's first knockdown, with count 20, brings the revive-by-video offer at count
        // 0; playing it restores Health × 4 HP.
        Down(true, 20);
        Game.Until(() => M.playVedioForRePlay.transform.localScale == Vector3.one, 10);
        Assert.Equal((0, true), (M.counddown.time, Stopped));
        M.playVedioForRePlay.OnPlayBtnClick();
        Assert.Equal(Vector3.zero, M.playVedioForRePlay.transform.localScale);
        Assert.Equal(P.Health * 4, Hp(M.playerstate));
        M.playeranimevent.ReStandEvent();
        Assert.False(Stopped);

        Hp(M.playerstate, 1);
        FightTests.EnemyPunch();
        // The second knockdown gets no offer and ends in a KO, and the result counts two
        // knockdowns taken.
        Down(true, 20);
        Game.Until(() => Fc.ko, 14);
        Assert.Equal(Vector3.zero, M.playVedioForRePlay.transform.localScale);
        ToMainScene();
        Assert.Equal((false, 1, 1, 1, 2), (R.win, R.lost, R.lostbyko, R.knockdown, R.knockeddown));
        Assert.InRange(R.rewardgold, 0, 10);
        Assert.Equal((1000 + R.rewardgold, 1, 1, 1), (P.gold, P.lostcount, P.beknockdownlosecount, P.knockdowncount));
    }

    [Fact]
    public void EscapeOrThePauseButtonPausesAndGivingUpLosesTheFightForNoGold()
    {
        Quick(4);
        Game.Until(() => !Stopped, 8);
        var pause = FightSceneUIController._instance.pausemenu;
        // Escape pauses (time scale 0, banner on), and a second Escape resumes.
        Key(KeyCode.Escape);
        Game.Seconds(1);
        Assert.Equal((0f, true, Vector3.one, Vector3.one), (Time.timeScale, Advertisement.Instance.bannershown, pause.transform.localScale, pause.pausemenu.localScale));
        Key(KeyCode.Escape);
        Game.Frames(30);
        Assert.Equal((1f, false, Vector3.zero, Vector3.zero), (Time.timeScale, Advertisement.Instance.bannershown, pause.transform.localScale, pause.pausemenu.localScale));

        FightSceneUIController._instance.OnPauseBtnClick();
        Game.Frames(30);
        Assert.Equal(0f, Time.timeScale);
        // Exit gives up: the fight ends as a KO loss paying no gold, so gold stays 1000.
        pause.OnExitBtnClick();
        Game.Frames(30);
        Assert.Equal((1f, true), (Time.timeScale, Fc.ko));
        ToMainScene();
        Assert.Equal((true, false, 1, 0), (R.giveup, R.win, R.lostbyko, R.rewardgold));
        Assert.Equal((1000, 1, 1), (P.gold, P.lostcount, P.beknockdownlosecount));
    }

    [Fact]
    public void GettingUpIsTwoInFiveAndFourInSevenWithSkill1009()
    {
        FightTests.Fight(1013);
        var count = M.counddown;
        // Runs 400 draws, each with the player's get-up count reset; a drawn count below 5 counts
        // as getting up. At 2/5 the mean is 160 and the range 130 to 190. Skill 1009 in slot 2
        // raises the rate to 4/7, about 229, with a range of 199 to 258.
        int Ups() => Enumerable.Range(0, 400).Count(i => { count.playerrestandcount = 0; count.Show(true); return count.restandtime < 5; });
        Assert.InRange(Ups(), 130, 190);
        FightSceneUIController._instance.skill2 = GameDataReader.skilldict[1009];
        Assert.InRange(Ups(), 199, 258);
    }
}
