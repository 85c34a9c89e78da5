/*
 * Holds the player's health, stamina, rage and stun state during a fight and mirrors them onto UI
 * bars with DOTween. Init reads the role from PlayerInfo and links the enemy and player scripts
 * from FightSceneScriptManager. Update regenerates health every three seconds while play runs,
 * FixedUpdate refills stamina and runs the stun timer, and a repeating invoke drains rage.
 * GetDamage scales an enemy hit by the combo count, the role's Strength and enemy crits, then
 * feeds rage, stun counting and death. The buttons spend health packs and batteries held on the
 * role.
 */
using UnityEngine;
using UnityEngine.UI;
using RootMotion.FinalIK;
using DG.Tweening;

public class PlayerState : MonoBehaviour
{
    public RoleInfoClass role;

    /// <summary>
    /// Starting values only; Init replaces both with the role's Health * 20.
    /// </summary>
    private int hp = 500;
    private int maxhp = 500;
    public bool live = true;
    private int rage;
    private EnemyState enemystate;
    private PlayerAnim playeranim;
    private EnemyAnim enemyanim;
    private EnemyAI enemyai;
    private BipedIK bipedIK;
    /// <summary>
    /// While stunned, this counts the hits left before the stun breaks (starting at 3); otherwise
    /// it counts hits taken. After a stun it is set to -3, so three more hits are needed before
    /// IFStunning may roll again.
    /// </summary>
    private int dizzybehittimes = 2;
    /// <summary>
    /// Seconds of stun left; counted down in FixedUpdate and reset to 5 whenever a stun ends.
    /// </summary>
    private float stopdizzytimer = 5;

    public float replayhptimer = 3;

    public float maxstamina;
    public float stamina;

    /// <summary>
    /// Kept so a running fill tween can be killed before a new one starts; healthbar moves in 0.3
    /// seconds, while healthbar2 takes 2 seconds in Update and GetDamage and acts as a trailing
    /// bar.
    /// </summary>
    private Tween hpbartweener;
    private Tween hpbartweener2;

    //特效//  

    public GameObject R_Fire_Punch;
    public GameObject L_Fire_Punch;

    public Image healthbar;
    public Image healthbar2;
    public Image staminabar;
    public Image RageBar;

    public Text HealthPackCount;
    public Text BatteryCount;
    public Text playername;

    public bool ragestate;
    public bool baoji;
    public bool stuning;

    public bool substaminahalf;

    public HitType behittype;

    void Start()
    {
        Init();
    }

