/*
 * Drives the map screens through Host.Run scripts of clicks, waits and frame steps, then checks
 * the saved player state, the backpack and the visible UI objects. Each screen test first calls
 * Map, which launches the game, loads the map scene, writes prefs and seeds Unity's random
 * generator. The draw results asserted later depend on that seed. A few tests skip the scripts and
 * call GamePropManager and ReadConfigureInfo directly, checking backpack bookkeeping, suit bonuses
 * and config lookups.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 地图上的界面: 抽奖、技能、角色与升阶、背包、装备规则、奖励队列、礼包面板
public class ScreenTests
{
    // 启动游戏进入地图, 再改存档: "键=值", 背包和穿戴的键写成数组字符串 (如 "BackpackIds=312101,320001")
    private static void Map(params string[] prefs)
    {
        TestWorld.Launch();
        // The prefs are written only after the scene has loaded and these waits have run.
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 4" });
        foreach (string p in prefs)
        {
            // Each entry holds exactly one '='. The key goes to kv[0] and the value to kv[1].
            string[] kv = p.Split('=');
            // Backpack and worn lists stay comma-joined strings, for example
            // "BackpackNums=2,1,1,1". Any other key must parse as an int.
            if (kv[0].StartsWith("Backpack") || kv[0].StartsWith("Wear")) PlayerPrefs.SetString(kv[0], kv[1]);
            else PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        }
        // The fixed seed makes the lottery give the same items on every run, so counts like the
        // four lit suit icons stay stable.
        Random.InitState(7);
    }

    /// <summary>
    /// FindObjectsOfType returns plain Objects, so Cast turns them into T for LINQ use.
    /// </summary>
    private static T[] All<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

    /// <summary>
    /// Sums the stack counts rather than counting entries, so a stack of 2 adds 2.
    /// </summary>
    private static int BackpackCount() { return GamePropManager.Instance.BackpackNums.Sum(); }

    [Fact]
    public void GoldDrawTakesTheGoldAndEveryItemReachesTheBackpackThroughTheRewardQueue_AlsoAfterBackDuringTheDraw()
    {
        // 引导箭头是上次运行时打开抽奖留下的: 标志还在, 这次没有箭头; 开箱时按返回, 道具飞出时再按一次
        Map("AngleGold=20000", "FirstOpenLottery=1");
        // The first back press comes three frames into the draw, while the chest is opening.
        Host.Run(new[] { "click FunctionButtonManager.QiFuClick", "wait 1", "click Lotterydiamond.goldLotteryClick", "frames 3", "click Lotterydiamond.BtnBackClick" });
        Assert.Equal(Vector3.zero, Find<Lotterydiamond>().showLotteryPart.transform.localScale);
        // The second back press lands while the items fly out. The 20000 gold buys exactly one
        // gold draw, leaving 0.
        Host.Run(new[] { "wait 0.7", "click Lotterydiamond.BtnBackClick", "wait 6" });
        Assert.Equal(0, AngleInfo.Angle.Gold);
        Assert.Equal("该部位还没有装备，是否立即穿戴?", Find<RewardPropTip>().desc.text);
        // Keeps each offered item in the backpack, one tip at a time. The loop stops early once no
        // tip is left and allows at most five tips.
        for (int i = 0; i < 5 && Find<RewardPropTip>() != null; i++) Host.Run(new[] { "click RewardPropTip.OnBackpackClick", "wait 2" });
        Assert.Equal(5, BackpackCount());
        Assert.False(RewardTipManager.RewardOnTip);
    }

    [Fact]
    public void LotteryDrawAgainAfterBackShowsTheItemsInThePanel_SuitGlowFollowsTheItem_NoGoldOpensBuyGoldTip()
    {
        // All six slots are filled by one set, so the suit glow can be checked against each drawn
        // item.
        Map("AngleGold=20000", "AngleDiamonds=50", "OpenLevelId=51", "WearDecorationIds=316101,316201,316301,316401,316501,316601");
        Host.Run(new[] { "click FunctionButtonManager.QiFuClick", "wait 1", "click Lotterydiamond.diamondLotteryClick", "wait 6" });
        Lotterydiamond lottery = Find<Lotterydiamond>();
        // Only the draw's own items are counted, the ones parented directly under the lottery
        // panel.
        LotteryItem[] drawn = All<LotteryItem>().Where(x => x.transform.parent == lottery.transform).ToArray();
        Assert.Equal(5, drawn.Length);
        Assert.Equal(4, drawn.Count(x => x.icon_light.activeInHierarchy));
        Host.Run(new[] { "click Lotterydiamond.BtnBackClick", "click Lotterydiamond.goldLotteryClick", "wait 6" });
        drawn = All<LotteryItem>().Where(x => x.transform.parent == lottery.transform).ToArray();
        Assert.Equal(5, drawn.Length);
        Assert.DoesNotContain(drawn, x => x.icon_light.activeInHierarchy);
        // Both draws of five items end in the backpack: 5 + 5 = 10.
        Assert.Equal(10, BackpackCount());
        // The earlier gold draw took the 20000 back to 0, so this one opens the buy-gold tip.
        Host.Run(new[] { "click Lotterydiamond.goldLotteryClick" });
        Assert.NotNull(Find<BuyGoldTip>());
        Assert.Equal(0, AngleInfo.Angle.Gold);
    }

    [Fact]
    public void SkillScreenShowsTheChosenSkillAndLocksTheUpgradesAboveTheOpenLevel()
    {
        // With open level 2, the upgrade lock 2 is shown and lock 5 is hidden.
        Map("OpenLevelId=2");
        Host.Run(new[] { "click FunctionButtonManager.skillClick", "wait 2", "click SkillRightPart.skill4CLick", "click SkillLeftPart.PlayClick" });
        SkillRightPart right = Find<SkillRightPart>();
        Assert.True(right.close2Obj.activeInHierarchy);
        Assert.False(right.close5Obj.activeInHierarchy);
        Assert.Equal("天使之拥", Find<SkillLeftPart>().name_text.text);
        Assert.Equal("天使之拥可进阶为天使降临", Find<SkillLeftPart>().skill_next_desc.text);
        AngelSkillView preview = Find<AngelSkillView>();
        // The preview's play button comes back after its clip, about four seconds.
        Host.Run(new[] { "wait 4" });
        Assert.True(preview.play.activeInHierarchy);
        Host.Run(new[] { "tap play" });
        Assert.False(preview.play.activeInHierarchy);
        // Unity destroys objects at the end of the frame, so one frame must pass before Find
        // returns null.
        Host.Run(new[] { "click SkillViewManager.CloseClick", "frames 1" });
        Assert.Null(Find<SkillViewManager>());
        Assert.True(MapManager.canTouch);
    }

    [Fact]
    public void RankUpThroughTheGuideTakesTheGoldAndRaisesTheStats_TooLittleGoldOpensBuyGoldTip()
    {
        // The rank-up guide flag is set, so the clicks go through the guide buttons.
        Map("AngleGold=3000", "guideRoleUp=1");
        int attack = AngleInfo.Angle.AttackLevel, health = AngleInfo.Angle.Health, effective = AngleInfo.Angle.Effective;
        // The read values are the baseline for the +20 attack and +240 health deltas checked
        // below.
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2", "click RoleUpClickGuide.OnButtonClick", "click RoleUpTipClick.OnButtonClick" });
        Assert.Equal(2, AngleInfo.Angle.Rank);
        // Rank 2 costs 1500, the value getRoleUpNeed(2) gives in the config test, so 3000 − 1500 =
        // 1500.
        Assert.Equal(1500, AngleInfo.Angle.Gold);
        Assert.Equal(attack + 20, AngleInfo.Angle.AttackLevel);
        Assert.Equal(health + 240, AngleInfo.Angle.Health);
        Assert.True(AngleInfo.Angle.Effective > effective);
        Assert.Equal((attack + 20) + "", Find<AngelInfoPart>().attackInfo.text);
        // The 1500 left is not enough for the next rank, so the tip opens the buy-gold tip and the
        // rank stays at 2.
        Host.Run(new[] { "wait 4", "click RoleUpTip.OnUpBtnClick" });
        Assert.NotNull(Find<BuyGoldTip>());
        Assert.Equal(2, AngleInfo.Angle.Rank);
    }

    [Fact]
    public void RankUpSecondTapDuringTheAnimationDoesNotRankUpAgain()
    {
        Map("AngleGold=100000");
        // The second tap lands 1.5 s into the rank-up animation and must be ignored.
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2", "click AngelInfoPart.OnRoleUpClick",
            "click RoleUpTip.OnUpBtnClick", "wait 1.5", "click RoleUpTip.OnUpBtnClick", "wait 3" });
        Assert.Equal(2, AngleInfo.Angle.Rank);
        // Once the animation has ended, a tap ranks up again from 2 to 3.
        Host.Run(new[] { "click RoleUpTip.OnUpBtnClick" });
        Assert.Equal(3, AngleInfo.Angle.Rank);
    }

    [Fact]
    public void FightPowerTipReusedForAOneDigitChangeShowsOneDigit()
    {
        Map("AngleGold=100000", "BackpackIds=312101", "BackpackNums=1");
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2", "click AngelInfoPart.OnRoleUpClick", "click RoleUpTip.OnUpBtnClick", "wait 6" });
        // 战力比上次显示的多 5, 卖掉一件装备后提示战力变化
        MapManager.fightValue = AngleInfo.Angle.Effective - 5;
        // The sale triggers the fight-power tip again, reused from the rank-up. Its change is 5, a
        // single digit.
        Host.Run(new[] { "click BackpackItem.onItemClick", "click PropInfoView.OnRightBtnClick", "wait 2.2" });
        // Only one of the first five old-value digit images may stay active, showing "5".
        Assert.Single(Find<FightUpTip>().oldNums.Take(5), i => i.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BackpackItemsOpenTheirDialogs_TwoSuitPiecesShowTheSuitText_SellingAddsTheSellMoney()
    {
        // All five backpack entries have count 1. The item guide flag is on.
        Map("BackpackIds=314101,314201,312101,313101,320001", "BackpackNums=1,1,1,1,1", "guideProp=1");
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2" });
        BackpackItem[] items = All<BackpackItem>();
        Assert.True(items[2].canUp.activeInHierarchy);
        Assert.False(items[4].canUp.activeInHierarchy);
        // Wearing the guided piece moves 314201 into the worn list.
        Host.Run(new[] { "click PropLookGuide.onItemClick", "click SuitInfoView.LeftButtonClick", "wait 1" });
        Assert.Equal(new[] { 314201 }, GamePropManager.Instance.WearDecorationIds);
        // A second piece of the same set makes a two-piece suit. This yields the same bonus array
        // {60, 40, 0, 0, 0} as the direct suit test.
        Host.Run(new[] { "click BackpackItem[1].onItemClick", "click SuitInfoView.LeftButtonClick", "wait 1" });
        Assert.Equal(1, Find<GridViewManager>().clickSequence);
        Assert.Equal("激活天使套装2件属性", Find<SuitActiveTip>().info.text);
        Assert.Equal(new[] { 60, 40, 0, 0, 0 }, PrefsUtil.GetArrayInt("SuitAddValue"));
        Assert.False(items[2].canUp.activeInHierarchy);
        // Two pieces are worn, leaving 312101, 313101 and 320001. Selling removes 312101, and the
        // gold then reads 100.
        Host.Run(new[] { "click BackpackItem[3].onItemClick", "click PropInfoView.OnRightBtnClick" });
        Assert.Equal(100, AngleInfo.Angle.Gold);
        Assert.Equal(new[] { 313101, 320001 }, GamePropManager.Instance.BackpackIds);
        Assert.False(items[3].IsVisible);
    }

    [Fact]
    public void EmptyBackpackBuildsItsGridWithoutTheItemGuide()
    {
        Map("guideProp=1");
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2" });
        Assert.NotNull(GameObject.Find("NullPropView(Clone)"));
        Assert.Null(GameObject.Find("PropLookGuide(Clone)"));
    }

    [Fact]
    public void BulkSaleSellsOnlyTheChosenQualitiesOfEquipment()
    {
        // The first id is stacked twice, and the other three ids once each.
        Map("BackpackIds=312101,313101,314101,320001", "BackpackNums=2,1,1,1");
        Host.Run(new[] { "click FunctionButtonManager.RoleClick", "wait 2", "click GridViewManager.OnSaleAllClick",
            "click PropSaleTip.OnChoice_1Click", "click PropSaleTip.OnCheck_3Click", "click PropSaleTip.OnConfirmBtnClick", "frames 2" });
        Assert.Equal(500, AngleInfo.Angle.Gold);
        Assert.Equal(new[] { 312101, 320001 }, GamePropManager.Instance.BackpackIds);
        Assert.Equal(new[] { 2, 1 }, GamePropManager.Instance.BackpackNums);
        // Three item objects remain, matching the total of the stack counts 2 + 1.
        Assert.Equal(3, All<BackpackItem>().Length);
    }

    [Fact]
    public void SuitBonusesCountTwoFourAndSixWornPiecesButNoWing_StatsAddRankAndSuit()
    {
        // These calls go straight to the prop manager, without UI clicks.
        Map();
        GamePropManager props = GamePropManager.Instance;
        // Three pieces of set 1 count as 2, so the count drops to the lower even tier. The lone
        // 315101 counts for nothing.
        props.WearDecorationIds = new[] { 314101, 314201, 314301, 315101 };
        Assert.Equal(new[] { 60, 40, 0, 0, 0 }, props.setSuit());
        Assert.Equal(new[] { 1 }, PrefsUtil.GetArrayInt("WearSuitIds"));
        Assert.Equal(new[] { 2 }, PrefsUtil.GetArrayInt("WearSuitCounts"));
        // Four pieces of one set and two of another give two entries with counts {4, 2}. Their
        // bonuses add up to {160, 100, 800, 0, 0}.
        props.WearDecorationIds = new[] { 314101, 314201, 314301, 314401, 315501, 315601 };
        Assert.Equal(new[] { 160, 100, 800, 0, 0 }, props.setSuit());
        Assert.Equal(new[] { 1, 2 }, PrefsUtil.GetArrayInt("WearSuitIds"));
        Assert.Equal(new[] { 4, 2 }, PrefsUtil.GetArrayInt("WearSuitCounts"));
        // All six pieces of set 1 give count 6. The seventh id adds nothing.
        props.WearDecorationIds = new[] { 314101, 314201, 314301, 314401, 314501, 314601, 310001 };
        Assert.Equal(new[] { 60, 40, 800, 500, 500 }, props.setSuit());
        Assert.Equal(new[] { 6 }, PrefsUtil.GetArrayInt("WearSuitCounts"));
        // The stat refresh uses the rank set here, the worn items, the base prefs and the last
        // suit result. Attack gains its 60, health its 800 and sidestep its 500.
        AngleInfo.Angle.Rank = 3;
        props.refrashAnglePreprotyInfos();
        Assert.Equal(135 + 100 + 40 + PlayerPrefs.GetInt("BaseAttackLevel") + 60, AngleInfo.Angle.AttackLevel);
        Assert.Equal(900 + 1000 + 480 + PlayerPrefs.GetInt("BaseHealth") + 800, AngleInfo.Angle.Health);
        Assert.Equal(600 + PlayerPrefs.GetInt("BaseSidestep") + 500, AngleInfo.Angle.Sidestep);
        // The effective power is attack·2 + protect·0.8 + health·0.1 + crit + sidestep − 500, with
        // the fraction dropped by the int cast.
        Assert.Equal((int)(AngleInfo.Angle.AttackLevel * 2f + AngleInfo.Angle.ProtectLevel * 0.8f + AngleInfo.Angle.Health * 0.1f
            + AngleInfo.Angle.Crit + AngleInfo.Angle.Sidestep - 500f), AngleInfo.Angle.Effective);
    }

    [Fact]
    public void BackpackAddsToAnEntryOrAppends_RemovingAllOfAnEntryDropsIt()
    {
        Map();
        GamePropManager props = GamePropManager.Instance;
        // Adding an id already present raises its count: 1 + 2 = 3. A new id is appended in order.
        props.addBackPackId(312101, 1);
        props.addBackPackId(320001, 2);
        props.addBackPackId(312101, 2);
        Assert.Equal(new[] { 312101, 320001 }, props.BackpackIds);
        Assert.Equal(new[] { 3, 2 }, props.BackpackNums);
        // Taking 1 of 3 leaves 2. Taking all 2 of 320001 drops both its id and its count.
        props.MinusBackPackId(312101, 1);
        props.MinusBackPackId(320001, 2);
        Assert.Equal(new[] { 312101 }, props.BackpackIds);
        Assert.Equal(new[] { 2 }, props.BackpackNums);
    }

    [Fact]
    public void RewardQueueOffersEachBetterPieceAndWearingItSwapsTheWornOneIntoTheBackpack()
    {
        Map("AngleDiamonds=50", "WearDecorationIds=312101,312201,312301,312401,312501,312601");
        // Refreshing first makes the baseline power include the six worn pieces.
        GamePropManager.Instance.refrashAnglePreprotyInfos();
        int effective = AngleInfo.Angle.Effective;
        // The 50 diamonds buy exactly one diamond draw, leaving 0.
        Host.Run(new[] { "click FunctionButtonManager.QiFuClick", "wait 1", "click Lotterydiamond.diamondLotteryClick", "wait 6" });
        Assert.Equal(0, AngleInfo.Angle.Diamonds);
        Assert.Equal("比当前穿戴的装备更好，是否立即更换?", Find<RewardPropTip>().desc.text);
        // Each wear swaps the old piece into the backpack, so six stay worn and 6 + 5 items are
        // kept in total.
        for (int i = 0; i < 5 && Find<RewardPropTip>() != null; i++) Host.Run(new[] { "click RewardPropTip.OnWearClick", "wait 3" });
        Assert.False(RewardTipManager.RewardOnTip);
        Assert.Equal(6, GamePropManager.Instance.WearDecorationIds.Length);
        Assert.Equal(6 + 5, GamePropManager.Instance.WearDecorationIds.Length + BackpackCount());
        Assert.True(AngleInfo.Angle.Effective > effective);
        // After the swaps, the map's shown fight value must equal the new effective power.
        Assert.Equal(AngleInfo.Angle.Effective, MapManager.fightValue);
    }

    [Fact]
    public void RewardBetterThanAPieceOfAnActiveSuitWarnsAndCanBeKept()
    {
        Map("AngleDiamonds=50", "WearDecorationIds=314101,314201,314301,314401,314501,314601");
        // Computing the suit first registers the full six-piece set before the draw.
        GamePropManager.Instance.setSuit();
        Host.Run(new[] { "click FunctionButtonManager.QiFuClick", "wait 1", "click Lotterydiamond.diamondLotteryClick", "wait 6" });
        // Four of the five drawn items go straight to the backpack. The fifth waits in the tip,
        // asking about the suit.
        Assert.Equal(4, BackpackCount());
        Assert.Equal("更换后将失去天使套装效果，是否更换?", Find<RewardPropTip>().desc.text);
        // Keeping it adds the fifth item, an id above 316000, and the worn set stays at 6.
        Host.Run(new[] { "click RewardPropTip.OnBackpackClick", "wait 1" });
        Assert.Equal(5, BackpackCount());
        Assert.Contains(GamePropManager.Instance.BackpackIds, id => id > 316000);
        Assert.Equal(new[] { 6 }, PrefsUtil.GetArrayInt("WearSuitCounts"));
        Assert.False(RewardTipManager.RewardOnTip);
    }

    [Fact]
    public void OfferPanelsShowTheirItemsAskForTheirPayPointsAndClose()
    {
        Map();
        // Opening each offer's pay button records 1 under that offer's pay-fail point key: 2 for
        // the monthly offer, 3 for the first-pay offer.
        Host.Run(new[] { "add MonthPayManager", "frames 1", "click MonthPayManager.OnPayClick", "frames 2" });
        Assert.Equal("equip_4_5", Find<MonthPayManager>().icons[0].sprite.name);
        Assert.Equal("stone_5", Find<MonthPayManager>().icons[4].sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_2"));
        // Closing the monthly panel sets showMonthPay. The first-pay panel is then added in the
        // same run.
        Host.Run(new[] { "click MonthPayManager.OnButtonClose", "add FirstPayManager", "frames 1", "click FirstPayManager.OnPayClick", "frames 2" });
        Assert.Null(Find<MonthPayManager>());
        Assert.Equal(1, PlayerPrefs.GetInt("showMonthPay"));
        Assert.Equal("quality_5", Find<FirstPayManager>().qualitys[0].sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("payFailPoint_3"));
        Host.Run(new[] { "click FirstPayManager.OnButtonClose" });
        Assert.Null(Find<FirstPayManager>());
        Assert.Equal(1, PlayerPrefs.GetInt("showFirstPay"));
    }

    [Fact]
    public void NumberImagesShowOnlyTheDigitsOfTheLastDrawnNumber()
    {
        TestWorld.Launch();
        // This test loads the role scene directly, without Map.
        Host.Run(new[] { "load RoleScene", "add UINumManager", "frames 1", "click UINumManager.drawNum 12" });
        UINumManager number = Find<UINumManager>();
        // For 12, two digit images are active, and the second shows the sprite for the last digit,
        // 2.
        Assert.Equal(2, number.nums.Count(i => i.gameObject.activeInHierarchy));
        Assert.Equal("sprites_2", number.nums[1].sprite.name);
    }

    [Fact]
    public void ConfigReadersGiveTheRowOfAnIdAndTheAngelSkillsInIdOrder()
    {
        TestWorld.Launch();
        Assert.Equal(1, ReadConfigureInfo.getPropInfo(314201).SuitId);
        Assert.Equal(2, ReadConfigureInfo.getPropInfo(314201).DecorationID);
        // An unknown id gives null rather than a row.
        Assert.Null(ReadConfigureInfo.getPropInfo(1));
        Assert.Equal("圣光", ReadConfigureInfo.ReadSuitInfo(2).Name);
        Assert.Equal(302, ReadConfigureInfo.ReadLotteryInfo(60, 1).DropId);
        Assert.Equal(1500, ReadConfigureInfo.getRoleUpNeed(2));
        // The skill list must come back sorted by id. The positions checked next depend on that
        // order.
        int[] ids = ReadConfigureInfo.angleSkills.Select(x => x.Id).ToArray();
        Assert.Equal(ids.OrderBy(x => x).ToArray(), ids);
        Assert.Equal(new[] { 200012, 200015, 200018, 200019 }, new[] { ids[7], ids[9], ids[11], ids[12] });
    }
}
