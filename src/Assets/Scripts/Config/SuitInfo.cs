/*
 * One Suits row filled from XML attributes and fetched with ReadConfigureInfo.ReadSuitInfo. Each
 * XxxIds array is paired by index with its XxxAddNums, so TwoIds [1] with TwoAddNums [50] adds 50
 * attack.
 */
using System.Xml.Serialization;

/// <summary>
/// 套装配置（Config/Suits）
/// XxxIds 为属性序号 1..5（攻击、防御、血量、暴击、闪避），XxxAddNums 为对应加成
/// </summary>
public class SuitInfo
{
    [XmlAttribute] public int Id { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public int[] PropIds { get; set; }
    [XmlAttribute] public int[] TwoIds { get; set; }
    [XmlAttribute] public int[] TwoAddNums { get; set; }
    [XmlAttribute] public int[] FourIds { get; set; }
    [XmlAttribute] public int[] FourAddNums { get; set; }
    [XmlAttribute] public int[] SixIds { get; set; }
    [XmlAttribute] public int[] SixAddNums { get; set; }
}
