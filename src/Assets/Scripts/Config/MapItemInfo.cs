using System.Xml.Serialization;

/// <summary>
/// 地图块配置（Config/MapItems），Scene 14 个图片编号：
/// 0-2 遮罩, 3-6 前景, 7 特殊前景, 8 Boss 前景, 9 地面, 10 未用, 11-12 中景, 13 中景2；0 为空
/// </summary>
public class MapItemInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public int[] Scene { get; set; }
}