    void Update()
    {
        replayhptimer -= Time.deltaTime;

        // Heals 15 hp per 3-second tick when either chosen skill has id 1005, otherwise 5; for
        // example, hp 490 of 500 plus 15 is clamped to 500. There is no healing while gamestop is
        // set or live is false.
        if (replayhptimer<=0 && !FightSceneController.gamestop && live)
        {
            replayhptimer = 3;
            //恢复hp
            if(FightSceneUIController._instance.skill1.id==1005 ||
                FightSceneUIController._instance.skill2.id == 1005)
            {
                hp += 15;
            }
            else
            {
                hp += 5;
            }
            hp = Mathf.Clamp(hp, 0, maxhp);

            // Killing both tweens first stops an older tween from still pulling the bar toward a
            // stale value.
            hpbartweener.Kill();
            hpbartweener2.Kill();
            hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
            hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 2);
        }
    }

    public void Init()
    {
        enemyai = FightSceneScriptManager._instance.enemyai;
        enemystate = FightSceneScriptManager._instance.enemystate;
        enemyanim = FightSceneScriptManager._instance.enemyanim;
        playeranim = FightSceneScriptManager._instance.playeranim;
        role = PlayerInfo.playerinfo;
        role.otherstrength = 0;

        // Integer scaling: Health 30 gives 600 hp. Stamina is divided by 1.5, so a Stamina of 90
        // gives 60.
        maxhp = role.Health * 20;
        hp = maxhp;

        maxstamina = role.Stamina / 1.5f;
        stamina = maxstamina;

        healthbar.fillAmount = 1;
        staminabar.fillAmount = 1;
        RageBar.fillAmount = 0;

        // Ticks every 0.2 seconds; InvokeRageSub changes nothing unless ragestate is set.
        InvokeRepeating("InvokeRageSub", 0, 0.2f);
        playername.text = role.name;
        if (GameModel.gamemodel==GameModelEnum.Tutorials)
        {
            rage = 20;
            RageBar.fillAmount = 0.2f;
        }
    }
    private void FixedUpdate()
    {
        AutoAddStamina();
        if (stuning)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this gives a
            // five-second stun in game time.
            stopdizzytimer -= Time.deltaTime;
            if (stopdizzytimer <= 0)
            {
                stopdizzytimer = 5;
                stuning = false;
                dizzybehittimes = -3;
                playeranim.PlayAnim(AnimParameter.KnockedToDizzy, false);
            }
        }
    }

    public void InvokeRageSub()
    {
        // Rage drops by 1 per tick, so a full bar of 100 lasts about 20 seconds of unpaused play
        // before StopRage runs.
        if (ragestate&&!FightSceneController.gamestop)
        {
            rage --;
            rage = Mathf.Clamp(rage, 0, 100);
            RageBar.DOFillAmount(rage/100f, 0.1f);
            if (rage==0)
            {
                StopRage();
            }
        }
    }

    public void StopRage()
    {
        rage = 0;
        RageBar.DOFillAmount(rage / 100f, 0.1f);
        // The strength bonus added on entering rage is removed only if rage was active, so
        // repeated calls do not subtract it twice.
        if (ragestate)
        {
            role.otherstrength -= role.basestrength;
        }
        ragestate = false;
    }

    public void StopDizzy()
    {
        stuning = false;
        dizzybehittimes = -3;
        stopdizzytimer = 5;
        playeranim.PlayAnim(AnimParameter.KnockedToDizzy, false);
    }

    //自动恢复耐力
    public void AutoAddStamina()
    {
        // Adds 0.1 stamina per physics step, and only while the Idle or Defence animation plays.
        if (playeranim.GetAnimPlayState(AnimParameter.Idle)||playeranim.GetAnimPlayState(AnimParameter.Defence))
        {
            stamina = Mathf.Clamp(stamina + 0.1f, 0, maxstamina);
            staminabar.fillAmount = stamina / maxstamina;
        }
    }


    //受伤
    public void GetDamage(int damage,HitType type)
    {
        if (GameModel.gamemodel == GameModelEnum.Tutorials || FightSceneController.tutorialing)
        {
            return;
        }
        //判断被击打的动作是出进程中的否则不受伤
        EnemyAnim.cantrigger = false;
        // EnemyAnim.cantrigger is cleared before any check, so even a hit that is then ignored
        // resets it. Damage counts only while the enemy's current clip on layer 0 is one of the
        // six punch clips.
        string animname = enemyanim.anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        if (!animname.Equals("L_Hook") && !animname.Equals("R_Hook")
            && !animname.Equals("R_Straight") && !animname.Equals("L_Jab")
            && !animname.Equals("R_Uppercut") && !animname.Equals("L_Uppercut"))
        {
            return; 
        }

        if (FightSceneController.gamestop)
        {
            return;
        }
        

        // The hit is added to the enemy combo first, so the multiplier below includes this hit. A
        // count of 2 gives x1.5 (30 becomes 45), and a count of 4 gives x3 (30 becomes 90).
        FightSceneController._instance.AddEnemyHitCount();

        if (FightSceneController._instance.enemy_hitcount > 2)
        {
            damage = damage * (FightSceneController._instance.enemy_hitcount - 1);
        }else if (FightSceneController._instance.enemy_hitcount==2)
        {
            damage = (int)(damage * 1.5f);
        }
        //玩家保持力增加防御
        damage = Mathf.Max(damage - role.Strength / 20, 0);

        // Strength has already removed Strength / 20 (integer division) from the hit without going
        // below 0; for example, 100 Strength takes 5 off. This cap of 200 applies before an enemy
        // crit doubles the hit, so a single hit can reach 400.
        if (damage>=200)
        {
            damage = 200;
        }

        if (enemystate.baoji)
        {
            damage = damage * 2;
        }
        enemyai.Attack(false);

        // Bleeding starts on a hit of 100 or more, when hp was already 100 or less before this
        // hit, or from the third hit of a combo.
        if (damage >= 100 || hp<=100|| FightSceneController._instance.enemy_hitcount>=3)
        {            
            BleedBehavior.BloodAmount = 0.5f; 
        }

        // In Training mode hp is left unchanged, but the damage still adds to enemydamage.
        if (GameModel.gamemodel != GameModelEnum.Training)
        {
            hp -= damage;
        }

        FightSceneController._instance.enemydamage += damage;
        hp = Mathf.Clamp(hp, 0, maxhp);
        // Rage builds only outside rage state: +10 per hit when skill 1010 is chosen, otherwise
        // +5. Reaching 100 after the clamp (for example, 95 + 10) enters rage and adds
        // basestrength to otherstrength until StopRage runs.
        if (!ragestate)
        {
            //如果玩家能量满后受到伤害不不需要加怒气值

            //在战斗角色界面召唤神力时如果选择加强 则每次受伤为增加10 否则为增加5

            if (FightSceneUIController._instance.skill1.id == 1010 ||
                FightSceneUIController._instance.skill2.id == 1010)
            {
                rage += 10;
            }
            else
            {
                rage += 5;
            }
            
            rage = Mathf.Clamp(rage, 0, 100);
            if (rage == 100)
            {
                ragestate = true;
                role.otherstrength += role.basestrength;
            }
            RageBar.DOFillAmount(rage / 100f, 0.1f);
        }
        hpbartweener.Kill();
        hpbartweener2.Kill();
        hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
        hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 2);
        // At 0 hp, stun and rage are cleared, the Dead animator flag is set and the finishing hit
        // type is stored in behittype.
        if (hp==0)
        {
            StopDizzy();
            StopRage();            
            playeranim.anim.SetBool("Dead", true);
            behittype = type;
        }else if (stuning)
        {
            // During a stun, each hit counts down from 3, so the third hit breaks the stun early.
            // Outside a stun, each hit raises the counter, which lets it climb from -3 back to 0.
            dizzybehittimes--;
            if (dizzybehittimes==0)
            {
                stuning = false;
                dizzybehittimes = -3;
                playeranim.PlayAnim(AnimParameter.KnockedToDizzy, false);
            }
        }
        else
        {
            dizzybehittimes++;
        }
    }

    //判断是否击晕
    public void IFStunning()
    {
        bool iftrue = false;
        // A stun needs an enemy combo of at least 3, no current stun and a counter of 0 or more.
        // Random.Range(0, 10) returns 0 to 9, and values 0 to 2 trigger the stun, giving a 30%
        // chance.
        if ((FightSceneController._instance.enemy_hitcount)>= 3&&!stuning&&dizzybehittimes>=0)
        {
            int randomrate =  Random.Range(0, 10);
            if (randomrate < 3)
            {
                iftrue = true;
            }
        }
        if (!stuning&&iftrue)
        {
            stuning = true;
            dizzybehittimes = 3;
            playeranim.PlayAnim(AnimParameter.KnockedToDizzy, true);
        }
    }
    //耐力消耗
    public void SubStamina(int s)
    {
        // Integer halving rounds down, so a cost of 5 becomes 2. SetUpdate(true) lets the bar
        // tween run independent of Time.timeScale.
        if (substaminahalf)
            s = s / 2;
        stamina -= s;
        stamina = Mathf.Clamp(stamina, 0, maxstamina);
        staminabar.DOFillAmount(stamina / maxstamina, 0.3f).SetUpdate(true);
    }

    public void GetHealth(int health)
    {
        // Sets live back to true, unlike the health-pack button, which requires live to be set
        // already.
        live = true;
        hp += health;
        hp = Mathf.Clamp(hp, 0, maxhp);
        hpbartweener.Kill();
        hpbartweener2.Kill();
        hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
        hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 0.3f);
    }
    /// <summary>
    /// 加速修复
    /// </summary>
    public void OnHealthBtnClick()
    {
        //教程模式屏蔽
        if (GameModel.gamemodel == GameModelEnum.Tutorials && TuTorialsController.index<=17)
        {
            return;
        }
        // Needs a live player with hp above 0 and at least one pack; each pack restores 100 hp,
        // capped at maxhp.
        if (live && role.healpackcount >= 1 && hp > 0)
        {
            role.healpackcount--;
            HealthPackCount.text = role.healpackcount.ToString();
            hp += 100;
            hp = Mathf.Clamp(hp, 0, maxhp);
            hpbartweener.Kill();
            hpbartweener2.Kill();
            hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
            hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 0.3f);
        }
    }
    public void OnBattryBtnClick()
    {
        //教程模式屏蔽
        if (GameModel.gamemodel == GameModelEnum.Tutorials && TuTorialsController.index <=17)
        {
            return;
        }
        if (live && role.batterycount >= 1)
        {
            role.batterycount--;
            BatteryCount.text = role.batterycount.ToString();
            stamina = maxstamina;
            staminabar.DOFillAmount(stamina / maxstamina, 0.5f);
            // At tutorial step 18, using a battery restores Time.timeScale to 1 and advances the
            // tutorial.
            if (GameModel.gamemodel == GameModelEnum.Tutorials && TuTorialsController.index == 18)
            {
                Time.timeScale = 1.0f;
                TuTorialsController.AddIndex();
                return;
            }
           
        }
    }
    
    //下一场更换地图恢复血量
    public void NextGroundHp()
    {
        // Restores half of maxhp using integer division; for example, 300 of 500 plus 250 is
        // capped at 500.
        hp += maxhp / 2;
        if (hp > maxhp)
        {
            hp = maxhp;
        }
        hpbartweener.Kill();
        hpbartweener2.Kill();
        hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
        hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 0.3f);
    }

    public bool IfMaxHp()
    {
        return hp == maxhp;
    }
}
