/*
 * One skill row filled from XML attributes. ReadConfigureInfo keeps Skills and AngleSkills in
 * separate caches, so the same id can exist in both tables. Range is read as a space-separated
 * pair.
 */
using System.Xml.Serialization;

/// <summary>
/// 技能配置：天使技能（Config/AngleSkills）与怪物技能（Config/Skills）
/// Range 为 [最近, 最远] 攻击距离
/// </summary>
public class SkillInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public int Level { get; set; }           //开启关卡
    [XmlAttribute] public float CDTime { get; set; }
    [XmlAttribute] public int ConsumeEnergy { get; set; }
    [XmlAttribute] public int ProduceEnergy { get; set; }
    [XmlAttribute] public float HurtRatio { get; set; }
    [XmlAttribute] public float[] Range { get; set; }
}
