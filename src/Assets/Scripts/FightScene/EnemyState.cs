/*
 * Runs the opponent's combat state: it picks the enemy's role, turns its stats into health and
 * stamina, applies the player's punches to health, and drives the health, stamina and rage bars
 * through DOTween. Awake chooses the role, and Start then reads the other fight scripts from
 * FightSceneScriptManager and sizes the bars, so the role must be set before Start runs. GetDamage
 * is the main path: it scales each hit by combo count, enemy strength and player crit, then feeds
 * rage and the stun counter. IFStunning, FixedUpdate and StopDizzy share the stun fields, and
 * StopRage undoes the strength bonus that full rage adds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class EnemyState : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen role is reachable from other scripts without a reference to this
    /// component.
    /// </summary>
    public static RoleInfoClass role;
    PlayerState playerstate;
    EnemyAnim enemyanim;
    int hp = 500;
    int maxhp = 500;
    int rage = 0;
    /// <summary>
    /// 狂暴状态
    /// </summary>
    public bool ragestate;
    /// <summary>
    /// 暴击状态
    /// </summary>
    public bool baoji;
    /// <summary>
    /// Set in Start to role.Stamina / 1.5; stamina is clamped to 0..maxstamina everywhere it
    /// changes.
    /// </summary>
    float maxstamina;
    /// <summary>
    /// 体力
    /// </summary>
    public float stamina;
    /// <summary>
    /// 失神状态
    /// </summary>
    public bool stuning;
    public bool substaminahalf;
    /// <summary>
    /// 停止失神计时器
    /// </summary>
    float stopdizzytimer = 5;
    /// <summary>
    /// 被击倒次数，用于设置失神状态
    /// </summary>
    int dizzybehittimes = 2;
    /// <summary>
    /// Handles for the fast (0.3 s) and trailing (2 s) health bar tweens, kept so the next change
    /// can kill them before starting new ones.
    /// </summary>
    Tween hpbartweener;
    Tween hpbartweener2;

    public bool live = true;
    public Image healthbar;
    public Image healthbar2;
    public Image staminabar;
    public Image RageBar;
    PlayerAnim playeranim;

    public GameObject R_Fire_Punch;
    public GameObject L_Fire_Punch;
    public Text enemyname;
    void Awake()
    {
        // Random.Range with ints excludes the upper bound, so the key is 1002..1013; InitCareer
        // may replace this role straight after.
        role = GameDataReader.roledict[Random.Range(1002, 1014)];
        InitCareer();
        enemyname.text = role.name;
    }
    void Start()
    {
        UpdateRoleTexture._instance.UpdateEnemyMaterial();
        playeranim = FightSceneScriptManager._instance.playeranim;
        enemyanim = FightSceneScriptManager._instance.enemyanim;
        playerstate = FightSceneScriptManager._instance.playerstate;
        // Example: Health 100 gives maxhp 2000 and the fight starts at full health.
        maxhp = role.Health * 20;
        hp = maxhp;
        maxstamina = role.Stamina/1.5f;
        stamina = maxstamina;
        healthbar.fillAmount = 1;
        staminabar.fillAmount = 1;
        RageBar.fillAmount = 0;
        // Drains one rage point every 0.2 s, which is 5 points per second while rage is active.
        InvokeRepeating("InvokeRageSub", 0, 0.2f);


    }
    /// <summary>
    /// In Career mode the enemy comes from the career's next id, with random bonus stats by level:
    /// Novice 0..9, Amateur 20..39, any other level 50..59; other modes zero the bonuses.
    /// </summary>
    public void InitCareer()
    {
        if (GameModel.gamemodel==GameModelEnum.Career)
        {
            role = GameDataReader.roledict[CareerClass.Instance.nextenemyid];
            switch (CareerClass.Instance.level)
            {
                case CareerLevel.Novice:
                    role.otherstrength = Random.Range(0, 10);
                    role.otherhealth = Random.Range(0, 10);
                    role.otherstamina = Random.Range(0, 10);
                    break;
                case CareerLevel.Amateur:
                    role.otherstrength = Random.Range(20, 40);
                    role.otherhealth = Random.Range(20, 40);
                    role.otherstamina = Random.Range(20, 40);
                    break;
                default:
                    role.otherstrength = Random.Range(50, 60);
                    role.otherhealth = Random.Range(50, 60);
                    role.otherstamina = Random.Range(50, 60);
                    break;
            }
        }
        else
        {
            role.otherstrength = 0;
            role.otherhealth = 0;
            role.otherstamina = 0;
        }
    }
    /// <summary>
    /// 1秒钟降低5点怒气值
    /// </summary>
    public void InvokeRageSub()
    {
        // Drains only during rage and not while the game is paused; reaching 0 ends rage, so full
        // rage from 100 lasts about 20 seconds.
        if (ragestate && FightSceneController.gamestop==false)
        {
            rage -= 1;
            rage = Mathf.Clamp(rage, 0, 100);
            RageBar.DOFillAmount(rage / 100f,0.1f); 
            if (rage == 0)
            {
                StopRage();
            }
        }
    }
    /// <summary>
    /// 终止狂暴
    /// </summary>
    public void StopRage()
    {
        rage = 0;
        RageBar.DOFillAmount(rage / 100f, 0.1f);
        // Checked before ragestate is cleared, so the basestrength bonus added at full rage in
        // GetDamage is taken off once only.
        if (ragestate)
        {
            role.otherstrength -= role.basestrength;
        }
        ragestate = false;
    }
    void FixedUpdate()
    {
        AutoAddStamina();
        if (stuning)
        {
            // Counts down 5 seconds of stun; FixedUpdate's Time.deltaTime is the fixed step
            // length.
            stopdizzytimer -= Time.deltaTime;
            if (stopdizzytimer <= 0)
            {
                stopdizzytimer = 5;
                stuning = false;
                // -3 means three more hits must land after the stun before dizzybehittimes reaches
                // 0 again, which IFStunning requires.
                dizzybehittimes = -3;
                enemyanim.PlayAnim(AnimParameter.KnockedToDizzy, false);
            }
        }
    }
    /// <summary>
    /// 自动回复体力
    /// </summary>
    public void AutoAddStamina()
    {
        // Regains 0.1 stamina per physics step, only while the enemy stands idle or defends.
        if (enemyanim.GetAnimPlayState(AnimParameter.Idle) || enemyanim.GetAnimPlayState(AnimParameter.Defence))
        {
            stamina = Mathf.Clamp(stamina + 0.1f, 0, maxstamina);
            staminabar.fillAmount = stamina / maxstamina;
        }
    }
    /// <summary>
    /// 收到伤害
    /// </summary>
    /// <param name="damage"></param>
   public void GetDamage(int damage,HitType type)
    {
        if (PlayerHitTrigger.fanji)
        {
            damage += 100;
        }
        //防止重复触发
       
        EnemyAnim.cantrigger = false;
        // Only the player's six punch clips count; any other clip on layer 0 makes the hit do
        // nothing beyond clearing EnemyAnim.cantrigger.
        string currentName = playeranim.anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        if (currentName.Equals("L_Hook") || currentName.Equals("R_Hook") || currentName.Equals("R_Straight") || currentName.Equals("L_Jab") || currentName.Equals("R_Uppercut") || currentName.Equals("L_Uppercut"))
        {
            if (FightSceneController.gamestop)
            {
                return;
            }
            FightSceneController._instance.AddHitCount();
            if (FightSceneController._instance.hitcount >= 2)
            {
                // Combo scaling: hitcount 2 gives 1.5x, each further hit adds 0.5x; at hitcount 4
                // a 60 damage hit becomes 150.
                damage = (int)(damage * (1.5f + (FightSceneController._instance.hitcount - 2) * 0.5f));
            }
            // Integer division: Strength 300 takes 15 off the hit, and the result never goes below
            // 0 or above 200.
            damage = Mathf.Max(damage - role.Strength / 20, 0);
            if (damage >= 200)
            {
                damage = 200;
            }
            // The crit doubling comes after the 200 cap, so one hit can deal up to 400.
            if (playerstate.baoji)
            {
                damage *= 2;
            }
            //如果只是连招次数增加
            if (GameModel.gamemodel!=GameModelEnum.Training)
            {
                hp -= damage;
         }
               
            FightSceneController._instance.playerdamage += damage;
            hp = Mathf.Clamp(hp,0,maxhp);
            // In Tutorials the enemy cannot die: a hit that empties health leaves 100.
            if (GameModel.gamemodel==GameModelEnum.Tutorials&& hp==0)
            {
                hp = 100;
            }
            // Each hit outside rage adds 5 rage, so 20 counted hits reach 100, start rage and add
            // basestrength to the role's strength bonus.
            if (!ragestate)
            {
                rage += 5;
                rage = Mathf.Clamp(rage, 0, 100);
                if (rage == 100)
                {
                    ragestate = true;
                    role.otherstrength += role.basestrength;
                }
                RageBar.DOFillAmount(rage / 100f, 0.1f);
            }
     
            // Killing the running tweens first stops an older tween from pulling a bar back to a
            // stale value; healthbar2 follows more slowly as a trailing bar.
            hpbartweener.Kill(false);
            hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
            hpbartweener2.Kill(false);
            hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 2f);
            //当第一下击倒失神状态
            if (hp == 0)
            {
                StopDizzy();
                StopRage();
                enemyanim.anim.SetBool("Dead",true);
            }
            else
            {
                // While stunned, dizzybehittimes counts the hits left (3 from IFStunning); the
                // last one ends the stun early.
                if (stuning)
                {
                    dizzybehittimes--;
                    if (dizzybehittimes == 0)
                    {
                        stuning = false;
                        dizzybehittimes = -3;
                        enemyanim.PlayAnim(AnimParameter.KnockedToDizzy, false);
                    }
                }
                else
                {
                    // Outside a stun each hit moves the counter up toward 0, working off the -3
                    // set when a stun ends.
                    dizzybehittimes++;
                }
            }
    }
    }


    /// <summary>
    /// 是否陷入失神状态
    /// </summary>
    public void IFStunning()
    {
        bool if_stuning = false;
        //达到一定连击，击倒概率提升
        if (FightSceneController._instance.hitcount >= 3)
        {
            if (!stuning)
            {
                if (dizzybehittimes >= 0)
                {
                    if (Random.Range(0, 10) < 3)
                    {
                        if_stuning = true;
                    }
                }

            }
        }
        if (!stuning && if_stuning)
        {
            stuning = true;
            dizzybehittimes = 3;
            enemyanim.PlayAnim(AnimParameter.KnockedToDizzy, true);
            stuncount++;
            // Only the third stun in this fight counts toward achievement 1003; later stuns add
            // nothing more.
            if (stuncount == 3)
            {
                PlayerInfo.playerinfo.GetAchivementProgress(1003, 1);
            }
        }
    }
    /// <summary>
    /// Ends a stun at once and resets the timer and counter, as the timed and hit-counted endings
    /// do.
    /// </summary>
    public void StopDizzy()
    {
        enemyanim.PlayAnim(AnimParameter.KnockedToDizzy, false);
        stopdizzytimer = 5;
        stuning = false;
        dizzybehittimes = -3;
    }
    public int stuncount;
    /// <summary>
    /// Takes stamina off, clamps it at 0 and tweens the bar over 0.3 s.
    /// </summary>
    public void SubStamina(int s)
    {
        stamina -= s;
        stamina = Mathf.Clamp(stamina, 0, maxstamina);
        staminabar.DOFillAmount((stamina / maxstamina), 0.3f);
      
    }
    /// <summary>
    /// Marks the enemy alive again and adds health, then tweens both bars over 0.3 s.
    /// </summary>
    public void GetHealth(int health)
    {
        live = true;
        hp += health;
        hpbartweener.Kill(false);
        hpbartweener2.Kill(false);
        hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
        hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 0.3f);

    }
    /// <summary>
    /// Between rounds restores half of maxhp, capped at maxhp: with maxhp 2000 and hp 300, hp
    /// becomes 1300.
    /// </summary>
    public void NextGroundHp()
    {
        hp += maxhp/2;
        if (hp > maxhp)
        {
            hp = maxhp;
        }
        hpbartweener.Kill(false);
        hpbartweener2.Kill(false);
        hpbartweener = healthbar.DOFillAmount((float)hp / maxhp, 0.3f);
        hpbartweener2 = healthbar2.DOFillAmount((float)hp / maxhp, 0.3f);

    }
}
