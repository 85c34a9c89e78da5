/*
 * Shows one skill row in the gym skill list and handles buying or equipping that skill. Awake
 * resolves the skill from its id and fills the row. UpdateInfo hides the row while the skill is in
 * either equipped slot, and shows the select button for owned skills or the buy button otherwise.
 * Selecting opens the change-skill dialog, which refreshes this row when it closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示体育馆界面中skills滚动条中每一个技能的界面
/// </summary>
public class GymMenuSkillUI : MonoBehaviour
{
    // 技能ID
    public int id;
    //技能
    public SkillClass skill;
    //名字
    public Text NameText;
    //文本信息
    public Text Des;
    //价格
    public Text Price;
    //选择按钮rect,购买按钮rect
    public RectTransform SelectBtn;
    public RectTransform BuyBtn;
    public GymMenuChangeSkill changeskill;
    public Image selecybtn_img;
    public Sprite selectbtn_cn;
    //当前技能的图标
    public Image SkillIcon;

    private void Awake()
    {
        if (SellerioKit.IFEnglish==false)
        {
            selecybtn_img.sprite = selectbtn_cn;
        }

        skill = GameDataReader.skilldict[id];
        UpdateInfo();
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    public void UpdateInfo()
    {
        //如果玩家已经装备该技能，则隐藏当前技能的界面。否则显示。
        if (PlayerInfo.playerinfo.skill1id == id || PlayerInfo.playerinfo.skill2id == id)
        {
            // Deactivating the row takes it out of the list until a later UpdateInfo call turns it
            // back on.
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        SkillIcon.sprite = skill.Icon;
        NameText.text = skill.name;
        Des.text = skill.des;
        Price.text = skill.price.ToString();
        //如果获取了则选择按钮可以显示出来。如果没有获取则购买按钮显示。
        if (skill.got)
        {
            // The buttons are shown and hidden by scale, not by active state.
            SelectBtn.localScale = Vector3.one;
            BuyBtn.localScale = Vector3.zero;
        }
        else
        {
            SelectBtn.localScale = Vector3.zero;
            BuyBtn.localScale = Vector3.one;
        }
    }

    #region BtnMethod===========================================================

    /// <summary>
    /// 选中方法
    /// </summary>
    public void OnSelectBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        changeskill.Show(skill);
    }

    /// <summary>
    /// 购买方法,将该技能放入到玩家技能list中，扣除价钱，更新信息，保存，失败的话提示没有足够金币。
    /// </summary>
    public void OnBuyBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // A purchase marks the skill owned, adds it to the player's skill list and deducts the
        // price. It then refreshes the row, so the select button replaces the buy button.
        if (PlayerInfo.playerinfo.gold >= skill.price)
        {
            skill.got = true;
            PlayerInfo.playerinfo.skilllist.Add(skill);
            PlayerInfo.playerinfo.GetGold(-skill.price);
            UpdateInfo();
            GameDataReader.SaveRoleInfo();
        }
        else
        {
            CoinInadequate.ShowText(new Vector2(-222, -25));
        }
    }

    #endregion
}
