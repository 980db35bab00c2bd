using System.Xml.Serialization;

/// <summary>
/// 抽奖配置（Config/Lotteries）：Type 1 金币抽奖, 2 钻石抽奖；MinLevel 起用的开启关卡
/// DropId 普通掉落, SpcailId 钻石抽奖最后一个的掉落, ShowIds 金币抽奖展示的道具
/// </summary>
public class LotteryInfo
{
    [XmlAttribute] public int Type { get; set; }
    [XmlAttribute] public int MinLevel { get; set; }
    [XmlAttribute] public int DropId { get; set; }
    [XmlAttribute] public int SpcailId { get; set; }
    [XmlAttribute] public int[] ShowIds { get; set; }
}
