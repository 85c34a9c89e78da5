/*
 * Runs the pre-fight menu, which is opened from either quick play or career mode. Show records
 * which one opened it, scales the panel in, and fills the panel from the player record through
 * UpdateInfo. The purchase buttons spend gold on health packs and batteries, or on raising their
 * caps once the stock is full, then save and refresh the same labels. The fight button loads the
 * fight scene in the mode that matches the recorded source. The back button or Escape hands the
 * close back to the menu that opened this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 出战菜单
/// </summary>
public class FightReadyMenu : MonoBehaviour
{
    // 可能是快速游戏或职业游戏
    public FightReadyMenuFrom from;
    /// <summary>
    /// Hidden by scaling it to zero rather than deactivating it, so Show can bring it back with
    /// scale one.
    /// </summary>
    public Transform FightBtn;

    public Text healthpack_count_text;
    public Text battery_count_text;

    public Text skill1text;
    public Text skill2text;

    public Image skill1Img;
    public Image skill2Img;

    // 图一为超能量药剂的加号，图二为典藏新作加强的新加的加号
    public GameObject[] ButCountBtns;
    /// <summary>
    /// Index 0 pairs with ButCountBtns[0] and index 1 with ButCountBtns[1]; UpdateInfo shows
    /// exactly one of each pair.
    /// </summary>
    public Text[] LevelUpBtns;

    /// <summary>
    /// Skill picker opened by the two skill buttons; OnBackBtnClick hides it together with this
    /// menu.
    /// </summary>
    public SelectSkillMenu selectskill;

    public Image fightBtn_img;
    public Sprite fightBtn_img_cn;

    // 是否正在显示中
    public bool showing=false;

    // 玩家数据
    private RoleInfoClass player = PlayerInfo.playerinfo;

    /// <summary>
    /// Runs once before any Show, so the Chinese fight button sprite is already in place whenever
    /// English is off.
    /// </summary>
    private void Awake()
    {
        if (SellerioKit.IFEnglish == false)
        {
            fightBtn_img.sprite = fightBtn_img_cn;
        }
    }

    /// <summary>
    /// 显示出战菜单
    /// </summary>
    /// <param name="f"></param>
    public void Show(FightReadyMenuFrom f)
    {
        // showing gates the Escape handling in Update, and from decides which scene
        // OnFightBtnClick loads and which menu OnBackBtnClick returns to.
        showing = true;
        from = f;
        // 放大显示菜单
        this.transform.DOScale(Vector3.one, 0.3f);

        // 如果是快速游戏则隐藏出击按钮，否则显示出击按钮
        switch (f)
        {
            case FightReadyMenuFrom.QuickPlay:
                FightBtn.localScale = Vector3.zero;
                break;
            default:
                FightBtn.localScale = Vector3.one;
                break;
        }

        // Refreshing here makes the counts and skills match the current player record each time
        // the menu opens.
        UpdateInfo();
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateInfo()
    {
        //设置玩家药剂信息
        healthpack_count_text.text = player.healpackcount + "/" + player.maxhealpackcount;
        battery_count_text.text = player.batterycount + "/" + player.maxbatterycount;

        // 设置当前技能
        skill1text.text = GameDataReader.skilldict[player.skill1id].name;
        skill2text.text = GameDataReader.skilldict[player.skill2id].name;
        skill1Img.sprite = GameDataReader.skilldict[player.skill1id].Icon;
        skill2Img.sprite = GameDataReader.skilldict[player.skill2id].Icon;

        // 隐藏或显示新增药剂与新作加强按钮
        ButCountBtns[0].SetActive(!(player.batterycount == player.maxbatterycount));
        LevelUpBtns[0].gameObject.SetActive(player.batterycount == player.maxbatterycount);
        ButCountBtns[1].SetActive(!(player.healpackcount == player.maxhealpackcount));
        LevelUpBtns[1].gameObject.SetActive(player.healpackcount == player.maxhealpackcount);
    }

    //===================================================================================

    #region 按钮方法==========================================================

    // 开始游戏按钮触发方法
    public void OnFightBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        // Any source other than QuickPlay and Career loads nothing.
        switch (from)
        {
            case FightReadyMenuFrom.QuickPlay:
                MainSceneController.LoadFightScene(GameModelEnum.Normal);
                break;

            case FightReadyMenuFrom.Career:
                MainSceneController.LoadFightScene(GameModelEnum.Career);
                break;
        }
    }

    // 返回按钮触发方法
    public void OnBackBtnClick()
    {
        // 赋值显示为false
        showing = false;
        //播放返回按钮声音
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // The opener is told to close first, then this panel shrinks and the skill picker is
        // hidden.
        switch (from)
        {
            case FightReadyMenuFrom.QuickPlay:
                MainMenuUIController._instance.HideReadyMenu();
                break;
            case FightReadyMenuFrom.Career:
                MainMenuUIController._instance.careermenu.HideMask();
                break;
        }
        // 缩小隐藏
        this.transform.DOScale(Vector3.zero, 0.3f);
        // 隐藏选择菜单
        selectskill.Hide();
    }

    /// <summary>
    /// 增加超能药剂按钮触发方法
    /// </summary>
    public void OnAddHealthPackCountBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        //如果健康药剂数量满了增加药剂的最大数量
        if (player.healpackcount == player.maxhealpackcount)
        {
            // Reached only when the stock is full: 1000 gold raises the cap by one, so 3/3 with
            // 1200 gold becomes 3/4 with 200 gold left.
            if (player.gold >= 1000)
            {
                player.maxhealpackcount++;
                player.GetGold(-1000);
            }
            else
            {
                CoinInadequate.ShowText(new Vector2(316, 3));
            }
        }
        else if (player.gold >= 50)
        {
            // Below the cap each pack costs 50, so 2/3 with 60 gold becomes 3/3 with 10 gold left.
            player.healpackcount++;
            player.GetGold(-50);
        }
        else
        {
            CoinInadequate.ShowText(new Vector2(316, 3));
        }
        // Saved and refreshed on every path, including when gold was short and nothing changed.
        GameDataReader.SaveRoleInfo();
        UpdateInfo();
    }

    /// <summary>
    /// 增加电池按钮触发方法
    /// </summary>
    public void OnAddBatteryCountBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // Same rules as health packs: a full stock spends 1000 on a cap raise, otherwise 50 buys
        // one battery.
        if (player.batterycount == player.maxbatterycount)
        {
            if (player.gold >= 1000)
            {
                player.maxbatterycount++;
                player.GetGold(-1000);
            }
            else
            {
                CoinInadequate.ShowText(new Vector2(316, 3));
            }
        }
        else if (player.gold >= 50)
        {
            player.batterycount++;
            player.GetGold(-50);
        }
        else
        {
            CoinInadequate.ShowText(new Vector2(316, 3));
        }
        GameDataReader.SaveRoleInfo();
        UpdateInfo();
    }

    /// <summary>
    /// 技能1按钮触发方法
    /// </summary>
    public void OnSkill1BtnClick()
    {
        // 技能按钮音效
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // 显示技能1
        selectskill.Show(true);
    }

    /// <summary>
    /// 技能2按钮触发方法
    /// </summary>
    public void OnSkill2BtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // false targets the second slot; OnSkill1BtnClick passes true for the first.
        selectskill.Show(false);
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
        if (showing)
        {
            // While the menu is showing, Escape acts like the back button and also closes the
            // choose-scene menu.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.OnBackBtnClick();
                MainMenuUIController._instance.HideChoosceneMenu();
            }
        }
    }
}
