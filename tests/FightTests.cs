/*
 * Plays fights frame by frame, starting from a booted game. Fight seeds Random with the enemy id
 * and waits out the opening count. The tests then act through the same handlers the buttons and
 * the swipe panel call. No clip runs its own events here, so after each punch a test starts, Clip
 * replays that punch's events, its fist contact and the foe's reaction in clip order. Land and
 * EnemyPunch find the punch by the animator's current state name. After every test, Dispose sets
 * the time scale back to 1 and fails the test if errors were logged.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The fight in the host's FightScene: taps and buttons call their handlers; the clips' animation events and the
// fists' trigger contacts are fired in the order the clips would play them.
public class FightTests : IDisposable
{
    /// <summary>
    /// These shortcuts re-read each singleton on every use, so they follow the scene the last Fight
    /// loaded.
    /// </summary>
    static FightSceneController Fc => FightSceneController._instance;
    static FightSceneScriptManager M => FightSceneScriptManager._instance;
    static PlayerState Ps => M.playerstate;
    static RoleInfoClass Player => PlayerInfo.playerinfo;

    public void Dispose()
    {
        Time.timeScale = 1;
        Game.NoErrors();
    }

    // From the main menu into a normal fight against the given opponent, through the 3-2-1 count.
    internal static void Fight(int enemy, Action equip = null)
    {
        // Each fight starts from a freshly booted game, so equip changes the player before the
        // fight scene reads it.
        Game.Boot();
        equip?.Invoke();
        // Seeding with the enemy id gives the same rolls on every run of the same fight.
        Random.InitState(enemy);
        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(1);
        Assert.Equal("FightScene-001", Engine.activeScene);
        // The opponent is set after the scene's first frame and before its second, when the count
        // starts.
        EnemyState.role = GameDataReader.roledict[enemy];
        Game.Frames(1);
        Assert.True(FightSceneController.gamestop);
        Game.Until(() => !FightSceneController.gamestop, 8);
    }

    static bool Is(Animator a, AnimParameter p) => a.GetCurrentAnimatorStateInfo(0).IsName(p.ToString());

    /// <summary>
    /// Returns the first hit type whose name matches the current state of layer 0, or null when no
    /// punch is playing.
    /// </summary>
    internal static HitType? Punching(Animator a) => Enum.GetValues<HitType>().Cast<HitType?>().FirstOrDefault(t => a.GetCurrentAnimatorStateInfo(0).IsName(t.ToString()));

    internal static void Swipe(float x0, float y0, float x1, float y1)
    {
        // The pointer data is null because the handler reads Input.mousePosition, so the positions
        // are set around each call.
        var panel = UnityEngine.Object.FindObjectOfType<PlayerHitTrigger>();
        Input.mousePosition = new Vector3(x0, y0);
        panel.OnPointerDown(null);
        Input.mousePosition = new Vector3(x1, y1);
        panel.OnPointerUp(null);
    }

    /// <summary>
    /// A tap is a zero-length swipe, and the tests expect it to throw a right jab.
    /// </summary>
    internal static void Tap() => Swipe(1000, 375, 1000, 375);

    /// <summary>
    /// Returns the on-screen button with this animation index. In these tests 0 guards and 1 sways.
    /// </summary>
    internal static HitButton Button(int index) => UnityEngine.Object.FindObjectsOfType<HitButton>().First(b => b.animindex == index);

    // A punch clip's events on the attacker (from its fire event unless fired already), its fist touching the other's
    // body, then the other's reaction clip event.
    internal static void Clip(bool player, HitType t, bool fire = true)
    {
        // These are dynamic so the player's and the enemy's event components can be called through
        // the same member names.
        dynamic ev = player ? M.playeranimevent : M.enemyanim, foe = player ? M.enemyanim : M.playeranimevent;
        Animator foeanim = player ? M.enemyanim.anim : M.playeranim.anim;
        bool right = t >= HitType.R_Hook;
        // With fire false, FireStart is skipped for a punch whose start has already run.
        if (fire) ev.FireStart(right ? 0 : 1);
        ev.HitEvent((int)t);
        ev.CanTriggerStart((int)t);
        Component fist = right ? ev.rightfire : ev.leftfire;
        // The fist's non-public trigger handler is invoked by reflection with the other side's
        // collider, as a physics contact would.
        typeof(HitTrigger).GetMethod("OnTriggerEnter", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(fist.GetComponent<HitTrigger>(), new object[] { ((Component)foe).GetComponent<Collider>() });
        ev.CanTriggerEnd();
        ev.FireEnd(0);
        ev.CantHitEnd();
        // The reaction event depends on the state the hit left the foe in: a guarded knock, a hit
        // knock, or none when the punch missed.
        if (Is(foeanim, AnimParameter.Knocked_Def_L) || Is(foeanim, AnimParameter.Knocked_Def_R)) foe.DefenceBeHitEvent();
        else if (new[] { AnimParameter.Knocked_Left, AnimParameter.Knocked_Rgitht, AnimParameter.Knocked_Back }.Any(s => Is(foeanim, s))) foe.BeHitEvent();
    }

    // The punch clip playing on the attacker, if any, as the clip plays it.
    internal static void Land(bool player, bool fire = true)
    {
        HitType? punch = Punching(player ? M.playeranim.anim : M.enemyanim.anim);
        if (punch != null) Clip(player, punch.Value, fire);
    }

    // Waits for the enemy AI to throw its next punch and plays it.
    internal static HitType EnemyPunch()
    {
        // Half a second passes first so a punch state left over from before is not taken as the
        // next punch.
        Game.Seconds(0.5f);
        Game.Until(() => Punching(M.enemyanim.anim) != null, 10);
        HitType t = Punching(M.enemyanim.anim).Value;
        Clip(false, t);
        return t;
    }

    /// <summary>
    /// Base damage by type, before the opponent's strength/20 is taken off and a crit doubles it.
    /// With strength 60 a jab does 12, an uppercut 20 and a hook 30.
    /// </summary>
    static int Damage(int strength, HitType t) => strength / (t == HitType.L_Jab || t == HitType.R_Jab ? 5 : t == HitType.L_Uppercut || t == HitType.R_Uppercut ? 3 : 2);

    [Fact]
    public void TappedJabsLandAsAComboWithTheirDamage()
    {
        Fight(1013);
        int total = 0;
        float[] combo = { 1, 1.5f, 2 };
        for (int i = 0; i < 3; i++)
        {
            Tap();
            Assert.True(Is(M.playeranim.anim, AnimParameter.R_Jab));
            int strength = Player.Strength;
            Clip(true, HitType.R_Jab);
            // The combo factors 1, 1.5 and 2 multiply the integer strength/5, so strength 60 gives
            // 12, 18 and 24. The enemy's strength/20 is then taken off, and a crit doubles the
            // result. Strength is read before each clip.
            total += ((int)(strength / 5 * combo[i]) - EnemyState.role.Strength / 20) * (Ps.baoji ? 2 : 1);
            Assert.Equal(total, Fc.playerdamage);
            Assert.Equal(i + 1, Fc.hitcount);
            Game.Seconds(1);
        }
        Assert.Equal(3, Fc.playerhittargetcount);
        Assert.Equal(3, Fc.rounds[0]._playerhitcount);
    }

    [Fact]
    public void EnemyGuardBlocksThreePunchesAndItsSwayDodgesAndCounters()
    {
        Fight(1006);
        for (int i = 0; i < 4; i++)
        {
            Tap();
            // The enemy guards before each jab lands. The first three are blocked, and the fourth
            // hits for plain jab damage.
            M.enemyai.Defence();
            int strength = Player.Strength;
            Clip(true, HitType.R_Jab);
            Assert.Equal(i < 3, Is(M.enemyanim.anim, AnimParameter.Knocked_Def_R));
            Assert.Equal(i < 3 ? 0 : (strength / 5 - EnemyState.role.Strength / 20) * (Ps.baoji ? 2 : 1), Fc.playerdamage);
            Assert.Equal(i < 3 ? 0 : 1, Fc.hitcount);
            Game.Seconds(1);
        }

        Tap();
        // A sway begun before the jab lands makes it miss. The enemy counts a dodge and a counter
        // and starts a punch.
        M.enemyai.SwayRight();
        M.enemyanim.SwayBegin();
        Clip(true, HitType.R_Jab);
        Assert.Equal(1, Fc.enemyavoidcount);
        Assert.Equal(1, Fc.enemycounterattackcounts);
        Assert.Equal(0, Fc.hitcount);
        Assert.NotNull(Punching(M.enemyanim.anim));
    }

    [Fact]
    public void DodgedPunchCountsAndTheNextTapCountersForHundredMore()
    {
        Fight(1013);
        Game.Until(() => Punching(M.enemyanim.anim) != null, 10);
        HitType t = Punching(M.enemyanim.anim).Value;
        Button(1).OnPointerDown(null);
        // The sway follows the punch's hand: a left punch makes the player sway left.
        Assert.True(Is(M.playeranim.anim, t == HitType.L_Jab || t == HitType.L_Hook || t == HitType.L_Uppercut ? AnimParameter.LSway : AnimParameter.RSway));
        M.playeranimevent.SwayBegin();
        Clip(false, t);
        Assert.Equal(1, Fc.playeravoidcount);
        Assert.Equal(0, Fc.enemydamage);

        Tap();
        // The tap after a dodge is a counter. It adds 100 damage with strength at 70, and strength
        // is back to 60 a second later.
        Assert.True(PlayerHitTrigger.fanji);
        Assert.Equal(1, Fc.playercounterattackcounts);
        Assert.Equal(70, Player.Strength);
        Clip(true, HitType.R_Jab);
        Assert.Equal((70 / 5 + 100 - EnemyState.role.Strength / 20) * (Ps.baoji ? 2 : 1), Fc.playerdamage);
        Game.Seconds(1);
        Assert.Equal(60, Player.Strength);
    }

    [Fact]
    public void GuardBlocksWhileItHasChargesThenTheHitIsTaken()
    {
        Fight(1013);
        // The guard has three charges. Each blocked punch uses one, and the fourth punch lands
        // with full damage.
        Button(0).OnPointerDown(null);
        Assert.True(Is(M.playeranim.anim, AnimParameter.Defence));
        for (int i = 1; i <= 3; i++)
        {
            EnemyPunch();
            Assert.Equal(3 - i, M.defencecount.defencecount);
            Assert.Equal(0, Fc.enemydamage);
        }
        HitType t = EnemyPunch();
        Assert.Equal((Damage(EnemyState.role.Strength, t) - Player.Strength / 20) * (M.enemystate.baoji ? 2 : 1), Fc.enemydamage);
        Assert.Equal(1, Fc.enemy_hitcount);
        // Ten seconds later one charge has come back.
        Game.Seconds(10.5f);
        Assert.Equal(1, M.defencecount.defencecount);
    }

    [Fact]
    public void StaminaIsSpentByPunchesAndComesBackUpToItsMax()
    {
        Fight(1013);
        float max = Ps.maxstamina;
        // Waiting until outside the best time means the hook costs its plain 10 stamina.
        Game.Until(() => !PlayerAttackBestTime._instance.besttime(), 2);
        Swipe(700, 375, 900, 375);
        Assert.True(Is(M.playeranim.anim, AnimParameter.L_Hook));
        Clip(true, HitType.L_Hook);
        Assert.Equal(max - 10, Ps.stamina, 3);
        Game.Seconds(1);
        Game.Until(() => PlayerAttackBestTime._instance.besttime(), 2);
        Ps.SubStamina(20);
        float st = Ps.stamina;
        // An upward swipe in the best time throws an uppercut with strength 70. It gives 3 stamina
        // on starting and takes 8 on landing: st + 3, then st - 5.
        Swipe(400, 300, 400, 500);
        Assert.True(Is(M.playeranim.anim, AnimParameter.L_Uppercut));
        Assert.Equal(st + 3, Ps.stamina, 3);
        Assert.Equal(70, Player.Strength);
        Clip(true, HitType.L_Uppercut);
        Assert.Equal(st - 5, Ps.stamina, 3);
        Game.Seconds(1);
        // This leaves 4 stamina, too little for a jab, so the tap starts nothing and the lack
        // message shows.
        Ps.SubStamina((int)Ps.stamina - 4);
        Tap();
        Assert.True(Is(M.playeranim.anim, AnimParameter.Idle));
        Assert.True(M.messagecontroller.lackshowing);
        Game.Seconds(10);
        // Stamina refills to its max within ten seconds.
        Assert.Equal(max, Ps.stamina, 3);
    }

    [Fact]
    public void HitsTakenFillRageThatDoublesStrengthForTwentySeconds()
    {
        // Skill 1010 goes into the second slot before the fight starts.
        Fight(1002, () => Player.skill2id = 1010);
        for (int i = 0; i < 10; i++)
        {
            Assert.False(Ps.ragestate);
            // Ten hits taken fill the rage, which doubles strength from 60 to 120 for about 20
            // seconds.
            EnemyPunch();
        }
        Assert.True(Ps.ragestate);
        Assert.Equal(120, Player.Strength);
        Game.Seconds(20.5f);
        Assert.False(Ps.ragestate);
        Assert.Equal(60, Player.Strength);
    }

    [Fact]
    public void AFightWonInRageLeavesTheNextFightOnTheBaseStrength()
    {
        Fight(1003, () => Player.skill2id = 1010);
        // Hooks wear the enemy down to where no hook out of rage can finish it (400), its punches fill the rage, and
        // the last hooks come in rage; the enemy is knocked down until counted out.
        for (int n = 0; n < 5 && !Fc.ko; n++)
        {
            // After a knockdown the enemy is stood up again before the next rally.
            if (n > 0) M.enemyanim.ReStandEvent();
            for (int i = 0; i < 600 && !M.enemyanim.anim.GetBool("Dead"); i++)
            {
                if (!Ps.ragestate && RoundTests.Hp(M.enemystate) <= 400) EnemyPunch();
                else if (Ps.stamina >= 10)
                {
                    Swipe(700, 375, 900, 375);
                    Land(true);
                }
                Game.Seconds(0.5f);
            }
            Assert.True(Ps.ragestate);
            // The knockdown event is fired by hand, and 15 seconds let the count run.
            M.enemyanim.KnockedDownEvent();
            Game.Seconds(15);
        }
        // Returns to MainScene, where the result must be a win. The next fight must then start on
        // base strength, not the rage strength.
        RoundTests.ToMainScene();
        Assert.True(GameResult.result.win);
        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(2);
        Assert.Equal(Player.basestrength, Player.Strength);
    }

    [Fact]
    public void AComboOfThreeMayStunTheEnemyUntilThreeMoreHits()
    {
        Fight(1013);
        // The stun is rolled, so jabs are thrown until it happens, at most 15 times.
        for (int i = 0; i < 15 && !M.enemystate.stuning; i++)
        {
            Game.Seconds(2);
            Tap();
            Clip(true, HitType.R_Jab);
        }
        Assert.True(M.enemystate.stuning && Fc.hitcount >= 3);
        Game.Seconds(0.6f);
        Assert.True(Is(M.enemyanim.anim, AnimParameter.Dizzy));
        // While the enemy is dizzy the move mode is Mode4, and an attack order starts no punch.
        Assert.Equal(RoleMoveMode.Mode4, FightSceneRole.movemode);
        M.enemyai.Attack();
        Assert.Null(Punching(M.enemyanim.anim));
        // Three more hits end the stun.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(M.enemystate.stuning);
            Tap();
            Clip(true, HitType.R_Jab);
            Game.Seconds(0.7f);
        }
        Assert.False(M.enemystate.stuning);
    }

    [Fact]
    public void OnlyAComboOfThreeMayStunThePlayerForFiveSeconds()
    {
        Fight(1006);
        // Single hits from enemy 1006 never stun. The hit count falls back to 0 before the next
        // punch each time.
        for (int i = 0; i < 8; i++)
        {
            EnemyPunch();
            Assert.Equal(1, Fc.enemy_hitcount);
            Assert.False(Ps.stuning);
            Game.Until(() => Fc.enemy_hitcount == 0, 4);
        }
        Fight(1013);
        // Enemy 1013 throws combos, and the player is stunned only once its hit count is three or
        // more.
        for (int i = 0; i < 10 && !Ps.stuning; i++)
        {
            EnemyPunch();
            Assert.True(Fc.enemy_hitcount >= 3 || !Ps.stuning);
        }
        Assert.True(Ps.stuning);
        Game.Seconds(0.6f);
        Assert.True(Is(M.playeranim.anim, AnimParameter.Dizzy));
        Assert.Equal(RoleMoveMode.Mode3, FightSceneRole.movemode);
        // Pressing the skill button while dizzy leaves the skill ready.
        FightSceneUIController._instance.OnSkill1BtnClick();
        Assert.True(FightSceneUIController._instance.skill1ok);
        // After 0.6 + 4.5 seconds the stun is over.
        Game.Seconds(4.5f);
        Assert.False(Ps.stuning);
    }

    [Fact]
    public void PlayerCritsAreRolledAndSkill1008RaisesTheirOdds()
    {
        Fight(1013);
        // Makes 200 FireStart calls, each re-rolling baoji. The ranges bound the crit odds without
        // fixing them.
        int Crits() => Enumerable.Range(0, 200).Count(i => { M.playeranimevent.FireStart(0); return Ps.baoji; });
        Assert.InRange(Crits(), 5, 40);
        FightSceneUIController._instance.skill2 = GameDataReader.skilldict[1008];
        // Skill 1008 in the second slot raises the count to 70 to 130 out of 200.
        Assert.InRange(Crits(), 70, 130);
    }

    [Fact]
    public void ActionAndBuffSkillsRunAndWaitOutTheirCooldowns()
    {
        Fight(1013);
        var ui = FightSceneUIController._instance;
        float st = Ps.stamina;
        // The second skill button plays the Skill1 action. It costs 15 stamina, and its landed jab
        // costs 3 more.
        ui.OnSkill2BtnClick();
        Assert.True(Is(M.playeranim.anim, AnimParameter.Skill1));
        Assert.Equal(st - 15, Ps.stamina, 3);
        Clip(true, HitType.L_Jab);
        Assert.Equal(st - 18, Ps.stamina, 3);
        Assert.Equal(1, Fc.playerhittargetcount);
        Game.Seconds(1);
        // Pressed again during its cooldown it starts nothing, and it is ready again within about
        // 10.5 seconds.
        ui.OnSkill2BtnClick();
        Assert.True(Is(M.playeranim.anim, AnimParameter.Idle));
        Game.Seconds(9.5f);
        Assert.True(ui.skill2ok);

        // The buff skill raises strength from 60 to 80 for about 10 seconds, then cools down for
        // about 10 more.
        ui.OnSkill1BtnClick();
        Assert.Equal(80, Player.Strength);
        Assert.True(M.skillStateBox.skill1.activeSelf);
        Game.Seconds(10.5f);
        Assert.Equal(60, Player.Strength);
        Assert.False(M.skillStateBox.skill1.activeSelf);
        Assert.False(ui.skill1ok);
        Game.Seconds(10);
        Assert.True(ui.skill1ok);
    }

    [Fact]
    public void HealthPackAndBatteryUseThePlayersItems()
    {
        Fight(1013);
        EnemyPunch();
        Assert.False(Ps.IfMaxHp());
        // A health pack fills hp and leaves one pack, shown on its button.
        Ps.OnHealthBtnClick();
        Assert.True(Ps.IfMaxHp());
        Assert.Equal(1, Player.healpackcount);
        Assert.Equal("1", Ps.HealthPackCount.text);
        Game.Seconds(1);
        Tap();
        Clip(true, HitType.R_Jab);
        // The battery refills the stamina the jab spent and leaves one battery.
        Ps.OnBattryBtnClick();
        Assert.Equal(Ps.maxstamina, Ps.stamina);
        Assert.Equal(1, Player.batterycount);
        // With no packs left, the button heals nothing.
        Player.healpackcount = 0;
        EnemyPunch();
        Ps.OnHealthBtnClick();
        Assert.False(Ps.IfMaxHp());
    }

    [Fact]
    public void EnemyRoundStatisticsCountOnlyTheirRound()
    {
        Fight(1013);
        EnemyPunch();
        // The round is ended by hand. A key press after its summary starts round index 1.
        Fc.RoundFinish();
        Game.Seconds(6);
        UnityEngine.Object.FindObjectOfType<RoundFinishUI>().OnPressAnyKey();
        Game.Until(() => !FightSceneController.gamestop, 15);
        Assert.Equal(1, Fc.round);
        EnemyPunch();
        // The total counts the punches of both rounds, while the round's own entry counts only its
        // punch.
        Assert.Equal(2, Fc.enemyhitcount);
        Assert.Equal(1, Fc.rounds[1]._enemyhitcount);
        Assert.Equal(1, Fc.rounds[1]._enemyhittargetcount);
    }

    [Fact]
    public void TheEnemyAttacksAtItsLevelsPace()
    {
        int Attacks(int enemy)
        {
            Fight(enemy);
            int n = 0;
            HitType? last = null;
            // Runs 600 frames. A punch counts once when its state begins, so two punches of the
            // same type with no frame between them count as one.
            for (int i = 0; i < 600; i++)
            {
                Game.Frames(1);
                HitType? now = Punching(M.enemyanim.anim);
                if (now != null && now != last) n++;
                last = now;
            }
            return n;
        }
        // Enemy 1002 throws 1 to 6 punches in 600 frames, and enemy 1013 more than 25.
        Assert.InRange(Attacks(1002), 1, 6);
        Assert.True(Attacks(1013) > 25);
    }
}
