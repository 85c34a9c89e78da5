/*
 * Reads a tap or swipe on the UI and turns it into one of six punches. On release it checks the
 * cooldown and the stopped state, then scores the timing bonus and looks for a counterattack. It
 * then sorts the gesture by its length and direction. PlayHitAnim applies the tutorial and stamina
 * gates, then fires the Animator trigger and tells the enemy AI. `besttime`, `fanji` and
 * `playerhittype` are static so other scripts can read the last attack.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// The int values match the indices that animation events pass. The names double as Animator
/// trigger names through ToString.
/// </summary>
public enum HitType
{
    L_Hook = 0,
    L_Jab = 1,
    L_Uppercut = 2,
    R_Hook = 3,
    R_Jab = 4,
    R_Uppercut = 5
}

public class PlayerHitTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    PlayerState playerstate;
    PlayerAnimEvent playeranimevent;

    Vector2 downpos;
    Vector2 uppos;

    Animator anim;
    public static HitType playerhittype;

    EnemyAI enemyai;

    /// <summary>
    /// Cooldown in seconds; Update counts it down, and releases are ignored while it is positive.
    /// </summary>
    public float cdtimer;

    public static bool besttime;
    public static bool fanji;

    void Start()
    {
        playerstate = FightSceneScriptManager._instance.playerstate;
        enemyai = FightSceneScriptManager._instance.enemyai;
        playeranimevent = FightSceneScriptManager._instance.playeranimevent;
        anim = FightSceneScriptManager._instance.playeranim.anim;
    }

    void Update()
    {
        if (cdtimer > 0)
        {
            cdtimer -= Time.deltaTime;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        downpos = Input.mousePosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // `fanji` is cleared on every release, including ones then ignored by the cooldown.
        fanji = false;
        if (cdtimer > 0 || FightSceneController.gamestop)
        {
            return;
        }
        // The bonus check runs before the gesture is classified. It therefore also runs for a
        // downward swipe, which throws no punch, and before the stamina gate in PlayHitAnim.
        IfBestAttack();
        // Releasing while time is slowed and the dodge window is open counts as a counterattack.
        // It restores normal speed and forces the timing bonus flag on.
        if (Time.timeScale != 1 && playeranimevent.sway)
        {
            fanji = true;
            FightSceneController._instance.playercounterattackcounts++;
            Time.timeScale = 1;
            besttime = true;
        }

        playeranimevent.sway = false;
        uppos = Input.mousePosition;

        downpos = ToolKits.ScreenPosToUIPos(downpos);
        uppos = ToolKits.ScreenPosToUIPos(uppos);

        // A movement of 50 UI units or less is a tap and throws a jab. A press at x ≤ 0 throws the
        // left jab, and the cooldown is 0.5.
        float rangef = Vector2.Distance(downpos, uppos);
        if (rangef <= 50.0f)
        {
            if (downpos.x <= 0)
            {
                PlayHitAnim(HitType.L_Jab);
            }
            else
            {
                PlayHitAnim(HitType.R_Jab);
            }
            cdtimer = 0.5f;
        }
        else
        {
            // A mostly sideways swipe is a hook. From (-100,0) to (100,30), x = 200 beats y = 30
            // and the swipe goes right, so it is L_Hook. A leftward swipe gives R_Hook.
            float x = Mathf.Abs(uppos.x - downpos.x);
            float y = Mathf.Abs(uppos.y - downpos.y);
            if (x > y)
            {
                if (uppos.x > downpos.x)
                {
                    PlayHitAnim(HitType.L_Hook);
                }
                else
                {
                    PlayHitAnim(HitType.R_Hook);
                }
                cdtimer = 0.8f;
            }
            else
            {
                // An upward swipe is an uppercut, with its side chosen by where the press started.
                // A downward swipe throws nothing but still sets the 0.8 cooldown.
                if (uppos.y > downpos.y)
                {
                    if (downpos.x <= 0)
                    {
                        PlayHitAnim(HitType.L_Uppercut);
                    }
                    else
                    {
                        PlayHitAnim(HitType.R_Uppercut);
                    }
                }
                cdtimer = 0.8f;
            }
        }
    }

    public void IfBestAttack()
    {
        besttime = PlayerAttackBestTime._instance.besttime();

        // At 3 stamina or less, a well-timed punch earns no bonus.
        if (playerstate.stamina <= 3)
        {
            besttime = false;
        }

        if (besttime)
        {
            // Passes -3 to SubStamina, the opposite sign of the punch costs in PlayerAnimEvent.
            playerstate.SubStamina(-3);
            // Starts the coroutine by name with 10 as its argument, so extra strength is raised
            // for half a second.
            StartCoroutine("AddOtherDamage", 10);
            PlayerAttackBestTime._instance.Showflicker();
        }
        else
        {
            enemyai.GetHitCount();
        }
    }

    public IEnumerator AddOtherDamage(int damage)
    {
        // Each run adds and later removes its own amount, so overlapping bonuses stack and unwind
        // separately. WaitForSeconds follows the scaled time, so slow motion lengthens the bonus.
        playerstate.role.otherstrength += damage;
        yield return new WaitForSeconds(0.5f);
        playerstate.role.otherstrength -= damage;
    }

    public void PlayHitAnim(HitType hitType)
    {
        if (FightSceneController.gamestop)
        {
            return;
        }
        if (GameModel.gamemodel == GameModelEnum.Tutorials)
        {

            // Tutorial steps 10–13 and 16–19 block every punch. Steps 4, 6 and 8 allow only jabs,
            // uppercuts and hooks respectively.
            if (TuTorialsController.index >= 10 && TuTorialsController.index <= 13)
            {
                return;
            }
            if (TuTorialsController.index >= 16 && TuTorialsController.index <= 19)
            {
                return;
            }
            switch (TuTorialsController.index)
            {
                case 4:
                    if (hitType != HitType.L_Jab && hitType != HitType.R_Jab)
                    {
                        return;
                    }
                    break;
                case 6:
                    if (hitType != HitType.L_Uppercut && hitType != HitType.R_Uppercut)
                    {
                        return;
                    }
                    break;
                case 8:
                    if (hitType != HitType.L_Hook && hitType != HitType.R_Hook)
                    {
                        return;
                    }
                    break;
            }
        }
        // Below 5 stamina no punch is thrown and a message shows, though the cooldown was already
        // set.
        if (playerstate.stamina < 5)
        {
            FightSceneScriptManager._instance.messagecontroller.ShowLackEnd();
            return;
        }
        playerstate.substaminahalf = false;
        playerhittype = hitType;
        // The trigger name is the enum name, for example "L_Hook".
        anim.SetTrigger(hitType.ToString());
        enemyai.WhenPlayerHit(hitType);
    }
}
