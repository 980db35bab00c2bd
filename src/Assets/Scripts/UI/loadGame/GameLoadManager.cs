/*
 * Seeds or updates saved player data, reads the configuration tables, registers a GamePayImpl as
 * the instance GameManager.getPayInstance returns, applies the saved sound settings and then
 * switches to MapScene. LoadGameInfo must run before initVoiceSet, because on a first launch it is
 * what writes the BgVoice and SoundVoice keys that initVoiceSet reads.
 */
using UnityEngine;
using System;

public class GameLoadManager : MonoBehaviour 
{
    void Start () 
    {
        LoadGameInfo ();
        GameManager.init (new GamePayImpl ());
        initVoiceSet ();

        // Every PlayerPrefs write comes before LoadLevel, which leaves this scene.
        PlayerPrefs.SetString ("LastScene", "LoadScene");
        Application.LoadLevel ("MapScene");
    }

    /// <summary>
    /// OpenSound is a master switch created as 1 when absent; above 0, BgVoice and SoundVoice
    /// separately enable music and effects, and any value other than 1 turns that channel off and
    /// stops or clears it. Each manager is touched only when its getInstance returns non-null.
    /// </summary>
    private void initVoiceSet()
    {
        if (!PlayerPrefs.HasKey ("OpenSound")) 
        {
            PlayerPrefs.SetInt ("OpenSound", 1);
        }
        if (PlayerPrefs.GetInt ("OpenSound") > 0) 
        {
            if (PlayerPrefs.GetInt ("BgVoice") == 1) 
            {
                if (AudioManager.getInstance() != null)
                {
                    AudioManager.getInstance().setAllowPlay(true);
                    AudioManager.getInstance().Play(SoundInfo.getMusicName(1));

                }
            } 
            else 
            {
                if (AudioManager.getInstance() != null)
                {
                    AudioManager.getInstance().setAllowPlay(false);
                    AudioManager.getInstance().Stop();
                }
            }
            if (PlayerPrefs.GetInt("SoundVoice") == 1) 
            {
                if (SoundManager.getInstance()!= null)
                    SoundManager.getInstance().setAllowPlay(true);
            } 
            else 
            {
                if (SoundManager.getInstance() != null)
                {
                    SoundManager.getInstance().setAllowPlay(false);
                    SoundManager.getInstance().Clean();
                }
            }
        } 
        else 
        {
            if (AudioManager.getInstance() != null)
            {
                AudioManager.getInstance().setAllowPlay(false);
                AudioManager.getInstance().Stop();
            }
            if (SoundManager.getInstance() != null)
            {
                SoundManager.getInstance().setAllowPlay(false);
                SoundManager.getInstance().Clean();
            }
        }
    }

    /// <summary>
    /// firstEnter runs first so default player data exists before the configuration readers and
    /// refrashAnglePreprotyInfos run. EnterTime holds the two-digit day of month, 24-hour hour and
    /// minute, with no month or year; alreadyLoad and hasShowSign return to 0 on each launch.
    /// </summary>
    private void LoadGameInfo()
    {
        firstEnter ();

        ReadConfigureInfo.ReadMusicName ();
        ReadConfigureInfo.ReadGamePropInfos ();
        ReadConfigureInfo.ReadAngleSkillInfos ();
        
        GamePropManager.Instance.refrashAnglePreprotyInfos ();

        PlayerPrefs.SetString ("EnterTime", System.DateTime.Now.ToString ("ddHHmm"));
        PlayerPrefs.SetInt ("alreadyLoad", 0);
        PlayerPrefs.SetInt ("hasShowSign", 0);
    }

    private void firstEnter()
    {
        // A missing LoginTime marks a first launch, which writes every default; later launches
        // only add 1 to LoginTime.
        if (!PlayerPrefs.HasKey ("LoginTime")) 
        {
            PlayerPrefs.SetInt ("LoginTime", 1);    //游戏登陆次数
            PlayerPrefs.SetString ("AngleName", "天使");    //角色名称
            PlayerPrefs.SetInt ("AngleRank", 1);    //角色等级
            PlayerPrefs.SetInt ("AngleGold", 0);    //角色当前金币
            PlayerPrefs.SetInt ("AngleDiamonds", 0);    //角色当前钻石
            PlayerPrefs.SetInt ("AngelManual", 5);  //天使真言
            PlayerPrefs.SetInt ("BgVoice", 1);  //背景音
            PlayerPrefs.SetInt ("SoundVoice", 1);   //音效
            PlayerPrefs.SetInt ("OpenLevelId", 1);  //玩家当前开启的关卡id
            PlayerPrefs.SetInt ("AngleResourse", 1);    //当前天使类型
            PrefsUtil.SetArrayInt ("SuitAddValue", new int[5]); //五件套属性加成
            PrefsUtil.SetArrayInt ("WearSuitIds", new int[0]);  //当前穿戴的套装id
            PrefsUtil.SetArrayInt ("WearSuitCounts", new int[0]);   //当前穿戴套装的件数
            PrefsUtil.SetArrayInt ("signMark", new int[7]); //签到数组
            PlayerPrefs.SetInt ("levelRewardProgress", 0);  //闯关奖励领取的进度
            // Index-aligned with LevelRewardAmount: twenty entries each, ids 6 to 196 in steps of
            // 10 paired with 10000 to 105000 in steps of 5000, so id 26 pays 20000.
            PrefsUtil.SetArrayInt ("LevelRewardId", new int[] { 6,16,26,36,46,56,66,76,86,96,
                106,116,126,136,146,156,166,176,186,196 });  //奖励关卡
            PrefsUtil.SetArrayInt ("LevelRewardAmount", new int[] { 10000,15000,20000,25000,30000,35000,40000,45000,50000,55000,
                60000,65000,70000,75000,80000,85000,90000,95000,100000,105000});    //闯关对应的奖励

            // AngleResourse was just set to 1, so this reads NPC 100000; its skills and base stats
            // become the saved starting values, while HurtRatio starts at 0.
            NPCPropertyInfo npcInfo = ReadConfigureInfo.ReadNpcInfo(100000 + (PlayerPrefs.GetInt("AngleResourse") - 1));
            PrefsUtil.SetArrayInt ("SkillIds", npcInfo.SkillIds); //技能ids
            PlayerPrefs.SetInt ("BaseSidestep",npcInfo.Sidestep); //天使闪避等级
            PlayerPrefs.SetInt ("BaseCrit",npcInfo.Crit);   //天使暴击等级
            PlayerPrefs.SetInt ("Energy",npcInfo.Energy); //天使加速力
            PlayerPrefs.SetInt ("BaseHealth",npcInfo.Health); //天使生命值
            PlayerPrefs.SetInt ("BaseProtectLevel",npcInfo.ProtectLevel);   //天使防御力
            PlayerPrefs.SetInt ("BaseAttackLevel",npcInfo.AttackLevel); //天使的攻击力
            PlayerPrefs.SetFloat ("AtkTime",npcInfo.AtkTime);   //攻击间隔
            PlayerPrefs.SetFloat ("HurtRatio",0);   //天使伤害系数
            PlayerPrefs.SetFloat ("WalkSpeed",npcInfo.WalkSpeed);   //行走速度
        } 
        else 
        {
            PlayerPrefs.SetInt ("LoginTime", PlayerPrefs.GetInt ("LoginTime") + 1);    //游戏登陆次数
        }
    }
}
