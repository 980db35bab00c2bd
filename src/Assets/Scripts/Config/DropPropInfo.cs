/*
 * XmlSerializer maps each Drops row. Id and each DropPropItem's fields come from attributes,
 * NormalDrops comes from Drop children, and MutexPorps comes from Group elements that each hold
 * Drop children, read as one array per group.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 掉落配置（Config/Drops），概率为万分比
/// NormalDrops 依次判定，第一个命中的掉落；MutexPorps 每组累加概率，每组最多掉一个
/// </summary>
public class DropPropInfo
{
    [XmlAttribute] public int Id { get; set; }

    [XmlArrayItem("Drop")]
    public DropPropItem[] NormalDrops { get; set; }

    [XmlArrayItem("Group", NestingLevel = 0)]
    [XmlArrayItem("Drop", NestingLevel = 1)]
    public List<DropPropItem[]> MutexPorps { get; set; }
}

/// <summary>
/// 一项掉落：道具 id、概率（万分比）、数量
/// </summary>
public class DropPropItem
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int DropProbability { get; set; }
    [XmlAttribute] public int DropNum { get; set; }
}
