/// <summary>
/// Skill kinds; PlayerAnim.UseSkill acts only on Action and Buff.
/// </summary>
public enum SkillType
{
    Action, Buff, Other
}
