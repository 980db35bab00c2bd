using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 读取 Resources/Config/ 下的配置表（XML），每张表第一次用到时读取
/// </summary>
public class ReadConfigureInfo
{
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
            if (angleSkillInfos == null)
            {
                ReadAngleSkillInfos();
            }
            return angleSkillInfos;
        }
    }

    /// <summary>
    /// 读一张表：Resources/Config/name 的 XML，根节点 ArrayOf + 行类名
    /// </summary>
    internal static List<T> readTable<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + name);
        XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
        using (StringReader reader = new StringReader(asset.text))
        {
            return (List<T>)serializer.Deserialize(reader);
        }
    }

    public static void ReadMusicName()
    {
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
        propInfos = readTable<PropInfo>("Props");
    }

    public static void ReadAngleSkillInfos()
    {
        angleSkillInfos = readTable<SkillInfo>("AngleSkills");
    }

    public static void ParserSkillDescInfo()
    {
        _skillDescInfos = readTable<SkillDescInfo>("SkillDescs").ToArray();
    }

    public static PropInfo getPropInfo(int propId)
    {
        if (propInfos == null)
        {
            ReadGamePropInfos();
        }
        for (int i = 0; i < propInfos.Count; i++)
        {
            if (propInfos[i].Id == propId)
            {
                return propInfos[i];
            }
        }
        return null;
    }

    public static SuitInfo ReadSuitInfo(int suitId)
    {
        if (suitInfos == null)
        {
            suitInfos = readTable<SuitInfo>("Suits");
        }
        for (int i = 0; i < suitInfos.Count; i++)
        {
            if (suitInfos[i].Id == suitId)
            {
                return suitInfos[i];
            }
        }
        return null;
    }

    public static NPCPropertyInfo ReadNpcInfo(int npcId)
    {
        if (npcInfos == null)
        {
            npcInfos = readTable<NPCPropertyInfo>("Npcs");
        }
        for (int i = 0; i < npcInfos.Count; i++)
        {
            if (npcInfos[i].Id == npcId)
            {
                return npcInfos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 怪物和 Boss 的技能
    /// </summary>
    public static SkillInfo ReadSkillInfo(int skillId)
    {
        if (skillInfos == null)
        {
            skillInfos = readTable<SkillInfo>("Skills");
        }
        for (int i = 0; i < skillInfos.Count; i++)
        {
            if (skillInfos[i].Id == skillId)
            {
                return skillInfos[i];
            }
        }
        return null;
    }

    public static BossAiInfo getBossAiInfo(int npcId)
    {
        if (bossAiInfos == null)
        {
            bossAiInfos = readTable<BossAiInfo>("BossAis");
        }
        for (int i = 0; i < bossAiInfos.Count; i++)
        {
            if (bossAiInfos[i].Id == npcId)
            {
                return bossAiInfos[i];
            }
        }
        return null;
    }

    public static LevelInfo ReadLevelInfo(int levelId)
    {
        if (levelInfos == null)
        {
            levelInfos = readTable<LevelInfo>("Levels");
        }
        for (int i = 0; i < levelInfos.Count; i++)
        {
            if (levelInfos[i].Id == levelId)
            {
                return levelInfos[i];
            }
        }
        return null;
    }

    public static MapInfo ReadMapInfo(int mapId)
    {
        if (mapInfos == null)
        {
            mapInfos = readTable<MapInfo>("Maps");
        }
        for (int i = 0; i < mapInfos.Count; i++)
        {
            if (mapInfos[i].Id == mapId)
            {
                return mapInfos[i];
            }
        }
        return null;
    }

    public static MapItemInfo ReadMapItemInfo(int mapItemId)
    {
        if (mapItemInfos == null)
        {
            mapItemInfos = readTable<MapItemInfo>("MapItems");
        }
        for (int i = 0; i < mapItemInfos.Count; i++)
        {
            if (mapItemInfos[i].Id == mapItemId)
            {
                return mapItemInfos[i];
            }
        }
        return null;
    }

    public static WaveInfo readWaveInfo(int waveId)
    {
        if (waveInfos == null)
        {
            waveInfos = readTable<WaveInfo>("Waves");
        }
        for (int i = 0; i < waveInfos.Count; i++)
        {
            if (waveInfos[i].Id == waveId)
            {
                return waveInfos[i];
            }
        }
        return null;
    }

    public static TaskInfo ReadTaskInfo(int taskId)
    {
        if (taskInfos == null)
        {
            taskInfos = readTable<TaskInfo>("Tasks");
        }
        for (int i = 0; i < taskInfos.Count; i++)
        {
            if (taskInfos[i].Id == taskId)
            {
                return taskInfos[i];
            }
        }
        return null;
    }

    public static DropPropInfo ReadDropInfo(int dropId)
    {
        if (dropInfos == null)
        {
            dropInfos = readTable<DropPropInfo>("Drops");
        }
        for (int i = 0; i < dropInfos.Count; i++)
        {
            if (dropInfos[i].Id == dropId)
            {
                return dropInfos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 按开启关卡取抽奖配置，type 1 金币抽奖，2 钻石抽奖
    /// </summary>
    public static LotteryInfo ReadLotteryInfo(int openLevelId, int type)
    {
        if (lotteryInfos == null)
        {
            lotteryInfos = readTable<LotteryInfo>("Lotteries");
        }
        LotteryInfo info = null;
        for (int i = 0; i < lotteryInfos.Count; i++)
        {
            if (lotteryInfos[i].Type == type && lotteryInfos[i].MinLevel <= openLevelId)
            {
                info = lotteryInfos[i];
            }
        }
        return info;
    }

    /// <summary>
    /// 升到 rank 阶需要的金币
    /// </summary>
    public static int getRoleUpNeed(int rank)
    {
        if (roleUpNeeds == null)
        {
            roleUpNeeds = readTable<RoleUpNeed>("RoleUpNeeds");
        }
        for (int i = 0; i < roleUpNeeds.Count; i++)
        {
            if (roleUpNeeds[i].Rank == rank)
            {
                return roleUpNeeds[i].Gold;
            }
        }
        return 0;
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
