/*
 * One SkillDescs row filled from XML attributes and kept in the array ParserSkillDescInfo builds;
 * the class has no lookup of its own.
 */
using System.Xml.Serialization;

/// <summary>
/// 技能说明（Config/SkillDescs），Skill1_id 为进阶后的技能 id，0 表示不能进阶
/// </summary>
public class SkillDescInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public string Desc { get; set; }
    [XmlAttribute] public string HurtDesc { get; set; }
    [XmlAttribute] public int Energy { get; set; }
    [XmlAttribute] public float CdTime { get; set; }
    [XmlAttribute] public int Skill1_id { get; set; }
}
