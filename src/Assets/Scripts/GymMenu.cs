/*
 * Drives the gym panel, which has five tabs: three attribute tabs that share one panel, a training
 * tab and a skill tab. Show restores the colours that Hide faded out, returns to the first tab,
 * and fills the attribute bar and cost from the player record. OnBtnClick swaps the tab button
 * sprites and slides panels in from the left and out to the right. The plus button spends the
 * displayed cost to raise the selected attribute by one, then saves. Show relies on Start having
 * set the player reference.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 五个界面的切换类
/// </summary>
public class GymMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so Show and the button handlers must not run before Start.
    /// </summary>
    private RoleInfoClass player;
    /// <summary>
    /// Indexed by GymMenuSelectState value; UIAdapt overwrites these with the Chinese sprites when
    /// English is off.
    /// </summary>
    public Sprite[] SelectSprites;
    public Sprite[] UnSelectSprites;

    public Sprite[] SelectSprites_cn;
    public Sprite[] UnSelectSprites_cn;

    //玩家选择的界面状态
    public GymMenuSelectState selectState;

    // 五个按钮图片
    public Image[] BtnImages;
    // 左上角显示的玩家姓名
    public Text playername;

    // 中间切换能力界面的能力条
    public Image AttributeBar;
    public Text AttributeText;

    //提升能力,从属性界面，多样性界面
    private int costgold;

    // 五个切换的界面The first three is attribute menu
    public RectTransform AttributeMenu;
    public RectTransform TrainMenu;
    public RectTransform SkillMenu;
    public RectTransform skillcontent;

    // 体育馆界面显示扣除金币的效果
    public List<SubGoldUIEffect> subgoldeffects;
    // 花费的金币数量
    public Text costgoldtext;

    //所有界面的图片与文字
    public Image[] images;
    public Text[] texts;

    private void Awake()
    {
        images = this.GetComponentsInChildren<Image>();
        texts = this.GetComponentsInChildren<Text>();
        // Starting on Strength means the first Show's OnBtnClick(0) sees no tab change and slides
        // nothing.
        selectState = GymMenuSelectState.Strength;
        UIAdapt();
    }

    private void Start()
    {
        player = PlayerInfo.playerinfo;
    }

    /// <summary>
    /// 从世界地图展开的方法
    /// </summary>
    public void Show()
    {
        //"BtnMask","BuyBtn"两个的保持原有透明度，其他全部变为不透明，底色覆盖层0.1。
        for (int i = 0; i < images.Length; ++i)
        {
            // BtnMask and BuyBtn keep their own colours. SkillUI gets white at 0.1 alpha,
            // ButtonMenu opaque black, and everything else opaque white.
            if (!images[i].name.Equals("BtnMask") && !images[i].name.Equals("BuyBtn"))
            {
                if (images[i].name.Equals("SkillUI"))
                {
                    images[i].color = new Color(1, 1, 1, 0.1f);
                }
                else if (images[i].name.Equals("ButtonMenu"))
                {
                    images[i].color = new Color(0,0,0,1);
                }
                else
                {
                    images[i].color = Color.white;
                }
            }
        }
        // 所有文字变为不透明
        for (int i = 0; i < texts.Length; ++i)
        {
            texts[i].color = Color.white;
        }
        //skills text 选中即变为黄色。
        texts[2].color = new Color(0.9176f, 0.83137f, 0.26274f, 1f);

        //Show面板方法
        this.transform.DOScale(Vector3.one, 0.3f);
        //执行按钮方法初始化
        OnBtnClick(0);
        //更新属性面板界面
        UpdateInfo();

        playername.text = player.name;
    }

    /// <summary>
    /// 隐藏界面方法
    /// </summary>
    public void Hide()
    {
        //"BuyBtn"保持不透明
        for (int i = 0; i < images.Length; ++i)
        {
            // Everything except BuyBtn fades to clear while the panel grows to 1.1; the root is
            // then collapsed to zero.
            if (!images[i].name.Equals("BuyBtn"))
            {
                images[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
            }
        }
        for (int i = 0; i < texts.Length; ++i)
        {
            texts[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        this.transform.DOScale(Vector3.one*1.1f, 0.3f).OnComplete(()=> {
            //执行完以后隐藏界面
            this.transform.localScale = Vector3.zero;
        });
    }

    /// <summary>
    /// 更新属性面板的方法
    /// </summary>
    public void UpdateInfo()
    {
        switch (selectState)
        {
            //Attribute面板中显示的为当前五项属性的百分比提升情况
            case GymMenuSelectState.Strength:
                // The bar fills as the attribute out of 100, so a value of 75 fills three
                // quarters.
                AttributeBar.DOFillAmount(player.basestrength / 100f, 0.3f);
                AttributeText.text = player.basestrength+"%" ;
                //如果已达100%，则花费为0金币。
                if (player.basestrength==100)
                {
                    costgold = 0;
                }
                else
                {
                    // Each point above 59 adds 100 to a base of 200: 60 costs 300, 75 costs 1800
                    // and 99 costs 4200.
                    costgold = 200 + (player.basestrength - 59) * 100;
                }
                break;

            case GymMenuSelectState.Stamina:
                AttributeBar.DOFillAmount(player.basestamina / 100f, 0.3f);
                AttributeText.text = player.basestamina+"%" ;
                if (player.basestamina==100)
                {
                    costgold = 0;
                }
                else
                {
                    costgold = 200 + (player.basestamina - 59) * 100;
                }
                break;

            case GymMenuSelectState.Health:
                AttributeBar.DOFillAmount(player.basehealth / 100f, 0.3f);
                AttributeText.text = player.basehealth + "%";
                if (player.basehealth == 100)
                {
                    costgold = 0;
                }
                else
                {
                    costgold = 200 + (player.basehealth - 59) * 100;
                }
                break;

            // Train and Skill leave costgold unchanged, so the cost text keeps the value from the
            // last attribute tab.
            case GymMenuSelectState.Train:
                break;

            case GymMenuSelectState.Skill:
                break;
        }
        costgoldtext.text = costgold.ToString();
    }

    #region BtnMethod=======================================================================

    /// <summary>
    /// 设置界面按钮执行方法
    /// </summary>
    /// <param name="i"></param>
    public void OnBtnClick(int i)
    {
        //声音
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // The old tab button is set unselected before the new one is set selected, so clicking the
        // current tab leaves it selected.
        BtnImages[(int)selectState].sprite = UnSelectSprites[(int)selectState];
        BtnImages[i].sprite = SelectSprites[i];

        if((int)selectState != i)
        {
            // Indices 0 to 2 share AttributeMenu, so moving between them only updates the bar and
            // cost. The panel slides only when coming from Train or Skill.
            if (i<=2)
            {
                if ((int)selectState>2)
                {
                    //隐藏菜单
                    HideMenu(selectState);
                    // A panel that is not at its resting position is first snapped to the
                    // off-screen start on the left, so it slides in from that side.
                    if (AttributeMenu.anchoredPosition != new Vector2(-36.68878f, 0f))
                    {
                        AttributeMenu.anchoredPosition = new Vector2(-706.81f,0);
                    }
                    AttributeMenu.DOAnchorPos(new Vector2(-36.68878f, 0f), 0.3f);
                }
            }
            else if(i==3)
            {
                // 隐藏菜单
                HideMenu(selectState);
                if (TrainMenu.anchoredPosition != new Vector2(-36.68878f, 0f))
                {
                    TrainMenu.anchoredPosition = new Vector2(-706.81f, 0);
                }
                TrainMenu.DOAnchorPos(new Vector2(-36.68878f, 0f), 0.3f);
            }
            else
            {
                // 隐藏菜单
                HideMenu(selectState);
                // The skill list is scrolled back to the top, and this panel rests at (0, -0.5)
                // instead of the resting position the other panels use.
                skillcontent.anchoredPosition = Vector2.zero;
                if (SkillMenu.anchoredPosition != new Vector2(-36.68878f, 0f))
                {
                    SkillMenu.anchoredPosition = new Vector2(-706.81f, 0);
                }
                SkillMenu.DOAnchorPos( new Vector2(0f, -0.5f), 0.3f);
            }

            // Recorded only after the old panel was hidden, because HideMenu needs the previous
            // state.
            selectState = (GymMenuSelectState)i;
        }

        UpdateInfo();

    }

    /// <summary>
    /// 菜单导航的隐藏面板方法
    /// </summary>
    /// <param name="state"></param>
    public void HideMenu(GymMenuSelectState state)
    {
        // Every panel leaves by sliding to x = 710, the opposite side from where OnBtnClick brings
        // it in.
        switch (state)
        {
            case GymMenuSelectState.Strength:
            case GymMenuSelectState.Stamina:
            case GymMenuSelectState.Health:
                AttributeMenu.DOAnchorPos(new Vector2(710f, 0), 0.3f);
                break;
            case GymMenuSelectState.Train:
                TrainMenu.DOAnchorPos(new Vector2(710, 0), 0.3f);
                break;
            case GymMenuSelectState.Skill:
                SkillMenu.DOAnchorPos(new Vector2(710f, 0), 0.3f);
                break;
        }
    }

    /// <summary>
    /// "+"按钮执行方法
    /// </summary>
    public void OnPlusBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // A costgold of 0 does nothing and shows no warning. With 1800 due and 2000 gold, 1800 is
        // spent, the attribute goes from 75 to 76, and the next cost becomes 1900.
        if(costgold!=0 && player.gold >= costgold)
        {
            player.GetGold(-costgold);
            switch (selectState)
            {
                case GymMenuSelectState.Strength:
                    player.basestrength += 1;
                    break;
                case GymMenuSelectState.Stamina:
                    player.basestamina += 1;
                    break;
                case GymMenuSelectState.Health:
                    player.basehealth += 1;
                    break;
            }
            ShowSubGoldEffect(costgold);
            GameDataReader.SaveRoleInfo();
        }
        else if (costgold != 0)
        {
            CoinInadequate.ShowText(new Vector2(316, 3));
        }
        // Recomputes costgold from the new value, ready for the next click.
        UpdateInfo();
    }

    /// <summary>
    /// "-"按钮执行方法
    /// </summary>
    public void OnSubBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

    }

    #endregion

    /// <summary>
    /// 体育馆界面显示扣除金币的效果
    /// </summary>
    /// <param name="goldvalue"></param>
    public void ShowSubGoldEffect(int goldvalue)
    {
        // Only the first entry with active set is restarted; if no entry has it set, nothing
        // shows.
        for (int i = 0; i < subgoldeffects.Count; ++i)
        {
            if (subgoldeffects[i].active)
            {
                subgoldeffects[i].ReStart(goldvalue);
                break;
            }
        }
    }

    public void UIAdapt()
    {
        float ratio = SellerioKit.Ratio;
        // A screen ratio of 2.0 or more moves the whole panel to a fixed offset.
        if (ratio >= 2.0f)
        {
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(-371.75f, -37f);
        }
        if(SellerioKit.IFEnglish==false)
        {
            // The copies are made in place, so later OnBtnClick calls use the Chinese sprites.
            // BtnImages and both Chinese arrays must be at least as long as SelectSprites.
            for (int i = 0; i < SelectSprites.Length; ++i)
            {
                BtnImages[i].sprite = UnSelectSprites_cn[i];
                SelectSprites[i] = SelectSprites_cn[i];
                UnSelectSprites[i] = UnSelectSprites_cn[i];
            }
        }
    }
}
