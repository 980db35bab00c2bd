/*
 * One Waves row. Scalars and TriggerPositions come from attributes, while NpcIds, NpcNums and
 * NpcPositionX are lists of Batch elements that hold Id, Num or X children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 怪物波次（Config/Waves）：每个触发点一批怪物
/// NpcIds/NpcNums/NpcPositionX 的第 i 项对应 TriggerPositions[i]
/// </summary>
public class WaveInfo
{
    [XmlAttribute] public int Id { get; set; }
    /// <summary>
    /// MapLength 2.5 stands for 2.5 × 11.36 = 28.4.
    /// </summary>
    [XmlAttribute] public float MapLength { get; set; }     //以屏（11.36）为单位
    [XmlAttribute] public float[] TriggerPositions { get; set; }

    [XmlArrayItem("Batch", NestingLevel = 0)]
    [XmlArrayItem("Id", NestingLevel = 1)]
    public List<int[]> NpcIds { get; set; }

    [XmlArrayItem("Batch", NestingLevel = 0)]
    [XmlArrayItem("Num", NestingLevel = 1)]
    public List<int[]> NpcNums { get; set; }

    [XmlArrayItem("Batch", NestingLevel = 0)]
    [XmlArrayItem("X", NestingLevel = 1)]
    public List<float[]> NpcPositionX { get; set; }
}
