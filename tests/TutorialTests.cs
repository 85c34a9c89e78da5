/*
 * Plays the tutorial in FightScene-001 step by step, firing the animation events and fist contacts
 * that the clips would fire, with helpers borrowed from FightTests. Walk holds one pair of actions
 * per step index. For each step it first tries the wrong action and checks the step index holds,
 * then does the right action and waits for the index to move on. Random is seeded so the enemy
 * behaves the same on every run. Dispose restores time scale and checks for errors after each
 * test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The tutorial in FightScene-001, each step done by the action its prompt asks; the clips' animation events
// and the fists' contacts are fired as the clips would.
public class TutorialTests : IDisposable
{
    static FightSceneScriptManager M => FightSceneScriptManager._instance;
    static int Step => TuTorialsController.index;

    public void Dispose()
    {
        // Runs after every test so that a slowed or paused time scale does not leak into the next
        // one.
        Time.timeScale = 1;
        Game.NoErrors();
    }

    static void Key()
    {
        Input.buttonsDown.Add(0);
        Game.Frames(1);
    }

    static HitButton Button(int i) => FightTests.Button(i);

    static void Land(bool player, bool fire = true) => FightTests.Land(player, fire);

    /// <summary>
    /// Waits up to the limit of 6 until the enemy's animator is in a punching clip.
    /// </summary>
    static void EnemyPunches() => Game.Until(() => FightTests.Punching(M.enemyanim.anim) != null, 6);

    // Walks the tutorial up to the given step: each step by a wrong action that must not advance it, then the one its
    // prompt asks (none: it moves on by itself).
    static void Walk(int to)
    {
        // A tap at one point is a jab, a vertical drag is an uppercut and a horizontal drag is a
        // hook. Each ends with the player's fist landing.
        Action jab = () => { FightTests.Swipe(1000, 375, 1000, 375); Land(true); }, upper = () => { FightTests.Swipe(400, 300, 400, 500); Land(true); };
        Action hook = () => { FightTests.Swipe(700, 375, 900, 375); Land(true); }, guard = () => Button(0).OnPointerDown(null);
        var ui = UnityEngine.Object.FindObjectOfType<TutorialUIController>();
        // These steps show a pointer, and the step's own marker must show with it. From step 10
        // on, the marker must also be parented to the black mask.
        var shown = new System.Collections.Generic.Dictionary<int, Transform> { [4] = ui.Curor, [6] = ui.CurorUp, [8] = ui.CurorRight,
            [10] = ui.DefenceTrans, [13] = ui.SwayTrans, [16] = ui.SkillTrans, [18] = ui.StaminaBtn };
        // Indexed by step number. A null wrong action skips the check that the step does not
        // advance, and a null right action means the step moves on by itself.
        var steps = new (Action wrong, Action right)[]
        {
            (null, Key), (null, Key), (null, Key), (null, null),
            (upper, jab), (null, Key), (jab, upper), (null, Key), (upper, hook), (null, Key),
            (() => { EnemyPunches(); Land(false); }, () => { guard(); EnemyPunches(); Land(false); Button(0).OnPointerUp(null); }), (null, null),
            (() => Button(1).OnPointerDown(null), () => { EnemyPunches(); M.enemyanim.FireStart(0); }),
            (guard, () => { Button(1).OnPointerDown(null); M.playeranimevent.SwayBegin(); Land(false, false); }),
            (null, () => { jab(); Assert.True(PlayerHitTrigger.fanji); }), (null, null),
            (FightSceneUIController._instance.OnSkill1BtnClick, FightSceneUIController._instance.OnSkill2BtnClick), (null, null),
            (M.playerstate.OnHealthBtnClick, M.playerstate.OnBattryBtnClick), (null, null),
        };
        // Each right action must bring the index to i + 1 within the limit of 6, so Walk(20)
        // passes steps 0 through 19.
        for (int i = 0; i < to; i++)
        {
            if (steps[i].wrong != null)
            {
                Game.Seconds(0.2f);
                if (shown.TryGetValue(i, out Transform t))
                    Assert.True(ui.Curor.gameObject.activeSelf && t.gameObject.activeSelf && (i < 10 || t.parent == ui.blackmaskimg.transform), "step " + i);
                steps[i].wrong();
                Game.Seconds(1);
                // A wrong action given a second must leave the tutorial on the same step.
                Assert.Equal(i, Step);
            }
            steps[i].right?.Invoke();
            Game.Until(() => Step == i + 1, 6);
        }
    }

    [Fact]
    public void FirstStartWalksTheTutorialByItsActionsThenAKOReturnsToCreateRoleAndASecondStartsAtStepZero()
    {
        Random.InitState(3);
        Game.Boot(null, false);
        Game.Frames(2);
        // A first start with no save and the flag off lands in the tutorial at step 0, with
        // showturials still 0.
        Assert.Equal(("FightScene-001", GameModelEnum.Tutorials, 0, 0), (Engine.activeScene, GameModel.gamemodel, Step, PlayerPrefs.GetInt("showturials")));
        var prompt = M.messagecontroller.bottomtext;
        Assert.Equal("Welcome to the tutorial！", prompt.text);
        Walk(20);
        var ui = UnityEngine.Object.FindObjectOfType<TutorialUIController>();
        Assert.Equal(GameModelEnum.Normal, GameModel.gamemodel);
        Assert.Equal("Now try your best to knock down your opponent", prompt.text);
        Assert.False(ui.Curor.gameObject.activeSelf);
        Assert.Empty(ui.blackmaskimg.transform.Cast<Transform>());

        // The enemy's knock-down clip, until it is counted out (one that gets up ends its get-up clip first).
        for (int n = 0; n < 4 && Engine.activeScene != "MainScene"; n++)
        {
            if (n > 0) M.enemyanim.ReStandEvent();
            M.enemyanim.KnockedDownEvent();
            Game.Seconds(15);
        }
        // Knocking the enemy out sets showturials to 1 and returns to the create-role menu.
        // Accepting the tutorial again restarts it at step 0.
        Assert.Equal(1, PlayerPrefs.GetInt("showturials"));
        Assert.True(MainMenuUIController._instance.createmenu.gameObject.activeSelf);

        MainMenuUIController._instance.mainmenu.askturialsmenu.OnYesBtnClick();
        Game.Frames(2);
        Assert.Equal(("FightScene-001", 0, "Welcome to the tutorial！"), (Engine.activeScene, Step, M.messagecontroller.bottomtext.text));
    }

    [Fact]
    public void LeavingTheTutorialAtStepTwelveLeavesTheNextQuickFightsTimeRunning()
    {
        Random.InitState(3);
        Game.Created();
        var hub = MainMenuUIController._instance;
        hub.mainmenu.askturialsmenu.OnYesBtnClick();
        Game.Frames(2);
        Walk(12);
        // Escape opens the pause menu, and its exit leaves the tutorial at step 12 for the main
        // scene.
        Input.keysDown.Add(KeyCode.Escape);
        Game.Frames(1);
        UnityEngine.Object.FindObjectOfType<PauseMenu>().OnExitBtnClick();
        RoundTests.ToMainScene();
        hub = MainMenuUIController._instance;
        hub.OnQuickPlayBtnClick();
        Game.Seconds(0.6f);
        hub.chosescenemenu.OnNextBtnClick();
        QuickPlayTests.OpenReady();
        hub.fightreadtmenu.OnFightBtnClick();
        Game.Frames(1);
        Assert.Equal("FightScene-002", Engine.activeScene);
        Game.Until(() => !FightSceneController.gamestop, 8);
        // In a normal quick fight, the same enemy punch start that step 12 waits for must leave
        // time at scale 1, with the tutorial index back at 0.
        EnemyPunches();
        M.enemyanim.FireStart(0);
        Game.Seconds(0.5f);
        Assert.Equal((1f, 0), (Time.timeScale, Step));
    }
}
