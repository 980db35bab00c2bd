/// <summary>
/// 天使音效 id（转成 int 传给 SoundInfo.getMusicName）
/// </summary>
public enum TheGameMusic
{
    angle_be_hurt_sound = 8,         //天使受伤
    angle_attack_skill_sound = 11,   //技能帧事件 "sound"
    angle_attack2_skill_sound = 12   //攻击命中判定
}
