/*
 * Drives the map scene end to end through Host command scripts such as load, click, tap, drag and
 * wait. It checks scene objects, PlayerPrefs keys and static flags such as MapManager.canTouch and
 * MapTopInfo.onTipState. Each test starts from TestWorld.Launch, either directly or through Boot,
 * then steers state by writing PlayerPrefs keys before reloading the map through Return. Those
 * keys must therefore be set before Return is called. Payments are finished by calling
 * GamePayImpl.paySuccess directly, and a prompt that was left unpaid shows up as a payFailPoint_N
 * key set to 1.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The map scene: its load, scrolling, levels, stamina, sign-in, pop-ups, top bar and buttons, run through the host.</summary>
public class MapTests
{
    // 首次启动进入地图并关掉签到框; 之后的地图都是 "再次进入"
    private static void Boot()
    {
        // A fresh launch resets the saved keys, so stamina starts at 5 as the load test shows.
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 5", "click SignTip.closeBtnClick" });
    }

    // 从某个场景回到地图 (WinTip / FailTip / PausePanel 写入的 LastScene); 赢了回来时关卡路径先滑入, 之后才有弹框
    private static void Return(string lastScene)
    {
        // The map reads LastScene while it loads, so this key must be written before the load
        // command, not after it.
        PlayerPrefs.SetString("LastScene", lastScene);
        Host.Run(new[] { "load MapScene", "wait 5" });
    }

    /// <summary>
    /// Throws if no object has that name, so it doubles as an existence check.
    /// </summary>
    private static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void MapLoad_BuildsAngelCardTopBarButtonsAndLevelPath_AlsoAfterTheLastLevelIsWon()
    {
        TestWorld.Launch();
        // Three frames after the jump click the loading label is still showing, so the first
        // assert catches the scene mid-load.
        Host.Run(new[] { "load LoadScene", "frames 2", "click MapManager.OnJumpClick", "frames 3" });
        Assert.StartsWith("loading", Text("loadInfo"));
        Host.Run(new[] { "wait 5" });
        Assert.NotNull(GlobalManager.angle_factory);
        Assert.NotNull(GlobalManager.angle_skill_factory);
        Assert.NotNull(Find<MapAngelManager>());
        Assert.NotNull(Find<FunctionButtonManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MapTopInfo)));
        Assert.Equal("5", Find<MapTopInfo>().manulText.text);
        // On a first launch levels 2 to 5 are placed but level 1 is not; the LevelGuide object
        // asserted below stands in its place.
        for (int i = 2; i <= 5; i++) Assert.NotNull(GameObject.Find("level_" + i));
        Assert.Null(GameObject.Find("level_1"));
        Assert.NotNull(GameObject.Find("LevelGuide(Clone)"));
        Assert.Contains("bg_map", AudioSource.played);

        // An OpenLevelId of 201 lies past the last level. The map must still build its buttons and
        // place level_200 rather than a level_201.
        PlayerPrefs.SetInt("OpenLevelId", 201);
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 5" });
        Assert.NotNull(Find<FunctionButtonManager>());
        Assert.NotNull(GameObject.Find("level_200"));
    }

    [Fact]
    public void Scrolling_DragPagesInEarlierLevelsAndStopsAtTheNewest()
    {
        Boot();
        // With OpenLevelId 20 the view opens at the newest levels, so level_16 is off screen at
        // first.
        PlayerPrefs.SetInt("OpenLevelId", 20);
        Return("FailScene");
        Assert.Null(GameObject.Find("level_16"));
        // A positive drag pages back to earlier levels until level_9 is placed. The long negative
        // drag that follows overshoots, and the path stops with level_24 at x between 3 and 4.
        Host.Run(new[] { "drag 20 8", "wait 1" });
        Assert.NotNull(GameObject.Find("level_9"));
        Host.Run(new[] { "drag -20 60", "wait 1" });
        float x = GameObject.Find("level_24").transform.position.x;
        Assert.InRange(x, 3f, 4f);
    }

    [Fact]
    public void Scrolling_AfterAWinTheLevelPathSlidesInFromTheRight()
    {
        Boot();
        PlayerPrefs.SetInt("OpenLevelId", 5);
        PlayerPrefs.SetString("LastScene", "WinScene");
        // Ten frames after a WinScene return the layer is still at x 2; after five seconds it has
        // slid to 0.
        Host.Run(new[] { "load MapScene", "frames 10" });
        Transform layer = GameObject.Find("LevelLayerManager(Clone)").transform;
        Assert.Equal(2f, layer.position.x);
        Host.Run(new[] { "wait 5" });
        Assert.Equal(0f, layer.position.x);
    }

    [Fact]
    public void EnterLevel_GuideOpensLevel1_StartSpendsStaminaAndLoadsGameScene()
    {
        Boot();
        Assert.False(GameObject.Find("level_1") != null);
        Host.Run(new[] { "click LevelGuide.enterGame", "frames 1" });
        Assert.Equal("第1关", Text("levelName"));
        // Starting costs one stamina point, 5 → 4. LastScene becomes MapScene so the game scene
        // knows where to return.
        Host.Run(new[] { "click EnterManager.BtnStartClick", "frames 2" });
        Assert.NotNull(GameObject.Find("GameSceneManager"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelId"));
        Assert.Equal(4, PlayerPrefs.GetInt("AngelManual"));
        Assert.Equal("MapScene", PlayerPrefs.GetString("LastScene"));
    }

    [Fact]
    public void EnterLevel_TapOpensDialog_CloseGivesTouchBack_NoStaminaOpensShop()
    {
        Boot();
        PlayerPrefs.SetInt("OpenLevelId", 3);
        PlayerPrefs.SetInt("IsGoldLevel", 1);
        Return("FailScene");
        // Level 4 is past OpenLevelId 3, so tapping it opens no dialog.
        Host.Run(new[] { "tap level_4" });
        Assert.Null(Find<EnterManager>());
        Host.Run(new[] { "tap level_2", "click EnterManager.BtnCloseClick", "frames 1" });
        Assert.Null(Find<EnterManager>());
        Assert.True(MapManager.canTouch);
        Host.Run(new[] { "tap level_2", "click EnterManager.BtnStartClick", "frames 2" });
        // A normal start clears the IsGoldLevel flag that was set before the return.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevelId"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsGoldLevel"));

        // With zero stamina a tap opens the stamina shop (ManualTip) instead of the level dialog.
        PlayerPrefs.SetInt("AngelManual", 0);
        Return("FailScene");
        Host.Run(new[] { "tap level_1" });
        Assert.Null(Find<EnterManager>());
        Assert.NotNull(Find<ManualTip>());
        Assert.True(MapTopInfo.onTipState);
    }

    [Fact]
    public void GoldLevel7_FreeTheFirstTime_ThenTickets_ElsePayPoint3()
    {
        Boot();
        PlayerPrefs.SetInt("OpenLevelId", 8);
        Return("FailScene");
        // The first entry into gold level 7 needs no ticket and costs one stamina point, 5 → 4.
        Host.Run(new[] { "tap level_7", "click EnterManager.BtnStartClick", "frames 2" });
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevelId"));
        Assert.NotNull(GameObject.Find("GameSceneManager"));

        Return("FailScene");
        // On a second visit with no tickets the tap shows no dialog. It raises pay point 3 and
        // gives touch back to the map.
        Host.Run(new[] { "tap level_7", "frames 2" });
        Assert.Null(Find<EnterManager>());
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_3"));
        Assert.True(MapManager.canTouch);

        PlayerPrefs.SetInt("GoldLevelTimes", 2);
        // Two tickets allow entry: one ticket is used (2 → 1) and one stamina point (4 → 3).
        Host.Run(new[] { "tap level_7", "click EnterManager.BtnStartClick", "frames 2" });
        Assert.Equal(1, PlayerPrefs.GetInt("GoldLevelTimes"));
        Assert.Equal(3, PlayerPrefs.GetInt("AngelManual"));

        // 付费成功 (只有测试自己调用): 给 3 次, 立即用掉一次进入金币关卡
        PlayerPrefs.SetInt("GoldLevelTimes", 0);
        Return("FailScene");
        Host.Run(new[] { "tap level_7" });
        // The tap with no tickets has just raised the prompt. The success payload gives 3 tickets
        // and entry uses one at once, leaving 2, with IsGoldLevel set for the fight.
        Find<GamePayImpl>().paySuccess("3;3;3");
        Host.Run(new[] { "frames 2" });
        Assert.NotNull(GameObject.Find("GameSceneManager"));
        Assert.Equal(2, PlayerPrefs.GetInt("GoldLevelTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGoldLevel"));
    }

    [Fact]
    public void StaminaShop_BuysOneOrFivePoints_TooFewDiamondsAsksPayPoint7()
    {
        Boot();
        PlayerPrefs.SetInt("AngelManual", 0);
        // With no diamonds the buy button raises pay point 7 and leaves stamina at 0.
        Host.Run(new[] { "click MapTopInfo.ManualButtonClick", "click ManualTip.BtnBuyClick", "frames 2" });
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_7"));
        Assert.Equal(0, PlayerPrefs.GetInt("AngelManual"));
        PlayerPrefs.SetInt("AngleDiamonds", 12);
        // The first buy fails again. Switching to the five-point option and buying then succeeds,
        // and 12 diamonds pay for 1 + 5 = 6 points in total, leaving 0.
        Host.Run(new[] { "click ManualTip.BtnBuyClick", "click ManualTip.BtnManual5Click", "click ManualTip.BtnBuyClick", "frames 2" });
        Assert.Equal(6, PlayerPrefs.GetInt("AngelManual"));
        Assert.Equal(0, PlayerPrefs.GetInt("AngleDiamonds"));
        Assert.Equal("6", Find<MapTopInfo>().manulText.text);
        Host.Run(new[] { "click ManualTip.BtnCloseClick" });
        Assert.False(MapTopInfo.onTipState);
    }

    [Fact]
    public void StaminaRegeneration_OnePointPer600Seconds_CountdownBetween_CappedAt5()
    {
        Boot();
        // 计时从 start 开始, 已计的秒数放在 AlreadyCountTime 里
        Func<int, int, DateTime, int> regen = (manual, counted, start) =>
        {
            PlayerPrefs.SetInt("AngelManual", manual);
            PlayerPrefs.SetInt("startRevivorManual", 1);
            // The start time keeps only day, hour, minute and second, with no month. The
            // month-crossing case below depends on this.
            PlayerPrefs.SetString("ReviveManulTime", start.ToString("ddHHmmss"));
            PlayerPrefs.SetInt("AlreadyCountTime", counted);
            Return("FailScene");
            return PlayerPrefs.GetInt("AngelManual");
        };
        // 100 seconds counted is less than a point, so stamina stays 2. The remaining 500 s shows
        // as 08:20, or 07:xx once a few seconds have passed.
        Assert.Equal(2, regen(2, 100, DateTime.Now));
        Assert.Matches("剩余时间 0[78]:[0-9]{2}", Find<MapTopInfo>().manualTime.text);
        // 1250 s counted gives two points (1200 s), 2 → 4. The leftover 50 s carries over, and the
        // timer stays running because stamina is still below 5.
        Assert.Equal(4, regen(2, 1250, DateTime.Now));
        Assert.InRange(PlayerPrefs.GetInt("AlreadyCountTime"), 0, 60);
        Assert.Equal(1, PlayerPrefs.GetInt("startRevivorManual"));
        // 上个月最后一天、比现在的时刻晚十分钟开始计时: 换月了, 已过了近一天以上
        Assert.Equal(5, regen(2, 0, DateTime.Now.AddDays(-DateTime.Now.Day).AddMinutes(10)));
        // 4 + 2 would be 6, so stamina is capped at 5 and the timer flag is cleared.
        Assert.Equal(5, regen(4, 1250, DateTime.Now));
        Assert.Equal(0, PlayerPrefs.GetInt("startRevivorManual"));
        Assert.Equal("5", Find<MapTopInfo>().manulText.text);
    }

    [Fact]
    public void SignIn_FirstVisitSignsDay1_DayCycle_ResignCosts5Diamonds_NewCycleAfter7Days()
    {
        TestWorld.Launch();
        // The first launch opens the sign-in box; signing day 1 gives 10000 gold, marks slot 0 and
        // swaps the box for the reward tip.
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 5", "click SignTip.SignCurrentDayClick", "frames 1" });
        Assert.Equal(10000, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0 }, PrefsUtil.GetArrayInt("signMark"));
        Assert.Null(Find<SignTip>());
        Assert.NotNull(Find<SignRewardTip>());

        string day = "yyyy-MM-dd 00:00:00";
        // The cycle began three days ago, so today is slot 3. Signing it adds 15000 gold (10000 →
        // 25000), and days 2 and 3 stay unsigned.
        PlayerPrefs.SetString("showSignDay", DateTime.Now.AddDays(-3).ToString(day));
        PlayerPrefs.SetString("LastSignTime", DateTime.Now.AddDays(-1).ToString(day));
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 5", "click SignTip.SignCurrentDayClick", "frames 1" });
        Assert.Equal(25000, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal(new[] { 1, 0, 0, 1, 0, 0, 0 }, PrefsUtil.GetArrayInt("signMark"));

        // Re-signing a missed day with no diamonds opens the diamond shop. Buying item 8 there
        // raises pay point 8.
        Host.Run(new[] { "click FunctionButtonManager.SignInClick", "click SignTip.SignDay2Click", "frames 1" });
        Assert.NotNull(Find<DiamondsShopView>());
        Host.Run(new[] { "click DiamondsShopView.BtnBuyClick 8", "frames 2", "click DiamondsShopView.OnBtnCloseClick" });
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_8"));
        PlayerPrefs.SetInt("AngleDiamonds", 6);
        // With 6 diamonds the re-sign goes through and the balance ends at 11, so day 2's reward
        // outweighs its cost.
        Host.Run(new[] { "click SignTip.SignDay2Click", "frames 1" });
        Assert.Equal(11, PlayerPrefs.GetInt("AngleDiamonds"));
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 0, 0 }, PrefsUtil.GetArrayInt("signMark"));

        // A cycle that began eight days ago has run out. On load the day count and all seven marks
        // reset, and the box opens again.
        PlayerPrefs.SetString("showSignDay", DateTime.Now.AddDays(-8).ToString(day));
        PlayerPrefs.SetString("LastSignTime", DateTime.Now.AddDays(-1).ToString(day));
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 5" });
        Assert.Equal(0, PlayerPrefs.GetInt("SignDayCount"));
        Assert.Equal(new int[7], PrefsUtil.GetArrayInt("signMark"));
        Assert.NotNull(Find<SignTip>());
    }

    [Fact]
    public void PopUpChain_OneTipPerWinReturn_InOrder_ThenPayPrompt()
    {
        Boot();
        // Each flag set here queues one tip. Every WinScene return shows only the next tip in the
        // chain, so the same return is repeated to step through them.
        PlayerPrefs.SetInt("OpenLevelId", 7);
        PlayerPrefs.SetInt("FirseChangeWear", 1);
        PlayerPrefs.SetInt("showGoldLevelTip", 1);
        PlayerPrefs.SetInt("ShowPayPoint", 1);
        Return("WinScene");
        // The first tip is the level reward: 10000 gold, confirmed by a drop message.
        Host.Run(new[] { "click LevelRewardTip.OnButtonClick", "wait 1" });
        Assert.Equal(10000, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal("获得金币10000", Find<GetDropDesc>().info.text);

        Return("WinScene");
        Assert.Equal("大侠,多余的装备会自动放进背包哦!", Find<RoleTip>().tipText.text);
        Return("WinScene");
        Assert.NotNull(Find<OpenFunctionTip>());
        // Showing the feature tip moves showGoldLevelTip from 1 to 2, so it is not shown again.
        // The new button prefab appears 1.5 s later.
        Assert.Equal(2, PlayerPrefs.GetInt("showGoldLevelTip"));
        Host.Run(new[] { "wait 1.5" });
        Assert.NotNull(Find<OpenBtnPrefab>());

        Return("WinScene");
        // The last link clears ShowPayPoint and raises pay point 1. The wing buy button appears
        // and the map stays touchable.
        Assert.Equal(0, PlayerPrefs.GetInt("ShowPayPoint"));
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_1"));
        Assert.NotNull(GameObject.Find("wingBuy"));
        Assert.True(MapManager.canTouch);

        // Paying point 1 grants the wing and wears item 310001. It clears the point, hides its buy
        // button and ends with the state back at PAY_END.
        Find<GamePayImpl>().paySuccess("1;1;1");
        Host.Run(new[] { "frames 1" });
        Assert.NotNull(Find<FightUpTip>());
        Assert.True(RoleView.showWingBtn);
        Assert.Equal(1, PlayerPrefs.GetInt("hasWing"));
        Assert.Contains(310001, PrefsUtil.GetArrayInt("WearDecorationIds"));
        Assert.Equal(0, PlayerPrefs.GetInt("payFailPoint_1"));
        Assert.Null(GameObject.Find("wingBuy"));
        Assert.Equal(Pay_State.PAY_END, GamePayImpl.payState);

        // 失败回来: FailTip 选的去处
        PlayerPrefs.SetInt("action_type", 1);
        // action_type 1, written by FailTip, opens the lottery on return and is then reset to 0.
        Return("FailScene");
        Assert.NotNull(Find<Lotterydiamond>());
        Assert.Equal(0, PlayerPrefs.GetInt("action_type"));
    }

    [Fact]
    public void GoldAndDiamonds_BuyGoldFor10Diamonds_DiamondButtonsAskPayPoints()
    {
        Boot();
        // With no diamonds, buying gold raises pay point 7.
        Host.Run(new[] { "click MapTopInfo.GoldBuyClick", "click BuyGoldTip.GetGoldClick", "frames 2" });
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_7"));
        PlayerPrefs.SetInt("AngleDiamonds", 25);
        // 10000 gold costs 10 diamonds: 25 → 15. The top bar shows the new gold.
        Host.Run(new[] { "click BuyGoldTip.GetGoldClick", "frames 1" });
        Assert.Equal(10000, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal(15, PlayerPrefs.GetInt("AngleDiamonds"));
        Assert.Equal("10000", Find<MapTopInfo>().angleGold.text);
        Host.Run(new[] { "click BuyGoldTip.OnBtnCloseClick" });
        Assert.False(MapTopInfo.onTipState);

        PlayerPrefs.SetInt("payFailPoint_7", 0);
        Host.Run(new[] { "click MapTopInfo.DiamondBuyClick", "frames 2" });
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_7"));
        // The payload adds its last field, 170, to the 15 diamonds left, giving 185.
        Find<GamePayImpl>().paySuccess("7;6;170");
        Host.Run(new[] { "frames 1" });
        Assert.Equal(185, PlayerPrefs.GetInt("AngleDiamonds"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(GetDropDesc)), d => ((GetDropDesc)d).info.text == "获得钻石170个");
    }

    [Fact]
    public void FunctionButtons_PayButtonsShowAfterAnUnpaidAnswer_OthersOpenTheirScreensOrReachAndroid()
    {
        Boot();
        Assert.Null(GameObject.Find("suitBuy"));
        // Each pay button asks for its point and stays unpaid, which shows the suit, role and wing
        // buy buttons. The output also logs the Android calls from More Games and Escape, yet the
        // map stays loaded with no pay tip open.
        string said = AndroidCalls("click FunctionButtonManager.SuitBuyClick", "click FunctionButtonManager.RoleBuyClick", "click FunctionButtonManager.WingBuyClick",
            "click FunctionButtonManager.GoldLevelClick", "frames 2", "click FunctionButtonManager.onMoreGameClick", "key Escape");
        Assert.NotNull(GameObject.Find("suitBuy"));
        Assert.NotNull(GameObject.Find("roleBuy"));
        Assert.NotNull(GameObject.Find("wingBuy"));
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_3"));
        Assert.Contains("android: doMoreGame()", said);
        Assert.Contains("android: quitGameRequest()", said);
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Null(GameObject.Find("GamePayTip(Clone)"));

        Host.Run(new[] { "click FunctionButtonManager.QiFuClick", "click FunctionButtonManager.skillClick",
            "click FunctionButtonManager.RoleClick", "click FunctionButtonManager.onAboutClick", "frames 1" });
        Assert.NotNull(Find<Lotterydiamond>());
        Assert.NotNull(Find<SkillViewManager>());
        Assert.NotNull(Find<RoleView>());
        Assert.NotNull(GameObject.Find("AboutTip(Clone)"));

        PlayerPrefs.SetInt("showGoldLevelTip", 2);
        PlayerPrefs.SetInt("GoldLevelTimes", 1);
        // With the gold-level tip done and a ticket held, refreshing the buttons shows
        // goldLevelBuy. Clicking it enters the gold level and uses the ticket, 1 → 0.
        Host.Run(new[] { "click FunctionButtonManager.updateBtnInfo" });
        Assert.NotNull(GameObject.Find("goldLevelBuy"));
        Host.Run(new[] { "click FunctionButtonManager.GoldLevelClick", "frames 1" });
        Assert.NotNull(GameObject.Find("GameSceneManager"));
        Assert.Equal(0, PlayerPrefs.GetInt("GoldLevelTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGoldLevel"));
    }
}
