/*
 * Drives the fight screen's HUD: it loads the player's two equipped skills, shows their icons, and
 * runs their cooldowns as radial mask fills. Skill buttons, the pause button and round-finish
 * display call into this singleton, and tutorial steps gate which buttons respond. Awake must run
 * before other scripts read _instance or the skill fields.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FightSceneUIController : MonoBehaviour
{
    public RoleInfoClass player;
    public Transform playercontroller;
    public Text HealthPackCountText;
    public Text BatteryCountText;

    public bool skill1ok = true;
    public bool skill2ok = true;
    public float skill1cd = 50;
    public float skill2cd = 50;
    public PlayerAnim playeranim;

    public Image skill1maskimage;
    public Image skill2maskimage;
    public Image skill1image;
    public Image skill2image;
    public SkillClass skill1;
    public SkillClass skill2;

   public static FightSceneUIController _instance;
    public RoundFinishUI roundfinash;
    public GameStatistics gamestatistics;
    public PauseMenu pausemenu;
    void Awake()
    {
        _instance = this;
        player = PlayerInfo.playerinfo;
        skill1 = GameDataReader.skilldict[PlayerInfo.playerinfo.skill1id];
        skill2 = GameDataReader.skilldict[PlayerInfo.playerinfo.skill2id];
        skill1cd = skill1.cdtime;
        skill2cd = skill2.cdtime;
        skill1image.sprite = skill1.Icon;
        skill1maskimage.sprite = skill1.Icon;
        skill2image.sprite = skill2.Icon;
        skill2maskimage.sprite = skill2.Icon;
        // Skills of type Other have no button: the button's parent object is switched off.
        if (skill1.skilltype==SkillType.Other)
        {
            skill1maskimage.transform.parent.gameObject.SetActive(false);
        }
        if (skill2.skilltype == SkillType.Other)
        {
            skill2maskimage.transform.parent.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Each frame takes deltaTime / cooldown off the mask fill, so a full mask empties in the
        // cooldown's seconds (50 s for a cooldown of 50), and only then is the skill ready again.
        if (skill1ok==false)
        {
            skill1maskimage.fillAmount -= Time.deltaTime / skill1cd;
            if (skill1maskimage.fillAmount<=0)
            {
                skill1ok = true;
            }
        }
        if (skill2ok == false)
        {
            skill2maskimage.fillAmount -= Time.deltaTime / skill2cd;
            if (skill2maskimage.fillAmount <= 0)
            {
                skill2ok = true;
            }
        }
    }
    void Start()
    {
        UpdateInfo();
    }
    public void UpdateInfo()
    {
        HealthPackCountText.text = player.healpackcount.ToString();
        BatteryCountText.text = player.batterycount.ToString();
    }
    public void OnSkill1BtnClick()
    {
        // No skills while the player is dizzy or the game is stopped.
        if (playeranim.GetAnimPlayState(AnimParameter.Dizzy) || FightSceneController.gamestop)
            return;
        if (GameModel.gamemodel==GameModelEnum.Tutorials)
        {
            // During the tutorial, skill buttons respond only at step 16 and from step 19 on.
            if (TuTorialsController.index<=15||(TuTorialsController.index >=17&& TuTorialsController.index <=18))
            {
                return;
            }
        }
        // Needs the skill ready and the player idle; a full mask starts the cooldown that Update
        // drains.
        if (skill1ok&&playeranim.GetAnimPlayState(AnimParameter.Idle))
        {
            playeranim.UseSkill(skill1);
            skill1maskimage.fillAmount = 1; 
            skill1ok = false;
        }
    }
    public void OnSkill2BtnClick()
    {
        if (playeranim.GetAnimPlayState(AnimParameter.Dizzy) || FightSceneController.gamestop)
            return;
        if (GameModel.gamemodel == GameModelEnum.Tutorials)
        {
            if (TuTorialsController.index <= 15 || (TuTorialsController.index >= 17 && TuTorialsController.index <= 18))
            {
                return;
            }
        }
        if (skill2ok && playeranim.GetAnimPlayState(AnimParameter.Idle))
        {
            if (GameModel.gamemodel == GameModelEnum.Tutorials)
            {
                // At tutorial step 16, using skill 2 moves the tutorial to its next step.
                if (TuTorialsController.index==16)
                {
                    TuTorialsController.AddIndex();
                }
            }
            playeranim.UseSkill(skill2);
            skill2maskimage.fillAmount = 1;
            skill2ok = false;
        }
    }
    public void ShowRoundFinash(int round)
    {
        roundfinash.gameObject.SetActive(true);
        roundfinash.Show(round);
    }

    /// <summary>
    /// Scaling to zero hides the controls while the object stays active.
    /// </summary>
    public void HidePlayerController()
    {
        playercontroller.localScale = Vector3.zero;
    }
    public void ShowPlayerController()
    {
        playercontroller.localScale = Vector3.one;
    }

    public void OnPauseBtnClick()
    {
        if (GameModel.gamemodel == GameModelEnum.Tutorials)
            return;
        pausemenu.Show();
    }
    /// <summary>
    /// Empty masks make Update mark any cooling skill ready on the next frame.
    /// </summary>
    public void ResetSkill()
    {
        skill1maskimage.fillAmount = 0;
        skill2maskimage.fillAmount = 0;
    }
}
