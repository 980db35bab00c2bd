/*
 * One Props row filled from XML attributes. BackpackItem builds icon paths from IconPath, Quality
 * and Type, and lights the suit effect when SuitId is above 0. It marks equipment as better when
 * its Worth beats the worn item with the same DecorationID.
 */
using System.Xml.Serialization;

/// <summary>
/// 道具配置（Config/Props）
/// Type: 0 图标带品质后缀的道具, 1 装备, 2 消耗品
/// DecorationID: 装备部位 1..6，7 为翅膀，0 不是装备
/// </summary>
public class PropInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public int Type { get; set; }
    [XmlAttribute] public int Quality { get; set; }
    [XmlAttribute] public int Level { get; set; }           //需求等级
    [XmlAttribute] public string IconPath { get; set; }
    [XmlAttribute] public string DropModle { get; set; }    //掉落物图片 Prefab/diao_luo/
    [XmlAttribute] public string Desc { get; set; }
    [XmlAttribute] public int DecorationID { get; set; }
    [XmlAttribute] public int SuitId { get; set; }
    [XmlAttribute] public int Worth { get; set; }           //战斗力
    [XmlAttribute] public int SellMoney { get; set; }
    [XmlAttribute] public int AttackLevel { get; set; }
    [XmlAttribute] public int ProtectLevel { get; set; }
    [XmlAttribute] public int Health { get; set; }
    [XmlAttribute] public int Crit { get; set; }
    [XmlAttribute] public int Sidestep { get; set; }
}
