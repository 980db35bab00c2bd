/*
 * Loads XML tables from Resources/Config into static lists and answers lookups by id. loadTable
 * fills a cache field through ref on first use, and the getters search it with List.Find, which
 * gives the first matching row or null. ReadGamePropInfos and ReadAngleSkillInfos reread their
 * table at once and replace the cache the getters use. Music rows are copied into SoundInfo
 * objects rather than kept as read.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 读取 Resources/Config/ 下的配置表（XML），每张表第一次用到时读取
/// </summary>
public class ReadConfigureInfo
{
    /// <summary>
    /// Each cache stays null until its table is first read, then lives for the rest of the process.
    /// </summary>
    private static List<SoundInfo> musicInfos;
    private static List<SkillInfo> angleSkillInfos;
    private static List<PropInfo> propInfos;
    private static List<SuitInfo> suitInfos;
    private static List<NPCPropertyInfo> npcInfos;
    private static List<SkillInfo> skillInfos;
    private static List<BossAiInfo> bossAiInfos;
    private static List<LevelInfo> levelInfos;
    private static List<MapInfo> mapInfos;
    private static List<MapItemInfo> mapItemInfos;
    private static List<WaveInfo> waveInfos;
    private static List<TaskInfo> taskInfos;
    private static List<DropPropInfo> dropInfos;
    private static List<LotteryInfo> lotteryInfos;
    private static List<RoleUpNeed> roleUpNeeds;

    /// <summary>
    /// 技能说明，ParserSkillDescInfo 读取
    /// </summary>
    public static SkillDescInfo[] _skillDescInfos;

    /// <summary>
    /// 音乐音效名（Resources 路径），SoundInfo.getMusicName 按 id 查找
    /// </summary>
    public static List<SoundInfo> _musicInfo
    {
        get
        {
            if (musicInfos == null)
            {
                ReadMusicName();
            }
            return musicInfos;
        }
    }

    /// <summary>
    /// 天使的 13 个技能，按 id 排列：200001..200006 普通攻击，200011..200019 技能
    /// </summary>
    public static List<SkillInfo> angleSkills
    {
        get
        {
            // Shares angleSkillInfos with ReadAngleSkillInfos, so whichever runs first fills it.
            return loadTable(ref angleSkillInfos, "AngleSkills");
        }
    }

    /// <summary>
    /// 读一张表：Resources/Config/name 的 XML，根节点 ArrayOf + 行类名
    /// </summary>
    internal static List<T> readTable<T>(string name)
    {
        // Resources.Load returns null for a missing file, so asset.text then throws a
        // NullReferenceException.
        TextAsset asset = Resources.Load<TextAsset>("Config/" + name);
        // XmlSerializer for List<T> expects a root such as ArrayOfPropInfo holding PropInfo
        // elements; a nested row class like MusicRow gives ArrayOfMusicRow.
        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        using (StringReader reader = new StringReader(asset.text))
        {
            return (List<T>)serializer.Deserialize(reader);
        }
    }

    public static void ReadMusicName()
    {
        // Rows are copied into new SoundInfo objects, so the MusicRow instances are dropped after
        // this.
        List<MusicRow> rows = readTable<MusicRow>("Musics");
        musicInfos = new List<SoundInfo>();
        for (int i = 0; i < rows.Count; i++)
        {
            SoundInfo info = new SoundInfo();
            info.Id = rows[i].Id;
            info.Name = rows[i].Name;
            musicInfos.Add(info);
        }
    }

    public static void ReadGamePropInfos()
    {
        // Assigns unconditionally, so calling it again rereads the file.
        propInfos = readTable<PropInfo>("Props");
    }

    public static void ReadAngleSkillInfos()
    {
        angleSkillInfos = readTable<SkillInfo>("AngleSkills");
    }

    public static void ParserSkillDescInfo()
    {
        // No list cache exists for this table; the array is the only store and stays null until
        // this runs.
        _skillDescInfos = readTable<SkillDescInfo>("SkillDescs").ToArray();
    }

    /// <summary>
    /// 表第一次用到时读取
    /// </summary>
    internal static List<T> loadTable<T>(ref List<T> rows, string name)
    {
        // An empty table is an empty list, not null, so it is not read again.
        if (rows == null)
        {
            rows = readTable<T>(name);
        }
        return rows;
    }

    public static PropInfo getPropInfo(int propId)
    {
        // With duplicate ids, only the first row is ever returned.
        return loadTable(ref propInfos, "Props").Find(row => row.Id == propId);
    }

    public static SuitInfo ReadSuitInfo(int suitId)
    {
        return loadTable(ref suitInfos, "Suits").Find(row => row.Id == suitId);
    }

    public static NPCPropertyInfo ReadNpcInfo(int npcId)
    {
        return loadTable(ref npcInfos, "Npcs").Find(row => row.Id == npcId);
    }

    /// <summary>
    /// 怪物和 Boss 的技能
    /// </summary>
    public static SkillInfo ReadSkillInfo(int skillId)
    {
        return loadTable(ref skillInfos, "Skills").Find(row => row.Id == skillId);
    }

    public static BossAiInfo getBossAiInfo(int npcId)
    {
        return loadTable(ref bossAiInfos, "BossAis").Find(row => row.Id == npcId);
    }

    public static LevelInfo ReadLevelInfo(int levelId)
    {
        return loadTable(ref levelInfos, "Levels").Find(row => row.Id == levelId);
    }

    public static MapInfo ReadMapInfo(int mapId)
    {
        return loadTable(ref mapInfos, "Maps").Find(row => row.Id == mapId);
    }

    public static MapItemInfo ReadMapItemInfo(int mapItemId)
    {
        return loadTable(ref mapItemInfos, "MapItems").Find(row => row.Id == mapItemId);
    }

    public static WaveInfo readWaveInfo(int waveId)
    {
        return loadTable(ref waveInfos, "Waves").Find(row => row.Id == waveId);
    }

    public static TaskInfo ReadTaskInfo(int taskId)
    {
        return loadTable(ref taskInfos, "Tasks").Find(row => row.Id == taskId);
    }

    public static DropPropInfo ReadDropInfo(int dropId)
    {
        return loadTable(ref dropInfos, "Drops").Find(row => row.Id == dropId);
    }

    /// <summary>
    /// 按开启关卡取抽奖配置，type 1 金币抽奖，2 钻石抽奖（取满足条件的最后一行）
    /// </summary>
    public static LotteryInfo ReadLotteryInfo(int openLevelId, int type)
    {
        // FindLast relies on table order. Type 1 rows with MinLevel 1, 10 and 30, in that order,
        // and openLevelId 15 give the MinLevel 10 row; no match gives null.
        return loadTable(ref lotteryInfos, "Lotteries").FindLast(row => row.Type == type && row.MinLevel <= openLevelId);
    }

    /// <summary>
    /// 升到 rank 阶需要的金币
    /// </summary>
    public static int getRoleUpNeed(int rank)
    {
        RoleUpNeed need = loadTable(ref roleUpNeeds, "RoleUpNeeds").Find(row => row.Rank == rank);
        // A rank missing from the table costs 0 gold.
        return need == null ? 0 : need.Gold;
    }

    /// <summary>
    /// 音乐表的一行
    /// </summary>
    public class MusicRow
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }

    /// <summary>
    /// 升阶表的一行
    /// </summary>
    public class RoleUpNeed
    {
        [XmlAttribute] public int Rank { get; set; }
        [XmlAttribute] public int Gold { get; set; }
    }
}
