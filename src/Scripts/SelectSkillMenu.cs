/*
 * Fills the content list with one skillui_prefab instance for each entry of
 * GameDataReader.skilldict, leaving out the two skills the player has equipped, and hands each
 * SkillUI this menu, then scales the menu open. The slot flag that Show stores later decides, in
 * the confirm handler, whether skill1id or skill2id is overwritten. After that write, the role
 * info is saved, the ready menu is refreshed and this menu scales shut.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 出战菜单中选择技能1或技能2的菜单
/// </summary>
public class SelectSkillMenu : MonoBehaviour
{
    public FightReadyMenu fightreadymenu;
    public GameObject skillui_prefab;
    public Transform content;
    // true为技能1，false为技能2
    public bool firstskill;

    public void Show(bool firstskill)
    {
        this.firstskill = firstskill;
        ToolKits.ClearChild(content);
        RoleInfoClass player = PlayerInfo.playerinfo;
        foreach (SkillClass skill in GameDataReader.skilldict.Values)
        {
            // 已装备的技能不显示
            if (skill.id != player.skill1id && skill.id != player.skill2id)
            {
                GameObject go = Instantiate(skillui_prefab, content);
                go.GetComponent<SkillUI>().UpdateInfo(skill, this);
            }
        }
        transform.DOScale(Vector3.one, 0.3f);
    }

    public void Hide()
    {
        transform.DOScale(Vector3.zero, 0.3f);
    }

    public void OnSkillConfirmBtnClick(SkillClass skill)
    {
        if (firstskill)
        {
            PlayerInfo.playerinfo.skill1id = skill.id;
        }
        else
        {
            PlayerInfo.playerinfo.skill2id = skill.id;
        }
        GameDataReader.SaveRoleInfo();
        fightreadymenu.UpdateInfo();
        Hide();
    }
}
