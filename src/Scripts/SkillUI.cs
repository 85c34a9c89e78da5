/*
 * Shows one entry in the skill selection list. UpdateInfo fills in the name, description, icon and
 * price from a SkillClass and shows either the select button or the buy button. OnConfrimBtnClick
 * passes an owned skill back to its SelectSkillMenu, or buys an unowned one with gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUI : MonoBehaviour
{
    public Text NameText;
    public Text Des;
    public Text Price;
    public bool got;
    public SelectSkillMenu parent;
    public SkillClass skill;
    public Transform selectbtn, buybtn;
    public Image Icon;
    public Image SelectBtnImg;
    public Sprite SelectImg_cn;

    void Awake()
    {
        if (!SellerioKit.IFEnglish)
        {
            SelectBtnImg.sprite = SelectImg_cn;
        }
    }

    public void UpdateInfo(SkillClass skill,SelectSkillMenu parent)
    {
        this.skill = skill;
        this.parent = parent;
        this.got = skill.got;
        NameText.text = skill.name;
        Des.text = skill.des;
        Icon.sprite = skill.Icon;
        // Price is fetched from the buy button's child Text on every refresh, replacing any
        // reference assigned in the inspector.
        Price = buybtn.GetComponentInChildren<Text>();
        Price.text = skill.price.ToString();

        if (got)
        {
            selectbtn.localScale = Vector3.one;
            buybtn.localScale = Vector3.zero;
        }
        else
        {
            selectbtn.localScale = Vector3.zero;
            buybtn.localScale = Vector3.one;
        }
    }

    public void OnConfrimBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        if (got)
        {
            parent.OnSkillConfirmBtnClick(skill);
        }
        else
        {
            // A purchase marks the skill owned, adds it to the player's list, deducts the price,
            // refreshes this entry to the select button and saves. Without enough gold, a notice
            // is shown instead.
            if (PlayerInfo.playerinfo.gold >= skill.price)
            {
                skill.got = true;
                PlayerInfo.playerinfo.skilllist.Add(skill);
                PlayerInfo.playerinfo.GetGold(-skill.price);
                UpdateInfo(skill,parent);
                GameDataReader.SaveRoleInfo();
            }
            else
            {
                CoinInadequate.ShowText(new Vector2(480, 12));
            }
        }
    }
}
