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
        if (payInfos == null)
        {
            payInfos = ReadConfigureInfo.readTable<PayInfo>("Pays");
        }
        for (int i = 0; i < payInfos.Count; i++)
        {
            if (payInfos[i].Id == payPoint)
            {
                return payInfos[i];
            }
        }
        return null;
    }
}
