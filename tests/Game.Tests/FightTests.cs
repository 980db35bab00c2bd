using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Private instance members are read by reflection. If a field is renamed, GetField returns
    /// null and the test fails with a NullReferenceException rather than an assertion.
    /// </summary>
    private const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

    // 启动, 地图载入, 存档里改几项, 关卡弹框的开始按钮进入战斗, 有首次战斗引导就点掉
    private static GameSceneManager Fight(int level, params string[] before)
    {
        TestWorld.Launch();
        // Seeded before the scene loads, so the random draws, and the fight with them, repeat from
        // run to run.
        Random.InitState(7);
        Host.Run(new[] { "load LoadScene", "frames 60" });
        // Each entry must be "Key=int"; an entry without '=' throws IndexOutOfRangeException. The
        // values are written after the map has loaded and before the level starts, so the fight
        // reads them.
        foreach (string key in before) PlayerPrefs.SetInt(key.Split('=')[0], int.Parse(key.Split('=')[1]));
        // The 7.5 s covers the loading screen and the first-fight guide, which the level 1 test
        // sees after 3.5 s plus another 3.5 s.
        Host.Run(new[] { "add EnterManager", "click EnterManager.initInfo " + level, "click EnterManager.BtnStartClick", "wait 7.5" });
        // While the guide is shown the state stays Loading; only its click starts the fight.
        if (Find<GameGuide>() != null) Host.Run(new[] { "click GameGuide.ObButttonClick" });
        return Singleton<GameSceneManager>.Instance;
    }

    /// <summary>
    /// Find sees only active objects, so a hidden or missing object throws NullReferenceException
    /// here.
    /// </summary>
    private static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void EnteringLevel1LoadsTheHudTaskButtonsAndFirstGuideThenStarts()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 60", "add EnterManager", "click EnterManager.initInfo 1", "click EnterManager.BtnStartClick", "wait 3.5" });
        Assert.NotNull(GameObject.Find("GameSceneManager"));
        Assert.Equal("1000/1000", TextOf("healthInfo"));
        Assert.Equal("天使", TextOf("angleName"));
        Assert.Equal("0/3", TextOf("TaskPanel(Clone)/info"));
        Assert.Equal("击败3个骷髅士兵", TextOf("TaskTip(Clone)/desc"));
        Assert.NotNull(GameObject.Find("GameButtons(Clone)/btn_attack"));
        Host.Run(new[] { "wait 3.5" });
        Assert.Equal(GameState.Loading, GameSceneManager.gameState);
        Assert.NotNull(Find<GameGuide>());
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGameGuide"));
        Host.Run(new[] { "click GameGuide.ObButttonClick", "frames 2" });
        Assert.Equal(GameState.Playing, GameSceneManager.gameState);
        Assert.Null(Find<GameGuide>());
        Assert.NotNull(GameObject.Find("r_stand"));
    }

    // 天使当前播放的骨骼动画(动作)名
    private static string Action()
    {
        return (string)typeof(AngleManager).GetField("currentArmature", Own).GetValue(Singleton<GameSceneManager>.Instance.angleManager);
    }

    [Fact]
    public void PadWalksAndTurnsTheHero_AttackChainsTheCombo()
    {
        // Sidestep is in ten-thousandths, so 10000 makes the hero dodge every monster attack.
        Fight(1, "Sidestep=10000", "AttackLevel=30");
        Host.Run(new[] { "press btn_forward", "frames 15" });
        Assert.Equal("r_walk", Action());
        Host.Run(new[] { "frames 15", "release btn_forward", "frames 2" });
        Assert.True(AngleManager.anglePosition.x > 1.5f);
        Assert.Equal("r_stand", Action());
        Host.Run(new[] { "press btn_back", "frames 10" });
        Assert.Equal("l_walk", Action());
        Assert.False(AngleManager.faceRight);
        // Turns back to face right, so the combo below plays the r_ animations.
        Host.Run(new[] { "release btn_back", "press btn_forward", "frames 2", "release btn_forward", "frames 2" });

        // Records each change of animation over 90 frames of held attack. Only the first seven are
        // checked, so the combo may repeat after r_attack6.
        List<string> seen = new List<string> { Action() };
        Host.Run(new[] { "press btn_attack" });
        for (int i = 0; i < 90; i++)
        {
            Host.Run(new[] { "frames 1" });
            if (seen.LastOrDefault() != Action()) seen.Add(Action());
        }
        Host.Run(new[] { "release btn_attack", "frames 30" });
        Assert.Equal(new[] { "r_stand", "r_attack1", "r_attack2", "r_attack3", "r_attack4", "r_attack5", "r_attack6" }, seen.Take(7));
        Assert.Equal("r_stand", Action());
    }

    // 一帧一帧地跑, 直到 done
    private static void Until(System.Func<bool> done)
    {
        // The 3000-frame cap ends a condition that never comes true. The caller's assertion then
        // fails instead of the run hanging.
        for (int i = 0; i < 3000 && !done(); i++) Host.Run(new[] { "frames 1" });
    }

    private static bool BossOn()
    {
        BossController boss = Find<BossController>();
        return boss != null && (bool)typeof(BossController).GetField("isActive", Own).GetValue(boss);
    }

    // 场上活着的怪物
    private static NpcController[] Live()
    {
        return Object.FindObjectsOfType(typeof(NpcController)).Cast<NpcController>().Where(n => n.isActive).ToArray();
    }

    // 一个玩家: 转向最近的怪物, 近了就按住攻击, 远了就走过去; 每一步后 stop 说停就停
    private static void Play(int steps, System.Func<bool> stop)
    {
        for (int i = 0; i < steps && GameSceneManager.gameState == GameState.Playing && !stop(); i++)
        {
            float x = AngleManager.anglePosition.x;
            List<float> foes = Live().Select(n => n.npcPosition.x).ToList();
            if (BossOn()) foes.Add(Find<BossController>().npcPosition.x);
            // With no foe the default float.MaxValue lies ahead, so the player walks forward and
            // is never close.
            float near = foes.OrderBy(f => Mathf.Abs(f - x)).DefaultIfEmpty(float.MaxValue).First();
            string pad = near > x ? "btn_forward" : "btn_back";
            bool close = Mathf.Abs(near - x) < 1.5f;
            // When close, the pad is tapped for one frame to face the foe, then attack is held for
            // 15 frames. When far, the pad is held for 15 frames.
            Host.Run(close ? new[] { "press " + pad, "frames 1", "release " + pad, "press btn_attack", "frames 15" } : new[] { "press " + pad, "frames 15" });
            // The last step may have ended the level and left the scene, and then the release is
            // skipped. In a close step the pad was already released.
            if (GameObject.Find("GameSceneManager") != null) Host.Run(new[] { "release " + (close ? "btn_attack" : pad) });
        }
    }

    [Fact]
    public void MonsterWavesComeHitTheHeroAndDieUnderTheComboUntilTheTaskIsDone()
    {
        // The large health keeps the hero alive through every wave. Any loss from "100000/100000"
        // marks him as hurt.
        Fight(11, "AttackLevel=400", "Health=100000");
        bool hurt = false, combo = false, numbers = false, nextWave = false;
        Play(200, () =>
        {
            hurt |= TextOf("healthInfo") != "100000/100000";
            combo |= GameObject.Find("Combo(Clone)") != null;
            numbers |= GameObject.Find("HurtNumPre(Clone)") != null || GameObject.Find("BaojiPre(Clone)") != null;
            nextWave |= GameObject.Find("GoNextWave(Clone)") != null;
            return false;
        });
        Assert.True(hurt);
        Assert.True(combo);
        Assert.True(numbers);
        Assert.True(nextWave);
        Assert.Equal("4/4", TextOf("TaskPanel(Clone)/info"));
        Assert.Equal(GameState.End, GameSceneManager.gameState);
        Assert.StartsWith("scoreSprites_", Find<GameTopManager>().ScoreNums[0].sprite.name);
    }

    [Fact]
    public void MapDropIsPickedUpWhenTheHeroReachesIt_AndCountsForAPickUpTask()
    {
        // Level 51's drop lies at x 6.816. At the hero's 3.5 a second (1.05 in 0.3 s), one second
        // of walking falls short of it and 2.5 seconds reach it.
        Fight(51, "Sidestep=10000");
        DropObjController drop = Find<DropObjController>();
        Assert.Equal("drop_potion", drop.dropIcon.sprite.name);
        Assert.Equal(6.816f, drop.transform.position.x, 2);
        Host.Run(new[] { "press btn_forward", "wait 1" });
        Assert.True(drop.gameObject.activeInHierarchy);
        Host.Run(new[] { "wait 1.5", "release btn_forward" });
        Assert.False(drop.gameObject.activeInHierarchy);
        Assert.Equal("获得体力药水", TextOf("GetDropDesc(Clone)/info"));
        Assert.Equal(GameState.End, GameSceneManager.gameState);
    }

    [Fact]
    public void BossComesAtTheSecondTriggerShowsItsBarHitsHardAndDiesForTheTask()
    {
        GameSceneManager scene = Fight(5, "AttackLevel=600", "Health=20000");
        GameTopManager top = Find<GameTopManager>();
        bool hurt = false;
        // Only sounds played after this count are searched, so earlier plays of boss_appear don't
        // count.
        int heard = AudioSource.played.Count;
        Play(100, BossOn);
        Assert.Equal("骷髅王", top.bossName.text);
        Assert.Contains("boss_appear", AudioSource.played.Skip(heard));
        // He counts as hurt only once his health has fallen more than 150 below 20000.
        Play(300, () => { hurt |= scene.angleManager.health < 20000 - 150; return false; });
        Assert.True(hurt);
        Assert.Equal("bloodNumSprites_0", top.bloodNum.sprite.name);
        Assert.Equal("1/1", TextOf("TaskPanel(Clone)/info"));
        Assert.Equal(GameState.End, GameSceneManager.gameState);
    }

    // 天使走 0.3 秒是 1.05: 骷髅士兵从左边, 骷髅王从右边按配置表的速度走向站着的天使
    [Fact]
    public void MonstersAndTheBossWalkAtAboutTheHerosPace()
    {
        Fight(1);
        NpcController npc = Spawn(ReadConfigureInfo.ReadNpcInfo(20008));
        BossController boss = Boss();
        boss.setNpcInfo(0, 0);
        float npcX = npc.npcPosition.x, bossX = boss.npcPosition.x;
        // Nine frames stand for the 0.3 s above, and the range 0.6 to 1.5 brackets the hero's
        // 1.05. The soldier moves right from the left, so its x grows; the boss moves left.
        Host.Run(new[] { "frames 9" });
        Assert.InRange(npc.npcPosition.x - npcX, 0.6f, 1.5f);
        Assert.InRange(bossX - boss.npcPosition.x, 0.6f, 1.5f);
    }

    [Fact]
    public void GoldLevelBossRainsCoinsThatAddGold_FirstClearAsksPayPoint3ThenShowsTheResult()
    {
        // OpenLevelId=7 makes this the first clear of level 7, which moves the next open level to
        // 8.
        Fight(7, "AttackLevel=150", "Health=20000", "OpenLevelId=7");
        Assert.True(Find<GameTopManager>().goldPart.activeInHierarchy);
        Play(300, () => AngleInfo.Angle.Gold > 0);
        Assert.True(AngleInfo.Angle.Gold > 0);
        Play(300, () => false);
        Host.Run(new[] { "frames 3" });
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        Assert.Equal(8, PlayerPrefs.GetInt("OpenLevelId"));
        Assert.Equal(5000, ResultManager.resultInfo.RewardGold);
    }

    [Fact]
    public void HeroWalkingOnThroughBothTriggersMeetsEveryMonsterOfTheWave_TheBombMonsterThenBlowsHimUp()
    {
        GameSceneManager scene = Fight(12, "AttackLevel=2000", "Sidestep=10000");
        Play(200, () => GameObject.Find("GoNextWave(Clone)") != null);
        // 第二波: 第一批 2 个骷髅士兵和 1 个自爆骷髅, 第二批 2 个弓箭手; 天使一路走过两个触发点, 然后站着不打
        Host.Run(new[] { "press btn_forward", "wait 2", "release btn_forward", "wait 3" });
        Assert.Equal(5, Live().Length);
        BombTimer bomb = Find<BombTimer>();
        Assert.Equal(1000, scene.angleManager.health);
        // Every attack on the hero is dodged, so his health is still 1000. The bomb takes it all
        // the same, down to 0.
        Host.Run(new[] { "wait 10" });
        Assert.False(bomb.gameObject.activeInHierarchy);
        Assert.Equal(0, scene.angleManager.health);
        Assert.Equal("0/1000", TextOf("healthInfo"));
    }

    // 最后一波打完又从第一波开始 (不暴击就完不成第 19 关的暴击任务)
    [Fact]
    public void AfterTheLastWaveTheWavesStartAgainFromTheFirst()
    {
        Fight(19, "AttackLevel=2000", "Sidestep=10000", "Crit=0");
        NPCDispense dispense = Singleton<GameSceneManager>.Instance.npcDispense;
        FieldInfo wave = typeof(NPCDispense).GetField("wave", Own);
        List<int> waves = new List<int>();
        bool shown = false;
        Play(600, () =>
        {
            // A wave is recorded only on the frame its banner appears, not on every frame the
            // banner stays up. The expected 2 then 1 is the banner before wave 2, then the wrap
            // back to wave 1.
            if (!shown && GameObject.Find("GoNextWave(Clone)") != null) waves.Add((int)wave.GetValue(dispense));
            shown = GameObject.Find("GoNextWave(Clone)") != null;
            return waves.Count == 2;
        });
        Assert.Equal(new[] { 2, 1 }, waves);
    }

    // 一批怪还没出完 (天使走着, 后面的等着出) 时先出来的都死了: 不算这一波打完, 站定后其余的照常出来
    [Fact]
    public void BatchWhoseFirstMonstersDieBeforeTheRestAppearIsNotTheEndOfTheWave()
    {
        Fight(1, "AttackLevel=2000", "Sidestep=10000");
        // Ten frames of walking let only part of the batch appear while the rest waits.
        Host.Run(new[] { "press btn_forward", "frames 10" });
        NpcController[] first = Live();
        foreach (NpcController npc in first) npc.getHurtListener(AngleManager.angleSkillInfos[0], 1, true, npc.npcPosition.x - 1);
        Host.Run(new[] { "wait 1.5" });
        Assert.DoesNotContain(first, n => n.isActive);
        Assert.Null(GameObject.Find("GoNextWave(Clone)"));
        Host.Run(new[] { "release btn_forward", "wait 1.5" });
        // Level 1's batch has 3 soldiers (task "0/3"). If one was killed early, 2 must still come.
        Assert.Equal(3 - first.Length, Live().Length);
    }

    // 血量低于一成亮警示灯, 回血后灭, 再次低于一成又亮
    [Fact]
    public void WarningLightShowsEachTimeHealthFallsLow()
    {
        GameSceneManager scene = Fight(1, "Sidestep=10000");
        // 50 of 1000 is 5%, below the tenth that lights the warning.
        scene.angleManager.health = 50;
        Host.Run(new[] { "frames 20" });
        GameObject light = GameObject.Find("waringLight(Clone)");
        scene.angleManager.health = 1000;
        Host.Run(new[] { "frames 20" });
        Assert.False(light.activeInHierarchy);
        scene.angleManager.health = 50;
        Host.Run(new[] { "frames 20" });
        Assert.True(light.activeInHierarchy);
    }

    [Fact]
    public void DeadHeroGetsTheReviveTip_TwoDiamondsRevive_ThenTheTimeoutLoses()
    {
        GameSceneManager scene = Fight(1, "Health=100");
        Until(() => GameSceneManager.gameState == GameState.Fail);
        Host.Run(new[] { "frames 1" });
        ReviveTip tip = Find<ReviveTip>();
        Assert.Equal("numSprites_0", tip.moneyNum.sprite.name);
        // Two diamonds pay for the first revive and leave 0, so the second offer below cannot be
        // paid.
        AngleInfo.Angle.Diamonds = 2;
        Host.Run(new[] { "click ReviveTip.btnOnClick", "frames 2" });
        Assert.Equal(0, AngleInfo.Angle.Diamonds);
        Assert.Equal(GameState.Playing, GameSceneManager.gameState);
        Assert.Equal(100, scene.angleManager.health);
        Assert.Equal("100/100", TextOf("healthInfo"));
        Assert.False(tip.gameObject.activeInHierarchy);
        Until(() => GameSceneManager.gameState == GameState.Fail);
        Host.Run(new[] { "frames 1" });
        Assert.Equal("numSprites_1", tip.moneyNum.sprite.name);
        Host.Run(new[] { "click ReviveTip.btnOnClick", "frames 1" });
        Assert.Equal("钻石不足！", TextOf("ReviveTip(Clone)/GetDropDesc(Clone)/info"));
        // Six seconds outlast the tip's five-second timeout, so the level is lost.
        Host.Run(new[] { "wait 6" });
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        Assert.False(ResultManager.resultInfo.IsWin);
        // 60 is half the 120 that a level 1 win gives below.
        Assert.Equal(60, ResultManager.resultInfo.RewardGold);
    }

    [Fact]
    public void ReviveTipOfferedAgainGivesTheFullFiveSeconds()
    {
        Fight(1, "Health=100");
        Until(() => GameSceneManager.gameState == GameState.Fail);
        AngleInfo.Angle.Diamonds = 2;
        // If the timer kept its 3.9 s it would run out 1.1 s into the second offer. After 4 s the
        // state must still be Fail, and the one tip is reused.
        Host.Run(new[] { "wait 3.9", "click ReviveTip.btnOnClick" });
        Until(() => GameSceneManager.gameState == GameState.Fail);
        Host.Run(new[] { "wait 4" });
        Assert.Equal(GameState.Fail, GameSceneManager.gameState);
        Assert.Single(Object.FindObjectsOfType(typeof(ReviveTip)));
    }

    [Fact]
    public void FirstDeathOnLevel5OffersNoReviveButTheSuitPayPointOnTheMap()
    {
        Fight(5, "OpenLevelId=5", "Health=100");
        Until(() => GameObject.Find("GameSceneManager") == null);
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        Assert.False(ResultManager.resultInfo.IsWin);
        Assert.Equal(2, PlayerPrefs.GetInt("ShowPayPoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuySuit"));
        Assert.Equal(1, PlayerPrefs.GetInt("healthTip"));
    }

    [Fact]
    public void FinishedTaskShowsThePerfectBannerThenTheResultScene_AlsoOnTheNextWin()
    {
        Fight(1, "AttackLevel=2000");
        Play(100, () => false);
        Assert.Equal(GameState.End, GameSceneManager.gameState);
        Host.Run(new[] { "frames 1" });
        Assert.NotNull(Find<GamePefect>());
        Assert.Equal(2, PlayerPrefs.GetInt("OpenLevelId"));
        Host.Run(new[] { "wait 8" });
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        Assert.True(ResultManager.resultInfo.IsWin);
        Assert.Equal(120, ResultManager.resultInfo.RewardGold);
        Assert.Equal(1, ResultManager.resultInfo.RewardManual);

        // 同一次运行里再赢一关: 对象池里的同一个 GamePefect 再次出场
        Host.Run(new[] { "load MapScene", "frames 60", "add EnterManager", "click EnterManager.initInfo 2", "click EnterManager.BtnStartClick", "wait 7.5" });
        Play(100, () => false);
        Host.Run(new[] { "wait 8" });
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        Assert.Equal(3, PlayerPrefs.GetInt("OpenLevelId"));
    }

    [Fact]
    public void PauseHoldsTheFight_ResumeGoesOn_QuitAndEscapeLeaveForTheMap()
    {
        GameSceneManager scene = Fight(1, "Sidestep=10000");
        Host.Run(new[] { "click GameTopManager.btnPauseClick" });
        Assert.Equal(0f, Time.timeScale);
        NpcController npc = Live().First();
        Vector3 at = npc.npcPosition;
        Host.Run(new[] { "frames 30" });
        Assert.Equal(at, npc.npcPosition);
        PausePanel panel = Find<PausePanel>();
        Assert.Equal("voiceSprites_1", panel.voiceImg.sprite.name);
        Host.Run(new[] { "click PausePanel.btnVoiceClick" });
        // One click turns both music and sound off; a second click turns both back on, at 1 each.
        Assert.Equal(0, PlayerPrefs.GetInt("BgVoice") + PlayerPrefs.GetInt("SoundVoice"));
        Assert.Equal("voiceSprites_0", panel.voiceImg.sprite.name);
        Host.Run(new[] { "click PausePanel.btnVoiceClick", "click PausePanel.btnGameClick", "frames 30" });
        Assert.Equal(2, PlayerPrefs.GetInt("BgVoice") + PlayerPrefs.GetInt("SoundVoice"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.pauseTime);
        Assert.Null(Find<PausePanel>());
        Host.Run(new[] { "click GameTopManager.btnPauseClick", "click PausePanel.btnQuitClick", "frames 1" });
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal("FailScene", PlayerPrefs.GetString("LastScene"));

        Host.Run(new[] { "frames 60", "add EnterManager", "click EnterManager.initInfo 1", "click EnterManager.BtnStartClick", "wait 7" });
        Assert.NotNull(GameObject.Find("GameSceneManager"));
        // Cleared so that the Escape key must write "FailScene" again by itself.
        PlayerPrefs.SetString("LastScene", "");
        Host.Run(new[] { "key Escape", "frames 1" });
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal("FailScene", PlayerPrefs.GetString("LastScene"));
    }

    // 按给的属性放一个怪物 (第一波的第一个位置)
    private static NpcController Spawn(NPCPropertyInfo info)
    {
        NpcController npc = Object.Instantiate(Resources.Load<GameObject>("Prefab/ControlPrefab/NPCPrefab")).GetComponent<NpcController>();
        npc.initNpcInfo(info, GlobalManager.getNpcFactory(info.ResPath));
        npc.setNpcInfo(0, 10, 0, 0, 0);
        return npc;
    }

    // 按配置表初始化的骷髅王, 还没出场
    private static BossController Boss()
    {
        NPCPropertyInfo row = ReadConfigureInfo.ReadNpcInfo(30001);
        BossController boss = Object.Instantiate(Resources.Load<GameObject>("Prefab/ControlPrefab/BOSSPrefab")).GetComponent<BossController>();
        boss.initNpcInfo(row, GlobalManager.getNpcFactory(row.ResPath));
        return boss;
    }

    // 一个骷髅士兵, 10000 血, 攻防 100/50, 按给的暴击和闪避(万分比)
    private static NpcController Monster(int crit, int sidestep)
    {
        return Spawn(new NPCPropertyInfo { Id = 20008, ResPath = "monster_20008", Health = 10000, AttackLevel = 100, ProtectLevel = 50, Crit = crit, Sidestep = sidestep, AtkTime = 100, SkillIds = new[] { 300001 } });
    }

    // 天使普通攻击 1 打中怪物, 从血条读出掉的血
    private static int Hit(NpcController npc)
    {
        npc.getHurtListener(AngleManager.angleSkillInfos[0], 0, true, npc.npcPosition.x - 1);
        // The bar's x scale is the fraction of 10000 left. Rounding absorbs float error, e.g. a
        // scale of 0.9952 gives 48.
        return 10000 - (int)System.Math.Round(10000 * npc.bloodTransform.localScale.x);
    }

    // 怪物打天使一下, 读出天使要受的伤害
    private static int Bite(NpcController npc)
    {
        AngleManager angel = Singleton<GameSceneManager>.Instance.angleManager;
        typeof(NpcController).GetMethod("attackAngle", Own).Invoke(npc, null);
        int hurt = (int)typeof(AngleManager).GetField("hurtValue", Own).GetValue(angel);
        angel.setHurtValue(-hurt);
        return hurt;
    }

    [Fact]
    public void HitsFollowTheDamageRule_SixTenthsForTheWeakerSide_CritDoubles_DodgeTakesNothing()
    {
        // 天使攻 100 防 50 血 1000: 战力 -160 低于第 1 关推荐 460; 暴击 10000 时战力高于推荐
        Fight(1, "AttackLevel=100", "ProtectLevel=50", "Health=1000", "Crit=0", "Sidestep=0");
        // A full hit is 80 within ±10%, so 72, 80 or 88. The weaker side deals six tenths: 0.6 ×
        // 80 = 48, with 43 and 52 truncated. A crit doubles the full hit.
        int[] full = { 72, 80, 88 }, weak = { 43, 48, 52 }, crit = { 144, 160, 176 };
        Assert.Contains(Hit(Monster(0, 0)), weak);
        Assert.Equal(0, Hit(Monster(0, 10000)));
        Assert.Contains(Bite(Monster(0, 0)), full);
        Assert.Contains(Bite(Monster(10000, 0)), crit);
        // The test relies on the hero's stats being read from PlayerPrefs at each hit. With crit
        // 10000 his power beats the recommendation, so he crits and the monster becomes the weaker
        // side.
        PlayerPrefs.SetInt("Crit", 10000);
        Assert.Contains(Hit(Monster(0, 0)), crit);
        Assert.Contains(Bite(Monster(0, 0)), weak);
        PlayerPrefs.SetInt("Sidestep", 10000);
        int dodged = Object.FindObjectsOfType(typeof(ShanbiController)).Length;
        Assert.Equal(0, Bite(Monster(10000, 0)));
        Assert.Equal(dodged + 1, Object.FindObjectsOfType(typeof(ShanbiController)).Length);
        PlayerPrefs.SetInt("ProtectLevel", 1000);
        PlayerPrefs.SetInt("Sidestep", 0);
        Assert.Equal(1, Bite(Monster(0, 0)));
    }

    // 对象池里死过的怪物再出场, 一下打死也先播死亡动画
    [Fact]
    public void MonsterBackFromThePoolPlaysItsDeathAgain()
    {
        Fight(1, "AttackLevel=2000");
        NpcController npc = Spawn(ReadConfigureInfo.ReadNpcInfo(20008));
        npc.getHurtListener(AngleManager.angleSkillInfos[0], 1, true, npc.npcPosition.x - 1);
        Host.Run(new[] { "wait 2" });
        Assert.False(npc.isActive);
        npc.setNpcInfo(0, 10, 0, 0, 0);
        npc.getHurtListener(AngleManager.angleSkillInfos[0], 1, true, npc.npcPosition.x - 1);
        // A second lethal hit leaves the monster active until its death animation has played.
        Assert.True(npc.isActive);
    }

    [Fact]
    public void SkillTaskCountsEachCastOfItsSkill_DistanceTaskShowsHowFarTheHeroWent()
    {
        Fight(14, "Sidestep=10000");
        for (int i = 1; i <= 3; i++)
        {
            Host.Run(new[] { "press btn_skill1", "frames 2", "release btn_skill1", "wait 2.2" });
            Assert.Equal(i + "/3", TextOf("TaskPanel(Clone)/info"));
        }
        Assert.Equal(GameState.End, GameSceneManager.gameState);

        Fight(18, "Sidestep=10000");
        Host.Run(new[] { "press btn_forward", "wait 2", "release btn_forward" });
        int metres = int.Parse(TextOf("TaskPanel(Clone)/info").Split('/')[0]);
        Assert.InRange(metres, 30, 200);
    }

    [Fact]
    public void SkillGuideOnLevel2LeadsSkill1IntoItsUpgradeSkill5AndCloses()
    {
        Fight(2, "ShowGameGuide=1", "OpenLevelId=2", "Sidestep=10000", "AttackLevel=30");
        Assert.Equal(GameState.Playing, GameSceneManager.gameState);
        Assert.NotNull(Find<SkillGuide>());
        Assert.Equal(1, PlayerPrefs.GetInt("ShowSkillGuide5"));
        Host.Run(new[] { "press btn_skill1", "frames 2", "release btn_skill1", "wait 2.5" });
        Assert.Equal(200015, Singleton<GameSceneManager>.Instance.currentSkillIds[1]);
        Assert.Equal("skillIcons_4", GameObject.Find("btn_skill2").GetComponent<Image>().sprite.name);
        Host.Run(new[] { "press btn_skill2", "frames 2", "release btn_skill2", "frames 2" });
        Assert.Null(Find<SkillGuide>());
        Assert.Equal(200014, Singleton<GameSceneManager>.Instance.currentSkillIds[1]);
    }

    [Fact]
    public void EveryDodgeShowsItsRisingLabelOverTheHeroAndPutsItBack()
    {
        Fight(1, "Sidestep=10000");
        Host.Run(new[] { "press btn_forward", "wait 1.5", "release btn_forward", "wait 1.2" });
        // 每个标签升起淡出, 一秒多一点就回到对象池
        Dictionary<Object, int> frames = new Dictionary<Object, int>();
        for (int i = 0; i < 600; i++)
        {
            Host.Run(new[] { "frames 1" });
            ShanbiController[] labels = Object.FindObjectsOfType(typeof(ShanbiController)).Cast<ShanbiController>().ToArray();
            foreach (ShanbiController label in labels)
            {
                Assert.InRange(label.transform.position.x, AngleManager.anglePosition.x - 1, AngleManager.anglePosition.x + 1);
                frames[label] = frames.TryGetValue(label, out int n) ? n + 1 : 1;
                // A label may stay at most 40 frames, a little over a second.
                Assert.InRange(frames[label], 1, 40);
            }
            // Labels gone this frame are forgotten, so a label reused from the pool counts from 1
            // again.
            foreach (Object gone in frames.Keys.Except(labels).ToArray()) frames.Remove(gone);
        }
        Assert.True(GameObject.Find("GamePool").GetComponentsInChildren<ShanbiController>(true).Length > 1);
    }

    [Fact]
    public void SkillSpendsEnergy_OpenSkillButtonsCountTheCooldownDownTogetherOncePerSecond()
    {
        GameSceneManager scene = Fight(1, "Sidestep=10000", "AttackLevel=30");
        Host.Run(new[] { "press btn_skill1", "frames 2", "release btn_skill1" });
        Assert.Equal("r_skill1", Action());
        Assert.Equal(80, scene.angleManager.energy);
        Assert.Equal("80/100", TextOf("blueInfo"));
        Text[] counts = Find<GameButtonController>().countDowns;
        Assert.Equal(new[] { "2S", "2S", "2S" }, counts.Take(3).Select(t => t.text));
        // The three counts tick down together: they read 1S after 1.05 s and are blank after 2.2 s
        // in all.
        Host.Run(new[] { "wait 1.05" });
        Assert.Equal(new[] { "1S", "1S", "1S" }, counts.Take(3).Select(t => t.text));
        Host.Run(new[] { "wait 1.15" });
        Assert.Equal("", counts[0].text);
        Assert.Equal("r_stand", Action());
    }

    // 技能位移走完给定的距离就停
    [Fact]
    public void SkillMoveStopsWhereItsDistanceEnds()
    {
        Fight(1, "Sidestep=10000");
        float x = AngleManager.anglePosition.x;
        // This is a move of distance -1 over 0.5 s. The 1.5 s wait leaves time to overshoot if the
        // move didn't stop, and the hero's x changes by +1.
        GameBgLayerManager.moveTime = 0.5f;
        GameBgLayerManager.moveDistance = -1f;
        GameBgLayerManager.move_style = 2;
        Host.Run(new[] { "wait 1.5" });
        Assert.Equal(1f, AngleManager.anglePosition.x - x, 3);
    }

    [Fact]
    public void BossHealthPhasesUseTheTotalRoundedToSevenths()
    {
        TestWorld.Launch();
        NPCPropertyInfo row = ReadConfigureInfo.ReadNpcInfo(30001);
        // Health 1000 rounds up to 1001 = 7 × 143, so the phase bounds are 858 (6 × 143), 572 and
        // 286. A bound itself still belongs to the higher phase.
        NPCPropertyInfo info = new NPCPropertyInfo { Id = row.Id, ResPath = row.ResPath, Health = 1000, AtkTime = row.AtkTime, SkillIds = row.SkillIds };
        BossController boss = new GameObject("boss").AddComponent<BossController>();
        boss.initNpcInfo(info, GlobalManager.getNpcFactory(info.ResPath));
        System.Type t = typeof(BossController);
        // 阶段 Step1..4 = [普通攻击次数, 技能次数]: 3 1 / 2 1 / 2 2 / 1 2, 分界 6/7, 4/7, 2/7 (总血量 1000 凑成 1001)
        foreach (var c in new[] { (858, "3 1"), (857, "2 1"), (572, "2 1"), (571, "2 2"), (286, "2 2"), (285, "1 2") })
        {
            t.GetField("health", Own).SetValue(boss, c.Item1);
            t.GetMethod("getHealthLevel", Own).Invoke(boss, null);
            Assert.Equal(1001, t.GetField("totalHealth", Own).GetValue(boss));
            Assert.Equal(c.Item2, string.Join(" ", (int[])t.GetField("attackTimes", Own).GetValue(boss)));
        }
    }

    // 阶段里没有技能次数的 Boss: 普通攻击打完一轮就重新数, 接着打
    [Fact]
    public void BossWhosePhaseHasNoSkillKeepsAttacking()
    {
        Fight(1, "Sidestep=10000", "Health=100000");
        BossController boss = Boss();
        int[] one = { 1, 0 };
        // Every phase has one attack and no skill, so the boss must restart its count to keep
        // attacking. Two attack sounds in 15 s show that restart.
        typeof(BossController).GetField("bossAiInfo", Own).SetValue(boss, new BossAiInfo { Step1 = one, Step2 = one, Step3 = one, Step4 = one });
        boss.setNpcInfo(0, 0);
        int heard = AudioSource.played.Count;
        Host.Run(new[] { "wait 15" });
        Assert.True(AudioSource.played.Skip(heard).Count(c => c == "boss_30001_attack") >= 2);
    }
}
