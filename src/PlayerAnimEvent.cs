/*
 * Turns animation events on the player's fighter into changes in game state. Punch events take
 * stamina. Attack windows set `cantrigger` and `hittype`. Critical punches light the fist fire.
 * Dodge windows set `sway`, which PlayerHitTrigger reads to spot counterattacks. Taking a hit
 * resets the flags, and a knockdown briefly slows time. While `pausest` is set, Update ramps the
 * time scale back up to normal.
 */
using UnityEngine;

public class PlayerAnimEvent : MonoBehaviour
{
    private PlayerState playerstate;
    private PlayerAnim playeranim;
    private EnemyAnim enemyanim;
    public bool pausest;
    public bool sway;

    public bool cantrigger;
    public HitType hittype;

    public bool canbehit = true;

    public FireController rightfire;
    public FireController leftfire;
    public GameObject bloodeffect;


    // Use this for initialization
    void Start()
    {
        playerstate = FightSceneScriptManager._instance.playerstate;
        playeranim = FightSceneScriptManager._instance.playeranim;
        enemyanim = FightSceneScriptManager._instance.enemyanim;
        cantrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While `pausest` is set, the time scale rises by 0.1 each frame until it reaches 1.
        // Starting from 0.3, that takes 7 frames; the clamp and flag reset then stop the ramp.
        if (pausest)
        {
            Time.timeScale += 0.1f;
            if (Time.timeScale >= 1.0f)
            {
                Time.timeScale = 1.0f;
                pausest = false;
            }
        }
    }

    /// <summary>
    /// The animation event passes the punch as an int and it is cast to HitType. Hooks cost 10
    /// stamina, uppercuts 8 and jabs 6; any value outside 0..5 costs nothing. `canbehit` stays
    /// false until BeHitEvent or CantHitEnd sets it again.
    /// </summary>
    public void HitEvent(int hittype)
    {
        PlayerInfo.playerinfo.GetAchivementProgress(1012, 1);
        playeranim.StopAllAnim();
        canbehit = false;
        switch ((HitType)hittype)
        {
            case HitType.L_Hook:
                playerstate.SubStamina(10);
                break;
            case HitType.L_Jab:
                playerstate.SubStamina(6);
                break;
            case HitType.L_Uppercut:
                playerstate.SubStamina(8);
                break;

            case HitType.R_Hook:
                playerstate.SubStamina(10);
                break;
            case HitType.R_Jab:
                playerstate.SubStamina(6);
                break;
            case HitType.R_Uppercut:
                playerstate.SubStamina(8);
                break;
        }
    }

    public void FireStart(int i)
    {
        int probability = 90;
        if (FightSceneUIController._instance.skill1.id == 1008 ||
            FightSceneUIController._instance.skill2.id == 1008)
        {
            probability = 50;
        }
        // The integer Random.Range excludes its upper bound, so the draw is 1..99. With 90, only
        // 91..99 (9 of 99) is a critical; with skill 1008 equipped, 51..99 (49 of 99) is. Rage
        // state forces a critical either way.
        playerstate.baoji = Random.Range(1, 100) > probability;
        if (playerstate.ragestate)
        {
            playerstate.baoji = true;
        }
        if (playerstate.baoji)
        {
            // Index 0 lights the right fist and 1 the left; any other index starts no fire.
            switch (i)
            {
                case 0:
                    rightfire.StartFire();
                    break;
                case 1:
                    leftfire.StartFire();
                    break;
            }
        }
    }

    public void FireEnd(int i)
    {
        // Both fists are put out whatever index arrives.
        leftfire.EndFire();
        rightfire.EndFire();
    }

    public void SwayBegin()
    {
        PlayerInfo.playerinfo.GetAchivementProgress(1013, 1);
        playeranim.StopAllAnim();
        // PlayerHitTrigger reads this flag on release to count a counterattack, and clears it
        // there.
        sway = true;
    }

    public void SwayEnd()
    {
        sway = false;
    }

    public void BeHitEvent()
    {
        // In rage state the fist fire keeps burning through a hit.
        if (!playerstate.ragestate)
        {
            leftfire.EndFire();
            rightfire.EndFire();
        }

        // Turning the effect off and on again restarts it even if it is still playing from an
        // earlier hit.
        bloodeffect.SetActive(false);
        bloodeffect.SetActive(true);
        playeranim.StopAllAnim();
        playerstate.IFStunning();
        cantrigger = false;
        canbehit = true;
    }

    public void CantHitEnd()
    {
        canbehit = true;
    }

    public void CanTriggerStart(int hitindex)
    {
        // Each attack window counts as one punch thrown for the round statistics.
        FightSceneController._instance.playerhitcount++;
        hittype = (HitType)hitindex;
        cantrigger = true;
    }

    public void CanTriggerEnd()
    {
        cantrigger = false;
    }

    public void DefenceBeHitEvent()
    {
        // Tutorial step 10 advances only through a blocked hit.
        if (TuTorialsController.index == 10)
        {
            TuTorialsController.AddIndex();
        }
        playeranim.StopAllAnim();
    }

    public void KnockedDownEvent()
    {
        FightSceneController._instance.PlayerBeKnockedDown(true);
        // Time drops to 0.3 speed, and the Delay callback sets it back to normal after 0.2.
        Time.timeScale = 0.3f;
        this.Delay(0.2f, () =>
        {
            Time.timeScale = 1.0f;
        });
    }

    public void ReStandEvent()
    {
        // Clearing `gamestop` lets input and movement resume once the player is standing.
        FightSceneController.gamestop = false;
        CameraController._instance.CameraMoveToFalse();
    }
}
