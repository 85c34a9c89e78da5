//Animator的参数与状态名（ToString()使用），1-6为六种出拳
public enum AnimParameter
{
    Idle = 0,
    L_Hook = 1,
    L_Jab = 2,
    L_Uppercut = 3,
    R_Hook = 4,
    R_Jab = 5,
    R_Uppercut = 6,
    /// <summary>
    /// PlayerAnim.PlayAnim sets Defence and KnockedToDizzy as bools and fires the knocked and KD
    /// values as triggers.
    /// </summary>
    Defence,
    Dizzy,
    KnockedToDizzy,
    Knocked_Back,
    Knocked_Left,
    Knocked_Rgitht,
    Knocked_Def_L,
    Knocked_Def_R,
    KD_Back,
    KD_Left,
    KD_Right,
    Knocked_Left_Self,
    Knocked_Rgitht_Self,
    Knocked_Back_Self,
    LSway,
    RSway,
    Skill1
}
