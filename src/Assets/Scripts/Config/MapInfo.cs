using System.Xml.Serialization;

/// <summary>
/// 地图配置（Config/Maps），MapType 4 为 Boss 地图；Array 为地图块（MapItemInfo）id
/// </summary>
public class MapInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int MapType { get; set; }
    [XmlAttribute] public int[] Array { get; set; }
}
