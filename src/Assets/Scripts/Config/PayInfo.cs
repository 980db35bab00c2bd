/*
 * getPayInfo reads the Pays table into payInfos on first use and returns the first row with a
 * matching Id, or null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 计费点（Config/Pays）
/// </summary>
public class PayInfo
{
    private static List<PayInfo> payInfos;

    [XmlAttribute] public int Id { get; set; }

    public static PayInfo getPayInfo(int payPoint)
    {
        return ReadConfigureInfo.loadTable(ref payInfos, "Pays").Find(row => row.Id == payPoint);
    }
}
