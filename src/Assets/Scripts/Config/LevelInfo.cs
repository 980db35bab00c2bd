/*
 * XmlSerializer fills one Levels row from its attributes. Array properties such as WaveIds,
 * MonsterIds, DropIds and DropPos are each read from a space-separated list inside a single
 * attribute.
 */
using System.Xml.Serialization;

/// <summary>
/// 关卡配置（Config/Levels），1..200 为地图关卡，1000 为金币关卡
/// DropIds/DropPos 为场景里摆放的道具及其位置（以屏为单位），没有时写 0
/// </summary>
public class LevelInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int MapId { get; set; }
    [XmlAttribute] public int TaskId { get; set; }
    [XmlAttribute] public int[] WaveIds { get; set; }
    [XmlAttribute] public int[] MonsterIds { get; set; }    //Boss 关卡第一个为 Boss
    [XmlAttribute] public int BossId { get; set; }
    [XmlAttribute] public int FightValue { get; set; }      //推荐战斗力
    [XmlAttribute] public int RewardGold { get; set; }
    [XmlAttribute] public int DropConfigureId { get; set; } //通关掉落，0 为无
    [XmlAttribute] public int[] DropIds { get; set; }
    [XmlAttribute] public float[] DropPos { get; set; }
}
