using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡进入弹框(EnterTip)：显示关卡信息，开始按钮消耗体力进入战斗
/// </summary>
public class EnterManager : MonoBehaviour
{
    public Text levelName;          //关卡名称
    public Text fightValue;         //推荐战力
    public Image taskIcon;          //任务图标
    public Text taskDesc;           //任务描述
    public Text rewardGold;         //金币奖励
    public Image[] dropIcons;       //掉落道具图标
    public Image[] dropQualitys;    //掉落道具品质框
    public Image[] dropBgs;         //掉落道具底图

    private int levelId;
    private LevelInfo levelInfo;
    private bool onClick = false;

    /// <summary>
    /// 初始化关卡信息
    /// </summary>
    /// <param name="levelId">地图上的关卡编号</param>
    public void initInfo(int levelId)
    {
        this.levelId = levelId;
        onClick = false;
        //关卡7是金币关卡，战斗读取的是关卡1000的数据
        if (levelId.Equals(7))
        {
            levelInfo = ReadConfigureInfo.ReadLevelInfo(1000);
        }
        else
        {
            levelInfo = ReadConfigureInfo.ReadLevelInfo(levelId);
        }
        levelName.text = "第" + levelId + "关";
        fightValue.text = "推荐战力:" + levelInfo.FightValue;
        if (AngleInfo.Angle.Effective < levelInfo.FightValue)
        {
            fightValue.color = ColorUtil._red;
        }
        else
        {
            fightValue.color = ColorUtil._waite;
        }
        TaskInfo taskInfo = ReadConfigureInfo.ReadTaskInfo(levelInfo.Id);
        taskIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/" + taskInfo.IconPath).sprite;
        taskDesc.text = taskInfo.Desc;
        rewardGold.text = levelInfo.RewardGold + "";
        initDropInfo();
    }

    //显示关卡可能掉落的道具
    private void initDropInfo()
    {
        List<int> dropIds = new List<int>();
        if (levelInfo.DropConfigureId != 0)
        {
            DropPropInfo dropInfo = ReadConfigureInfo.ReadDropInfo(levelInfo.DropConfigureId);
            for (int i = 0; i < dropInfo.NormalDrops.Length; i++)
            {
                if (dropInfo.NormalDrops[i].Id != 0 && !dropIds.Contains(dropInfo.NormalDrops[i].Id))
                {
                    dropIds.Add(dropInfo.NormalDrops[i].Id);
                }
            }
            for (int i = 0; i < dropInfo.MutexPorps.Count; i++)
            {
                for (int j = 0; j < dropInfo.MutexPorps[i].Length; j++)
                {
                    if (dropInfo.MutexPorps[i][j].Id != 0 && !dropIds.Contains(dropInfo.MutexPorps[i][j].Id))
                    {
                        dropIds.Add(dropInfo.MutexPorps[i][j].Id);
                    }
                }
            }
        }
        for (int i = 0; i < dropIcons.Length; i++)
        {
            if (i < dropIds.Count)
            {
                PropInfo info = ReadConfigureInfo.getPropInfo(dropIds[i]);
                dropIcons[i].gameObject.SetActive(true);
                dropQualitys[i].gameObject.SetActive(true);
                dropBgs[i].gameObject.SetActive(true);
                if (info.Type == 0)
                {
                    dropIcons[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath + "_" + info.Quality).sprite;
                }
                else
                {
                    dropIcons[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath).sprite;
                }
                dropQualitys[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + info.Quality).sprite;
                dropBgs[i].sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
            }
            else
            {
                dropIcons[i].gameObject.SetActive(false);
                dropQualitys[i].gameObject.SetActive(false);
                dropBgs[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 开始按钮：消耗1点体力，记录关卡，进入战斗场景
    /// </summary>
    public void BtnStartClick()
    {
        if (onClick)
        {
            return;
        }
        onClick = true;
        SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
        AngleInfo.Angle.Manual -= 1;
        PlayerPrefs.SetInt("CurrentLevelId", levelId);
        if (levelId.Equals(7))
        {
            //金币关卡：第一次免费，之后地图已检查过次数，这里扣除一次
            if (PlayerPrefs.GetInt("GoldLevelTimes") >= 1)
            {
                PlayerPrefs.SetInt("GoldLevelTimes", PlayerPrefs.GetInt("GoldLevelTimes") - 1);
            }
            PlayerPrefs.SetInt("IsGoldLevel", 1);
        }
        else
        {
            //普通关卡，清除上次金币关卡的标记
            PlayerPrefs.SetInt("IsGoldLevel", 0);
        }
        PlayerPrefs.SetString("LastScene", "MapScene");
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
        Application.LoadLevel("GameScene");
    }

    /// <summary>
    /// 关闭按钮：关闭弹框，地图恢复触摸
    /// </summary>
    public void BtnCloseClick()
    {
        SoundManager.getInstance().Play(SoundInfo.getMusicName(4));
        MapManager.canTouch = true;
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }
}
