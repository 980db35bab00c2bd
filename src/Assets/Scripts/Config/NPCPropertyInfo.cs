/*
 * One Npcs row filled from XML attributes. getNPCPropertyInfo just forwards to
 * ReadConfigureInfo.ReadNpcInfo, so the table is read on the first lookup and an unknown id
 * returns null.
 */
using System.Xml.Serialization;

/// <summary>
/// 怪物、Boss 及天使基础属性配置（Config/Npcs）
/// Type: 0 普通怪物, 1 Boss；ResPath 为 Resources/RoleAnimations/ 下的文件夹
/// </summary>
public class NPCPropertyInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int Type { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public int Level { get; set; }
    [XmlAttribute] public string IconPath { get; set; }
    [XmlAttribute] public string ResPath { get; set; }
    [XmlAttribute] public int Health { get; set; }
    [XmlAttribute] public int AttackLevel { get; set; }
    [XmlAttribute] public int ProtectLevel { get; set; }
    /// <summary>
    /// Parts per ten thousand, so 1500 means 15 percent.
    /// </summary>
    [XmlAttribute] public int Crit { get; set; }            //万分比
    [XmlAttribute] public int Sidestep { get; set; }        //万分比
    [XmlAttribute] public int Energy { get; set; }
    [XmlAttribute] public float AtkTime { get; set; }
    /// <summary>
    /// For example, 5 gives 0.05 units per frame.
    /// </summary>
    [XmlAttribute] public float WalkSpeed { get; set; }     //除以 100 为每帧移动量
    [XmlAttribute] public int[] SkillIds { get; set; }      //[0] 普通攻击, [1] Boss 技能
    [XmlAttribute] public int DropId { get; set; }
    [XmlAttribute] public int BombTime { get; set; }        //自爆倒计时（秒），0 不自爆

    public static NPCPropertyInfo getNPCPropertyInfo(int id)
    {
        return ReadConfigureInfo.ReadNpcInfo(id);
    }
}
