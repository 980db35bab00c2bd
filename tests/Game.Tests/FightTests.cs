using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    private const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

    // 启动, 地图载入, 关卡弹框的开始按钮进入战斗, 点掉首次战斗引导
    private static GameSceneManager Fight(int level, params string[] before)
    {
        Host.Start();
        Random.InitState(7);
        Host.Run(new[] { "load LoadScene", "frames 60" });
        foreach (string key in before) PlayerPrefs.SetInt(key.Split('=')[0], int.Parse(key.Split('=')[1]));
        Host.Run(new[] { "add EnterManager", "click EnterManager.initInfo " + level, "click EnterManager.BtnStartClick", "wait 7", "click GameGuide.ObButttonClick" });
        return Singleton<GameSceneManager>.Instance;
    }

    private static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void Job18_EnteringLevel1LoadsTheHudTaskButtonsAndFirstGuideThenStarts()
    {
        Host.Start();
        Host.Run(new[] { "load LoadScene", "frames 60", "add EnterManager", "click EnterManager.initInfo 1", "click EnterManager.BtnStartClick", "wait 3.5" });
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal("1000/1000", TextOf("healthInfo"));
        Assert.Equal("天使", TextOf("angleName"));
        Assert.Equal("0/3", TextOf("TaskPanel(Clone)/info"));
        Assert.Equal("击败3个骷髅士兵", TextOf("TaskTip(Clone)/desc"));
        Assert.NotNull(GameObject.Find("GameButtons(Clone)/btn_attack"));
        Host.Run(new[] { "wait 3.5" });
        Assert.Equal(GameState.Loading, GameSceneManager.gameState);
        Assert.NotNull(Object.FindObjectOfType<GameGuide>());
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGameGuide"));
        Host.Run(new[] { "click GameGuide.ObButttonClick", "frames 2" });
        Assert.Equal(GameState.Playing, GameSceneManager.gameState);
        Assert.Null(Object.FindObjectOfType<GameGuide>());
        Assert.NotNull(GameObject.Find("r_stand"));
    }

    // 天使当前播放的骨骼动画(动作)名
    private static string Action()
    {
        return (string)typeof(AngleManager).GetField("currentArmature", Own).GetValue(Singleton<GameSceneManager>.Instance.angleManager);
    }

    [Fact]
    public void Job19_PadWalksAndTurnsTheHero_AttackChainsTheCombo_SkillSpendsEnergyAndCoolsDown()
    {
        GameSceneManager scene = Fight(1, "Sidestep=10000");
        Host.Run(new[] { "press btn_forward", "frames 15" });
        Assert.Equal("r_walk", Action());
        Host.Run(new[] { "frames 15", "release btn_forward", "frames 2" });
        Assert.True(AngleManager.anglePosition.x > 1.5f);
        Assert.Equal("r_stand", Action());
        Host.Run(new[] { "press btn_back", "frames 10" });
        Assert.Equal("l_walk", Action());
        Assert.False(AngleManager.faceRight);
        Host.Run(new[] { "release btn_back", "press btn_forward", "frames 2", "release btn_forward", "frames 2" });

        System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string> { Action() };
        Host.Run(new[] { "press btn_attack" });
        for (int i = 0; i < 90; i++)
        {
            Host.Run(new[] { "frames 1" });
            if (seen.LastOrDefault() != Action()) seen.Add(Action());
        }
        Host.Run(new[] { "release btn_attack", "frames 30" });
        Assert.Equal(new[] { "r_stand", "r_attack1", "r_attack2", "r_attack3", "r_attack4", "r_attack5", "r_attack6" }, seen.Take(7));
        Assert.Equal("r_stand", Action());

        Host.Run(new[] { "press btn_skill1", "frames 2", "release btn_skill1" });
        Assert.Equal("r_skill1", Action());
        Assert.Equal(80, scene.angleManager.energy);
        Assert.Equal("80/100", TextOf("blueInfo"));
        Assert.Equal("2S", Object.FindObjectOfType<GameButtonController>().countDowns[0].text);
        Host.Run(new[] { "wait 2.2" });
        Assert.Equal("", Object.FindObjectOfType<GameButtonController>().countDowns[0].text);
        Assert.Equal("r_stand", Action());
    }

    [Fact]
    public void OpenSkillButtonsCountTheCooldownDownTogetherOncePerSecond()
    {
        Fight(1);
        Host.Run(new[] { "press btn_skill1", "frames 2", "release btn_skill1" });
        Text[] counts = Object.FindObjectOfType<GameButtonController>().countDowns;
        Assert.Equal(new[] { "2S", "2S", "2S" }, counts.Take(3).Select(t => t.text));
        Host.Run(new[] { "wait 1.05" });
        Assert.Equal(new[] { "1S", "1S", "1S" }, counts.Take(3).Select(t => t.text));
    }

    [Fact]
    public void BossHealthPhasesUseTheTotalRoundedToSevenths()
    {
        Host.Start();
        NPCPropertyInfo row = ReadConfigureInfo.ReadNpcInfo(30001);
        NPCPropertyInfo info = new NPCPropertyInfo { Id = row.Id, ResPath = row.ResPath, Health = 1000, AtkTime = row.AtkTime, SkillIds = row.SkillIds };
        BossController boss = new GameObject("boss").AddComponent<BossController>();
        boss.initNpcInfo(info, GlobalManager.getNpcFactory(info.ResPath));
        System.Type t = typeof(BossController);
        // 阶段 Step1..4 = [普通攻击次数, 技能次数]: 3 1 / 2 1 / 2 2 / 1 2, 分界 6/7, 4/7, 2/7 (总血量 1000 凑成 1001)
        foreach (var c in new[] { (858, "3 1"), (857, "2 1"), (572, "2 1"), (571, "2 2"), (286, "2 2"), (285, "1 2") })
        {
            t.GetField("health", Own).SetValue(boss, c.Item1);
            t.GetMethod("getHealthLevel", Own).Invoke(boss, null);
            Assert.Equal(1001, t.GetField("totleHealth", Own).GetValue(boss));
            Assert.Equal(c.Item2, string.Join(" ", (int[])t.GetField("attackTimes", Own).GetValue(boss)));
        }
    }
}
