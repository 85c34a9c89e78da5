using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// Issue 14: the tutorial in FightScene-001, each step done by the action its prompt asks; the clips' animation events
// and the fists' contacts are fired as the clips would.
public class TutorialTests : IDisposable
{
    static FightSceneScriptManager M => FightSceneScriptManager._instance;
    static int Step => TuTorialsController.index;

    public void Dispose()
    {
        Time.timeScale = 1;
        Game.NoErrors();
    }

    static void Key()
    {
        Input.buttonsDown.Add(0);
        Game.Frames(1);
    }

    static void Swipe(float x0, float y0, float x1, float y1)
    {
        Input.mousePosition = new Vector3(x0, y0);
        M.playerhittrigger.OnPointerDown(null);
        Input.mousePosition = new Vector3(x1, y1);
        M.playerhittrigger.OnPointerUp(null);
    }

    static bool Is(Animator a, string state) => a.GetCurrentAnimatorStateInfo(0).IsName(state);

    static HitButton Button(int i) => UnityEngine.Object.FindObjectsOfType<HitButton>().First(b => b.animindex == i);

    // The punch clip playing on the attacker, if any (from its fire event unless fired already), its fist touching
    // the other's body, then the other's reaction clip event.
    static void Land(bool player, bool fire = true)
    {
        Animator a = player ? M.playeranim.anim : M.enemyanim.anim, foeanim = player ? M.enemyanim.anim : M.playeranim.anim;
        HitType? punch = Enum.GetValues<HitType>().Cast<HitType?>().FirstOrDefault(h => Is(a, h.ToString()));
        if (punch == null) return;
        HitType t = punch.Value;
        dynamic ev = player ? M.playeranimevent : M.enemyanim, foe = player ? M.enemyanim : M.playeranimevent;
        if (fire) ev.FireStart(t >= HitType.R_Hook ? 0 : 1);
        ev.HitEvent((int)t);
        ev.CanTriggerStart((int)t);
        Component fist = t >= HitType.R_Hook ? ev.rightfire : ev.leftfire;
        typeof(HitTrigger).GetMethod("OnTriggerEnter", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(fist.GetComponent<HitTrigger>(), new object[] { ((Component)foe).GetComponent<Collider>() });
        ev.CanTriggerEnd();
        ev.CantHitEnd();
        if (Is(foeanim, "Knocked_Def_L") || Is(foeanim, "Knocked_Def_R")) foe.DefenceBeHitEvent();
        else if (new[] { "Knocked_Left", "Knocked_Rgitht", "Knocked_Back" }.Any(s => Is(foeanim, s))) foe.BeHitEvent();
    }

    static void EnemyPunches() => Game.Until(() => Enum.GetNames<HitType>().Any(h => Is(M.enemyanim.anim, h)), 6);

    [Fact]
    public void FirstStartWalksTheTutorialByItsActionsThenAKOReturnsToCreateRoleAndASecondStartsAtStepZero()
    {
        Random.InitState(3);
        Game.Boot(null, false);
        Game.Frames(2);
        Assert.Equal(("FightScene-001", GameModelEnum.Tutorials, 0, 0), (Engine.activeScene, GameModel.gamemodel, Step, PlayerPrefs.GetInt("showturials")));
        var prompt = M.messagecontroller.bottomtext;
        Assert.Equal("Welcome to the tutorial！", prompt.text);
        Action jab = () => { Swipe(1000, 375, 1000, 375); Land(true); }, upper = () => { Swipe(400, 300, 400, 500); Land(true); };
        Action hook = () => { Swipe(700, 375, 900, 375); Land(true); }, guard = () => Button(0).OnPointerDown(null);
        var ui = UnityEngine.Object.FindObjectOfType<TutorialUIController>();
        var shown = new System.Collections.Generic.Dictionary<int, Transform> { [4] = ui.Curor, [6] = ui.CurorUp, [8] = ui.CurorRight,
            [10] = ui.DefenceTrans, [13] = ui.SwayTrans, [16] = ui.SkillTrans, [18] = ui.StaminaBtn };
        // Each step: a wrong action that must not advance it, then the one its prompt asks (none: it moves on by itself).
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
        for (int i = 0; i < steps.Length; i++)
        {
            if (steps[i].wrong != null)
            {
                Game.Seconds(0.2f);
                if (shown.TryGetValue(i, out Transform t))
                    Assert.True(ui.Curor.gameObject.activeSelf && t.gameObject.activeSelf && (i < 10 || t.parent == ui.blackmaskimg.transform), "step " + i);
                steps[i].wrong();
                Game.Seconds(1);
                Assert.Equal(i, Step);
            }
            steps[i].right?.Invoke();
            Game.Until(() => Step == i + 1, 6);
        }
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
        Assert.Equal(1, PlayerPrefs.GetInt("showturials"));
        Assert.True(MainMenuUIController._instance.createmenu.gameObject.activeSelf);

        MainMenuUIController._instance.mainmenu.askturialsmenu.OnYesBtnClick();
        Game.Frames(2);
        Assert.Equal(("FightScene-001", 0, "Welcome to the tutorial！"), (Engine.activeScene, Step, M.messagecontroller.bottomtext.text));
    }
}
