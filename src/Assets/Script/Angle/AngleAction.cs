/// <summary>
/// 天使动作，值等于 AngleManager.armatureNames 中的下标
/// </summary>
public enum AngleAction
{
    /// <summary>
    /// Each right-facing value is its left-facing twin plus 10, e.g. angle_hit_l is 2 and
    /// angle_hit_r is 12.
    /// </summary>
    angle_stand_l = 0,
    angle_Walk_l = 1,
    angle_hit_l = 2,
    angle_die_l = 3,
    angle_atk_1_l = 4,
    angle_atk_6_l = 9,
    angle_stand_r = 10,
    angle_Walk_r = 11,
    angle_hit_r = 12,
    angle_die_r = 13,
    angle_atk_1_r = 14,
    angle_atk_6_r = 19
}
