/*
 * Covers the scenes around the map: the intro movie and naming, the fight result screens, payment
 * grants, sound switching and small UI animations. Tests either call Boot, which waits for the
 * map, or set up a fight result through FightResult and then load ResultScene or add
 * BoxTipManager, which read ResultManager.resultInfo. Payment grants are checked by calling
 * paySuccess on the instance from GameManager.getPayInstance and reading PlayerPrefs keys
 * afterwards. Numbers drawn as images are read back through Digits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 片头与取名, 结算, 计费, 声音, 界面小动画
public class ResultPayTests
{
    // 启动并等地图加载完 (计费状态是静态的, 如同新进程一样从 PAY_END 开始)
    private static void Boot()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 2", "wait 2" });
    }

    // GameSceneManager.gameEnd 留给结算场景的结果
    private static void FightResult(bool isWin, int gold, int manual, params int[] propIds)
    {
        // For a loss both prop arrays are null. For a win each prop id gets a count of 1.
        // RewardScore is fixed because no test checks it.
        ResultManager.resultInfo = new ResultInfo { IsWin = isWin, RewardGold = gold, RewardScore = 567, RewardManual = manual,
            PropIds = isWin ? propIds : null, PropNums = isWin ? propIds.Select(id => 1).ToArray() : null };
    }

    // 图片数字: 占位图名字的末尾就是数字
    private static string Digits(IEnumerable<Image> images)
    {
        // Inactive images are skipped, so unused digit slots add nothing. A sprite named "stone_3"
        // reads as "3".
        return string.Concat(images.Where(i => i.gameObject.activeInHierarchy).Select(i => i.sprite.name.Substring(i.sprite.name.LastIndexOf('_') + 1)));
    }

    private static int[] Prefs(string key) { return PrefsUtil.GetArrayInt(key); }

    [Fact]
    public void Intro_MovieLeadsToRoleScene_NameIsChosenOrTyped_StartButtonLeadsToMap()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 1", "load MovieScene", "frames 2" });
        Assert.NotNull(GameObject.Find("RoleManager"));
        InputField input = Find<RoleManager>().inputFile.GetComponent<InputField>();
        // The default name is filled in and saved at once, before any typing.
        Assert.NotEqual("天使", input.text);
        Assert.Equal(input.text, PlayerPrefs.GetString("AngleName"));
        // The typed name is saved, and the start button moves on to the map with LastScene set to
        // RoleScene.
        Host.Run(new[] { "type inputFile 小天使", "click RoleManager.checkInputText", "click RoleManager.btnGameTouch", "frames 1" });
        Assert.Equal("小天使", PlayerPrefs.GetString("AngleName"));
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal("RoleScene", PlayerPrefs.GetString("LastScene"));
    }

    [Fact]
    public void WonFight_GiftBoxThenWinTip_GrantsGoldStaminaAndItems_ButtonLeadsToMapAfterTheRewards()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 1" });
        GamePropManager.Instance.WearDecorationIds = new[] { 316101 };
        PlayerPrefs.SetInt("showOpenTipId", 325001);
        FightResult(true, 1234, 1, 314101, 315201);
        Host.Run(new[] { "add BoxTipManager", "frames 1" });
        // The gift box shows "stone_3" before it is opened.
        Assert.Equal("stone_3", Find<BoxTipManager>().icon.sprite.name);
        Host.Run(new[] { "click BoxTipManager.OnButtonClick", "wait 1.5", "click WinTip.BtnGameClick", "frames 1" });
        Assert.NotNull(GameObject.Find("ResultLoadManager"));
        // Gold starts at 0, so a 1234 reward reads back as 1234; stamina 5 + 1 = 6.
        Assert.Equal("1234", Digits(Find<WinTip>().gold));
        Assert.Equal(1234, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal(6, PlayerPrefs.GetInt("AngelManual"));
        Host.Run(new[] { "wait 4" });
        // Item 314101 goes to the backpack after the rewards play out. Item 315201 is offered in
        // the reward tip, and wearing it adds it to WearDecorationIds before the button reaches
        // the map.
        Assert.Equal(new[] { 314101 }, Prefs("BackpackIds"));
        Host.Run(new[] { "click RewardPropTip.OnWearClick", "wait 2", "click WinTip.BtnGameClick", "frames 1" });
        Assert.Contains(315201, Prefs("WearDecorationIds"));
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal("WinScene", PlayerPrefs.GetString("LastScene"));
    }

    // 翅膀不和身上的六个部位比战力, 交给奖励提示: 没穿翅膀时问是否穿上
    [Fact]
    public void WonWingGoesToTheRewardTip()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 1" });
        GamePropManager.Instance.WearDecorationIds = new[] { 316101 };
        FightResult(true, 100, 1, 312701);
        Host.Run(new[] { "load ResultScene", "wait 5" });
        Assert.Equal("精良之翼", Find<RewardPropTip>().propName.text);
    }

    [Fact]
    public void LostFight_FailTipAddsHalfTheGold_GuideTipShowsOnceFromLevel9_OfferLeadsToMap()
    {
        TestWorld.Launch();
        Host.Run(new[] { "load LoadScene", "frames 1" });
        PlayerPrefs.SetInt("OpenLevelId", 9);
        // A loss pays half the level's configured gold, using integer division.
        int half = ReadConfigureInfo.ReadLevelInfo(9).RewardGold / 2;
        FightResult(false, half, 0);
        Host.Run(new[] { "load ResultScene", "wait 2.5" });
        Assert.Equal(half.ToString(), Digits(Find<FailTip>().gold));
        Assert.Equal(half, PlayerPrefs.GetInt("AngleGold"));
        Assert.NotNull(GameObject.Find("FailtGuideTip(Clone)"));
        Host.Run(new[] { "click FailTip.OnLotteryBtnClick", "frames 1" });
        Assert.NotNull(GameObject.Find("MapManager"));
        Assert.Equal(1, PlayerPrefs.GetInt("action_type"));
        Assert.Equal("FailScene", PlayerPrefs.GetString("LastScene"));

        // A second loss adds the same half again, and the guide tip is not shown a second time.
        Host.Run(new[] { "load ResultScene", "wait 2.5" });
        Assert.Null(GameObject.Find("FailtGuideTip(Clone)"));
        Assert.Equal(2 * half, PlayerPrefs.GetInt("AngleGold"));
    }

    [Fact]
    public void PaySuccess_GrantsWhatEachPropIdNames()
    {
        Boot();
        GamePay pay = GameManager.getPayInstance();
        foreach (int point in new[] { 1, 2, 3 }) PlayerPrefs.SetInt("payFailPoint_" + point, 1);
        // Point 3 is cleared. The same grant gives 10000 gold, 2 gold-level tickets, the
        // gold-level flag and HasBuyGold.
        pay.paySuccess("3;3;2");
        Assert.Equal(Pay_State.PAY_SUCCESS, GamePayImpl.payState);
        Assert.Equal(0, PlayerPrefs.GetInt("payFailPoint_3"));
        Assert.Equal(10000, PlayerPrefs.GetInt("AngleGold"));
        Assert.Equal(2, PlayerPrefs.GetInt("GoldLevelTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGoldLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasBuyGold"));
        pay.paySuccess("6;6;100");
        Assert.Equal(100, PlayerPrefs.GetInt("AngleDiamonds"));
        pay.paySuccess("2;2;1");
        Assert.Equal(1, PlayerPrefs.GetInt("BugSuitSuccess"));
        PlayerPrefs.SetInt("BugSuitSuccess", 0);
        // Points 2 and 5 both set BugSuitSuccess. Point 5 also clears points 1 and 2 and grants
        // the wing.
        pay.paySuccess("5;5;1");
        Assert.Equal(1, PlayerPrefs.GetInt("BugSuitSuccess"));
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("payFailPoint_1"), PlayerPrefs.GetInt("payFailPoint_2") });
        Assert.Equal(1, PlayerPrefs.GetInt("hasWing"));
        Assert.Contains(310001, Prefs("WearDecorationIds"));
        pay.paySuccess("4;4;1");
        // Point 4 sets AngleResourse to 3 and BaseHealth to the health of NPC 100002.
        Assert.Equal(3, PlayerPrefs.GetInt("AngleResourse"));
        Assert.Equal(ReadConfigureInfo.ReadNpcInfo(100002).Health, PlayerPrefs.GetInt("BaseHealth"));
    }

    [Fact]
    public void BoughtSuit_PieceNoBetterThanTheWornOneGoesIntoTheBackpackOnce()
    {
        Boot();
        GamePropManager.Instance.WearDecorationIds = new[] { 316101 };
        GameManager.getPayInstance().paySuccess("2;2;1");
        Host.Run(new[] { "wait 3" });
        // The wait lets the reward tip appear. The piece that is no better than the worn one is
        // stored once, with a count of 1.
        Assert.Equal(new[] { 314101 }, Prefs("BackpackIds"));
        Assert.Equal(new[] { 1 }, Prefs("BackpackNums"));
        Assert.NotNull(Find<RewardPropTip>());
    }

    [Fact]
    public void Sounds_MapMusicAndButtonSounds_PauseVoiceButtonSwitchesThemOffAndOn()
    {
        Boot();
        Assert.Equal("bg_map", AudioSource.played[0]);
        // Turning the voice off writes SoundVoice 0, so the next button click plays no "button"
        // sound.
        Host.Run(new[] { "add PausePanel", "click PausePanel.btnVoiceClick", "click FunctionButtonManager.WingBuyClick" });
        Assert.Equal(0, PlayerPrefs.GetInt("SoundVoice"));
        Assert.DoesNotContain("button", AudioSource.played);
        Host.Run(new[] { "click PausePanel.btnVoiceClick", "click FunctionButtonManager.WingBuyClick" });
        // After voice is back on, the last two sounds played are bg_fight and then the button
        // sound.
        Assert.Equal(new[] { "bg_fight", "button" }, AudioSource.played.Skip(AudioSource.played.Count - 2));
    }

    [Fact]
    public void UiEffects_RunFromTheirStart()
    {
        TestWorld.Launch();
        // Seeding Unity's random generator fixes any random values these effects use, so the
        // checks below repeat.
        UnityEngine.Random.InitState(1);
        Host.Run(new[] { "load RoleScene", "add ArrowDown", "add UGuiRotationAnim", "add TipLineAnim", "add UINumManager", "add StepMoveAnim",
            "add LoadSceneManager", "add SkillCDManager", "add DestroyAnimEvent", "add DestroyContral", "add BtnClickAnim", "press BtnClickAnim" });
        // Pressing scales the button to 1.2; releasing returns it to 1 within 1.4 s.
        Assert.Equal(1.2f, GameObject.Find("BtnClickAnim").transform.localScale.x, 3);
        Host.Run(new[] { "release BtnClickAnim", "wait 1.4" });
        Assert.Equal(1f, GameObject.Find("BtnClickAnim").transform.localScale.x, 3);
        Assert.True(GameObject.Find("ArrowDown").transform.localPosition.y < -0.1f);
        Assert.True(GameObject.Find("UGuiRotationAnim").transform.localEulerAngles.z > 300f);
        Assert.NotEqual(1f, Find<TipLineAnim>().lineRenderer[0].color.a);
        Assert.Equal("12345", Digits(Find<UINumManager>().nums.Take(5)));
        Assert.NotEqual(0f, GameObject.Find("StepMoveAnim").transform.localPosition.y);
        // The logo is scaled by 1136 / 1280 ≈ 0.8875.
        Assert.Equal(1136f / 1280f, Find<LoadSceneManager>().logo.transform.localScale.x, 3);
        Assert.Equal(360, Engine.SceneObjects().Count(g => g.name == "SkillBtnLine(Clone)"));

        GameObject destroyObj = Find<DestroyContral>().destroyObj;
        // Unity removes destroyed objects at the end of the frame, so the checks wait one frame.
        // The == null test relies on Unity's overloaded equality for destroyed objects.
        GameObject.Find("DestroyContral").SendMessage("destroyEvent");
        GameObject.Find("DestroyAnimEvent").SendMessage("Destroy");
        Host.Run(new[] { "frames 1" });
        Assert.True(destroyObj == null);
        Assert.Null(GameObject.Find("DestroyAnimEvent"));
    }
}
