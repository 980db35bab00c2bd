/*
 * Shows the entry popup for a map level and starts or closes it. initInfo fills the level name,
 * recommended power, task icon and text, and gold reward from the level and task config. It also
 * re-arms the one-shot start guard, because the popup is a pooled instance that gets reused. The
 * start button spends one Manual and records the level and scene in PlayerPrefs. It then returns
 * the popup to the MapPrefabPoolManager pool and loads GameScene. The close button only re-enables
 * map touch and returns the popup to the pool.
 */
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

    private int levelId;
    /// <summary>
    /// Set by the first start click so that later clicks do nothing; only initInfo clears it again.
    /// </summary>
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
        LevelInfo levelInfo = ReadConfigureInfo.ReadLevelInfo(levelId.Equals(7) ? 1000 : levelId);
        levelName.text = "第" + levelId + "关";
        fightValue.text = "推荐战力:" + levelInfo.FightValue;
        // Equal power counts as enough: the value turns red only when Effective is strictly below
        // FightValue.
        if (AngleInfo.Angle.Effective < levelInfo.FightValue)
        {
            fightValue.color = ColorUtil._red;
        }
        else
        {
            fightValue.color = ColorUtil._white;
        }
        // The task is looked up by levelInfo.Id, not by levelId, so for level 7 the task for level
        // 1000 is shown.
        TaskInfo taskInfo = ReadConfigureInfo.ReadTaskInfo(levelInfo.Id);
        // The icon comes from a SpriteRenderer prefab under Prefab/taskPrefab/, whose sprite is
        // copied onto the UI Image.
        taskIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/" + taskInfo.IconPath).sprite;
        taskDesc.text = taskInfo.Desc;
        rewardGold.text = levelInfo.RewardGold + "";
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
        // The count is lowered only for level 7 and only while it is at least 1, so it never goes
        // below zero; for example, 2 becomes 1.
        if (levelId.Equals(7) && PlayerPrefs.GetInt("GoldLevelTimes") >= 1)
        {
            //金币关卡：第一次免费，之后用掉一次次数
            PlayerPrefs.SetInt("GoldLevelTimes", PlayerPrefs.GetInt("GoldLevelTimes") - 1);
        }
        //金币关卡由战斗场景按关卡7标记，这里清除上次金币关卡的标记
        PlayerPrefs.SetInt("IsGoldLevel", 0);
        PlayerPrefs.SetString("LastScene", "MapScene");
        // The popup goes back to the pool before the scene load starts.
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
        Application.LoadLevel("GameScene");
    }

    /// <summary>
    /// 关闭按钮：关闭弹框，地图恢复触摸
    /// </summary>
    public void BtnCloseClick()
    {
        SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
        // The map's static touch flag is turned back on here; the start path does not turn it back
        // on.
        MapManager.canTouch = true;
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }
}
