using System.Xml.Serialization;

/// <summary>
/// 关卡任务（Config/Tasks），Id 与关卡 id 相同
/// Type: 1 击杀 ObjectIDs 中的怪物, 2 移动距离, 4 释放 ObjectIDs 中的技能, 5 连击数,
///       6 积分, 8 伤害, 9 暴击次数, 10 坚持时间（秒）；Amounts 为各项目标
/// </summary>
public class TaskInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int Type { get; set; }
    [XmlAttribute] public string IconPath { get; set; }
    [XmlAttribute] public string Desc { get; set; }
    [XmlAttribute] public int[] ObjectIDs { get; set; }
    [XmlAttribute] public int[] Amounts { get; set; }
}
