using System.Xml.Serialization;

/// <summary>
/// Boss AI（Config/BossAis），Id 为 Boss 的 npc id
/// Step1..4 按血量阶段：[普通攻击次数, 技能次数]
/// </summary>
public class BossAiInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int[] Step1 { get; set; }
    [XmlAttribute] public int[] Step2 { get; set; }
    [XmlAttribute] public int[] Step3 { get; set; }
    [XmlAttribute] public int[] Step4 { get; set; }
}
