/*
 * Pops up a dialog for putting a chosen skill into one of the player's two equipped slots. Show
 * stores the skill, unhides the root, and animates the panel in while the backdrop darkens;
 * UpdateInfo fills both slots from the player record. Each slot button writes the stored skill's
 * id into its slot, saves, and hides the dialog. Hide refreshes every listed skill row so the list
 * matches the new loadout.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 体育馆技能界面切换技能的界面类
/// </summary>
public class GymMenuChangeSkill : MonoBehaviour
{
    //遮罩层
    public Image backimage;
    // 当前选中的skills
    public SkillClass skill;
    // 显示此界面的rect
    public RectTransform rect;
    //两个skills name.
    public Text Skill1Name;
    public Text Skill2Name;
    //两个skills icon.
    public Image Skill1Img;
    public Image Skill2Img;
    //用于访问下面所有的UI类，并更新情况
    public List<GymMenuSkillUI> skilluilist;
    public Text TitleDes;    

    private void Awake()
    {
        if (SellerioKit.IFEnglish==true)
        {
            TitleDes.text = "Replace currently equipped skills";
        }
        else
        {
            TitleDes.text = "替换当前技能";
        }
    }

    /// <summary>
    /// 显示方法
    /// </summary>
    /// <param name="skill_"></param>
    public void Show(SkillClass skill_)
    {
        skill = skill_;
        //背景透明度为0，结束时更改为0.8
        backimage.color = new Color(0, 0, 0, 0);
        //界面放大为标准大小(1,1,1)
        this.transform.localScale = Vector3.one;
        //再（0.3s）将rect放大为原有尺寸。
        rect.DOScale( Vector3.one, 0.3f);
        backimage.DOColor(new Color(0, 0, 0, 0.8f), 0.3f);
        UpdateInfo();
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    public void UpdateInfo()
    {
        Skill1Img.sprite = GameDataReader.skilldict[PlayerInfo.playerinfo.skill1id].Icon;
        Skill2Img.sprite = GameDataReader.skilldict[PlayerInfo.playerinfo.skill2id].Icon;
        Skill1Name.text = GameDataReader.skilldict[PlayerInfo.playerinfo.skill1id].name;
        Skill2Name.text = GameDataReader.skilldict[PlayerInfo.playerinfo.skill2id].name;
    }

    #region BtnMethod=============================================================

    /// <summary>
    /// 选中skill1后替换的方法
    /// </summary>
    public void SkillBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // Overwrites the first slot; the id it held is dropped from the loadout.
        PlayerInfo.playerinfo.skill1id = skill.id;
        GameDataReader.SaveRoleInfo();
        this.Hide();
    }

    /// <summary>
    /// 选中skill2后替换的方法
    /// </summary>
    public void Skill2BtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        PlayerInfo.playerinfo.skill2id = skill.id;
        GameDataReader.SaveRoleInfo();
        this.Hide();
    }

    #endregion

    /// <summary>
    /// 隐藏掉这里的滚动界面
    /// </summary>
    public void Hide()
    {
        for(int i=0; i < skilluilist.Count;i++)
        {
            skilluilist[i].UpdateInfo();
        }

        //总的rect页面（0.3s）缩小到消失。
        rect.DOScale(Vector3.zero,0.3f);
        // 同时里面遮罩层设置为0透明，结束后关闭当前界面。
        backimage.DOColor(new Color(0, 0, 0, 0), 0.3f).OnComplete(() => {
            // The root collapses only after the backdrop fade finishes, so the dialog stays up for
            // the full 0.3 seconds.
            this.transform.localScale = Vector3.zero;
        });
    }

}
