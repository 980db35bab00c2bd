/*
 * Registers pooled prefabs, one per call, with the PoolManager spawn pool named "MapPool". addPool
 * turns a resource name into a Resources path by picking a folder prefix for that name. It then
 * hands the path to one private add method per prefab. Each add method loads the prefab as a
 * Transform, wraps it in a PrefabPool with its own preload and limit settings, stores it in its
 * field and in spawnPool's per-prefab option list, and has the pool create it. That list, checked
 * against the field, is what makes a repeat call for the same name return early. Start must have
 * run first, because it fills spawnPool, which every add method reads before doing anything else.
 */
using System;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Singleton component that owns one PrefabPool field per pooled prefab. A field is overwritten
/// with the newly built pool the first time its add method gets past the guard. From then on, the
/// field and its entry in spawnPool's option list are the same object, which is the pairing every
/// guard relies on.
/// </summary>
public class MapPrefabPoolManager : Singleton<MapPrefabPoolManager> {
    /// <summary>
    /// The "MapPool" SpawnPool. Start assigns it from PoolManager.Pools, so its option list belongs
    /// to the same pool that every add method later registers into through CreatePrefabPool. Each
    /// add method dereferences it on its first line.
    /// </summary>
    public SpawnPool spawnPool;

    /// <summary>
    /// Filled by addFailTip for key "FailTip", loaded from Prefab/Pool. It is capped and
    /// FIFO-configured, unlike winTip below.
    /// </summary>
    public PrefabPool failTip;
    public PrefabPool winTip;
    /// <summary>
    /// Filled by key "MapTop", loaded from the default Prefab/MapPool folder.
    /// </summary>
    public PrefabPool topInfo;
    /// <summary>
    /// Filled by key "MapAngel". This is separate from angelInfoPart, which key "AngelInfoPart"
    /// fills.
    /// </summary>
    public PrefabPool angelInfo;
    public PrefabPool levelLayerMgr;
    /// <summary>
    /// Filled by key "FunctionButton".
    /// </summary>
    public PrefabPool functionBtnPool;
    public PrefabPool gamePefect;           //完美完成
    /// <summary>
    /// Filled by key "TaskRewardView".
    /// </summary>
    public PrefabPool taskReward;           //主线任务奖励面板
    /// <summary>
    /// Filled by key "PropGUIPrefab", loaded from Prefab/Pool.
    /// </summary>
    public PrefabPool guiProp;
    /// <summary>
    /// Filled by key "DiamondsShopView"; note the plural in the key and asset name.
    /// </summary>
    public PrefabPool diamondShopView;      //钻石商店
    public PrefabPool buyGoldMgr;           //购买金币管理器
    public PrefabPool buyGoldTip;           //购买金币
    /// <summary>
    /// Filled by key "RewardTip" from Prefab/ViewPrefab. This is distinct from rewardTipMgr, which
    /// key "RewardTipManager" fills.
    /// </summary>
    public PrefabPool rewardTipPool;        //战斗后奖励展示面板
    public PrefabPool quickBugTip;          //钻石快捷购买
    /// <summary>
    /// Filled by key "MapCurentTag", which must be spelled exactly that way to match the switch and
    /// the asset.
    /// </summary>
    public PrefabPool mapCurrentTag;        //地图当前位置标记
    /// <summary>
    /// Filled by key "IslandLayer".
    /// </summary>
    public PrefabPool mapIsland;            //地图岛屿块
    /// <summary>
    /// Filled by key "EnterTip".
    /// </summary>
    public PrefabPool enterMgr;             //更多玩法节点
    public PrefabPool smallLevelPrefab;     //小关卡
    public PrefabPool bossLevelPrefab;      //boss关卡
    public PrefabPool guideLevelPrefab;     //教程关卡
    public PrefabPool guideLevel;           //新手引导关卡
    /// <summary>
    /// Keys attack_01 through attack_06 fill effect_a1 through effect_a6 in order, all loaded from
    /// Effects/Prefabs.
    /// </summary>
    public PrefabPool effect_a1;
    public PrefabPool effect_a2;
    public PrefabPool effect_a3;
    public PrefabPool effect_a4;
    public PrefabPool effect_a5;
    public PrefabPool effect_a6;

    /// <summary>
    /// Keys skill_01 and skill_03 to skill_09 fill the effect_s field with the same number.
    /// skill_02_1, skill_02_2 and skill_02_3 fill effect_s2, effect_s2_2 and effect_s2_3.
    /// </summary>
    public PrefabPool effect_s1;
    public PrefabPool effect_s2;
    public PrefabPool effect_s2_2;
    public PrefabPool effect_s2_3;
    public PrefabPool effect_s3;
    public PrefabPool effect_s4;
    public PrefabPool effect_s5;
    public PrefabPool effect_s6;
    public PrefabPool effect_s7;
    public PrefabPool effect_s8;
    public PrefabPool effect_s9;
    /// <summary>
    /// Filled by key "skill_04_fanzhuan", not by a skill_10 key.
    /// </summary>
    public PrefabPool effect_s10;

    /// <summary>
    /// Filled by key "r_hit". The three fields below take "r_die", "r_stand" and "r_walk".
    /// </summary>
    public PrefabPool effect_hit;
    public PrefabPool effect_die;
    public PrefabPool effect_stand;
    public PrefabPool effect_walk;

    public PrefabPool manualTip;        //引导气泡

    public PrefabPool roleView;             //角色面板
    public PrefabPool angelInfoPart;        //角色属性
    public PrefabPool roleBackPart;         //角色背包
    public PrefabPool propInfoView;         //角色附魔

    public PrefabPool skillView;            //刷新技能
    public PrefabPool skillLeft;
    public PrefabPool skillRight;
    public PrefabPool skillItem;
    public PrefabPool skillUIForward; 

    public PrefabPool roleUpTip;            //角色升级
    public PrefabPool getDropDesc;    
    public PrefabPool suitInfoView;      
    public PrefabPool signTip;       
    public PrefabPool lotteryTip;      //签到
    public PrefabPool rewardPropTip; 
    public PrefabPool rewardTipMgr;
    public PrefabPool suitActiveTip; 

    public PrefabPool fightUpTip;

    public PrefabPool resultLight;
    public PrefabPool resultDun;
    public PrefabPool resultArrow;  //结算

    /// <summary>
    /// Filled by key "open_light"; openBox takes "open_box".
    /// </summary>
    public PrefabPool openLight;
    public PrefabPool openBox;   //开箱子

    /// <summary>
    /// Filled by key "role_up" from Prefab/Pool. This is separate from roleUpTip, which key
    /// "RoleUpTip" fills from Prefab/MapPool.
    /// </summary>
    public PrefabPool role_up;   //登录引导key
    public PrefabPool guide_arrow;  //手指小手
    public PrefabPool arrow_down;

    public PrefabPool icon_light;

    /// <summary>
    /// Filled by key "LotteryItem". It is the one pool here that preloads more than a single
    /// instance.
    /// </summary>
    public PrefabPool lotteryItem;

    public PrefabPool propSaleTip;

    public PrefabPool blueUnEnough;

    public PrefabPool backpackItem;

    public PrefabPool nullPropView;

    /// <summary>
    /// spawnPool 池中添加 每类预制体的 一个PrefabPool保存类
    /// </summary>
    /// <param name="name">添加预制体的名称</param>
    public void addPool(string name) {

        // Default folder for every case that does not reassign path; for example, "SignTip" loads
        // Resources path Prefab/MapPool/SignTip. The key is also the asset file name in every
        // folder, so a key and its prefab file must be spelled alike.
        string path = "Prefab/MapPool/" + name;

        // This is an exact, case-sensitive string match, so "failTip" would not reach the
        // "FailTip" case. A name with no case falls to default and registers nothing, with no
        // error or log. Several keys differ from their field names, for example "MapTop" fills
        // topInfo.
        switch (name)
        {
            case "NullPropView":
                addNullPropView(path);//道具区域提示的
                break;
            case "BackpackItem":
                addBackpackItem(path);//道具详情中的
                break;
            case "BlueUnEnough":
                // Assigning "Prefab/Pool/" + name replaces the default prefix rather than
                // appending to it, giving Prefab/Pool/BlueUnEnough. The other cases that assign
                // path this way follow the same rule.
                path = "Prefab/Pool/" + name;
                addBlueUnEnough(path);
                break;
            case "LotteryItem":
                addLotteryItem(path);
                break;
            case "PropSaleTip":
                addPropSaleTip(path);
                break;
            case "icon_light":
                path = "Prefab/Pool/" + name;
                addIconLight(path);
                break;
            case "arrow_down":
                path = "Prefab/Pool/" + name;
                addArrowDown(path);
                break;
            case "guide_arrow":
                // guide_arrow is the only key loaded from Prefab/AnimPrefab.
                path = "Prefab/AnimPrefab/" + name;
                addGuideArrow(path);
                break;
            case "role_up":
                path = "Prefab/Pool/" + name;
                addRoleUp(path);
                break;
            case "PropGUIPrefab":
                // These cases build the Prefab/Pool path inline instead of assigning path. The
                // result is the same, and the default path is simply left unused.
                addPropGUIPrefab("Prefab/Pool/" + name);
                break;
            case "GamePefect":
                addGamePefect("Prefab/Pool/" + name);
                break;
            case "FailTip":
                addFailTip("Prefab/Pool/" + name);
                break;
            case "WinTip":
                addWinTip("Prefab/Pool/" + name);
                break;
            case "open_light":
                path = "Prefab/Pool/" + name;
                addOpenLight(path);
                break;
            case "open_box":
                path = "Prefab/Pool/" + name;
                addOpenBox(path);
                break;
            case "ResultLight":
                path = "Prefab/Pool/" + name;
                addResultLight(path);
                break;
            case "result_dun":
                path = "Prefab/Pool/" + name;
                addResultDun(path);
                break;
            case "result_arrow":
                path = "Prefab/Pool/" + name;
                addResultArrow(path);
                break;
            case "FightUpTip":
                // FightUpTip and the cases below it down to PropInfoView, plus ManualTip, keep the
                // default Prefab/MapPool path. GetDropDesc is the exception, building a
                // Prefab/Pool path inline.
                addFightUpTip(path);
                break;
            case "SuitActiveTip":
                addSuitActiveTip(path);
                break;
            case "RewardTipManager":
                addRewardTipManager(path);
                break;
            case "RewardPropTip":
                addRewardPropTip(path);
                break;
            case "LotteryTip":
                addLotteryTip(path);
                break;
            case "SignTip":
                addSignTip(path);
                break;
            case "SuitInfoView":
                addSuitInfoView(path);
                break;
            case "GetDropDesc":
                addGetDropDesc("Prefab/Pool/" + name);
                break;
            case "RoleUpTip":
                addRoleUpTip(path);
                break;
            case "SkillView":
                addSkillView(path);
                break;
            case "SkillLeftPart":
                addSkillLeftPart(path);
                break;
            case "SkillRightPart":
                addSkillRightPart(path);
                break;
            case "SkillItem":
                addSkillItem(path);
                break;
            case "SkillUIForward":
                addSkillUIForward(path);
                break; 
            case "RoleView":
                addRoleView(path);
                break;
            case "AngelInfoPart":
                addAngelInfoPart(path);
                break;
            case "RoleBackPart":
                addRoleBackPart(path);
                break;
            case "PropInfoView":
                addPropInfoView(path);
                break;
            case "ManualTip":
                addManualTip(path);
                break;
            case "SmallLevelPrefab":
                path = "Prefab/Pool/" + name;
                addSmallLevelPrefab(path);
                break;
            case "BossLevelPrefab":
                path = "Prefab/Pool/" + name;
                addBossLevelPrefab(path);
                break;
            case "GuideLevelPrefab":
                path = "Prefab/Pool/" + name;
                addGuideLevelPrefab(path);
                break;
            case "GuideLevel":
                path = "Prefab/Pool/" + name;
                addGuideLevel(path);
                break;
            case "IslandLayer":
                path = "Prefab/Pool/" + name;
                addIslandLayer(path);
                break;
            case "MapCurentTag":
                path = "Prefab/Pool/" + name;
                addMapCurentTag(path);
                break;
            case "QuickBugTip":
                // QuickBugTip and RewardTip are the only keys loaded from Prefab/ViewPrefab.
                path = "Prefab/ViewPrefab/" + name;
                addQuickBugTip(path);
                break;
            case "RewardTip":
                path = "Prefab/ViewPrefab/" + name;
                addRewardTipPool(path);
                break;
            case "EnterTip":
                path = "Prefab/Pool/" + name;
                addEnterTip(path);
                break;
            case "MapAngel":
                // MapAngel and MapTop keep the default folder and fill angelInfo and topInfo
                // respectively.
                addAngelInfo(path);
                break;
            case "MapTop":
                addTopInfo(path);
                break;
            case "LevelLayerManager":
                path = "Prefab/Pool/" + name;
                addLevelLayerManager(path);
                break;
            case "FunctionButton":
                addFunctionButton(path);
                break;
            case "TaskRewardView":
                addTaskReward(path);
                break;
            case "BuyGoldManager":
                addBuyGoldManager(path);
                break;
            case "BuyGoldTip":
                // This reassigns the same Prefab/MapPool prefix the default already gave, so the
                // path stays Prefab/MapPool/BuyGoldTip; DiamondsShopView does the same.
                path = "Prefab/MapPool/" + name;
                addBuyGoldTip(path);
                break;
            case "DiamondsShopView":
                path = "Prefab/MapPool/" + name;
                addDiamondsShopView(path);
                break;
            case "attack_01":
                // Combat effects come from Effects/Prefabs; for example, "attack_03" loads
                // Effects/Prefabs/attack_03 into effect_a3.
                addAttack_01("Effects/Prefabs/" + name);
                break;
            case "attack_02":
                addAttack_02("Effects/Prefabs/" + name);
                break;
            case "attack_03":
                addAttack_03("Effects/Prefabs/" + name);
                break;
            case "attack_04":
                addAttack_04("Effects/Prefabs/" + name);
                break;
            case "attack_05":
                addAttack_05("Effects/Prefabs/" + name);
                break;
            case "attack_06":
                addAttack_06("Effects/Prefabs/" + name);
                break;
            case "skill_01":
                addSkill_01("Effects/Prefabs/" + name);
                break;
            case "skill_02_1":
                // Key skill_02_1 fills effect_s2 through addSkill_02. The asset path still ends in
                // skill_02_1, because the name is appended unchanged.
                addSkill_02("Effects/Prefabs/" + name);
                break;
            case "skill_02_2":
                addSkill_02_2("Effects/Prefabs/" + name);
                break;
            case "skill_02_3":
                addSkill_02_3("Effects/Prefabs/" + name);
                break;
            case "skill_03":
                addSkill_03("Effects/Prefabs/" + name);
                break;
            case "skill_04":
                addSkill_04("Effects/Prefabs/" + name);
                break;
            case "skill_05":
                addSkill_05("Effects/Prefabs/" + name);
                break;
            case "skill_06":
                addSkill_06("Effects/Prefabs/" + name);
                break;
            case "skill_07":
                addSkill_07("Effects/Prefabs/" + name);
                break;
            case "skill_08":
                addSkill_08("Effects/Prefabs/" + name);
                break;
            case "skill_09":
                addSkill_09("Effects/Prefabs/" + name);
                break;
            case "skill_04_fanzhuan":
                // skill_04_fanzhuan is registered as effect_s10 through addSkill_10, not alongside
                // skill_04 in effect_s4.
                addSkill_10("Effects/Prefabs/" + name);
                break;
            case "r_die":
                // The r_ keys map to the unit effect pools: r_die to effect_die, r_hit to
                // effect_hit, r_stand to effect_stand and r_walk to effect_walk.
                addEffectDie("Effects/Prefabs/" + name);
                break;
            case "r_hit":
                addEffectHit("Effects/Prefabs/" + name);
                break;
            case "r_stand":
                addEffectStand("Effects/Prefabs/" + name);
                break;
            case "r_walk":
                addEffectWalk("Effects/Prefabs/" + name);
                break;
            default:
                break;
        }

        
    }

    #region 单个Pool添加

    /// <summary>
    /// 跳动 role_up 横跨4s
    /// </summary>
    /// <param name="path"></param>
    void addRoleUp(string path) {
        // Returns early when the object currently in role_up is already in the option list. After
        // the first successful call, role_up holds the pool that was added, so later "role_up"
        // requests stop here and the prefab is neither loaded nor created twice.
        if (spawnPool._perPrefabPoolOptions.Contains(role_up))
        {
            return;
        }
        // Resources.Load returns null when no Transform prefab exists at the path, for example
        // after a misspelled key; the PrefabPool is then constructed with that null.
        role_up = new PrefabPool(Resources.Load<Transform>(path));
        // One instance is created when the pool is made, so the first spawn does not need to
        // instantiate.
        role_up.preloadAmount = 1;
        // With limitInstances false, the pool does not cap its count. The limitFIFO and
        // limitAmount values below take effect only if this is set to true; then a spawn beyond
        // one live instance would recycle the oldest one.
        role_up.limitInstances = false;
        role_up.limitFIFO = true;
        role_up.limitAmount = 1;

        // This list entry is what the guard at the top checks. If it were dropped, each repeat
        // call would build and register the prefab pool again.
        spawnPool._perPrefabPoolOptions.Add(role_up);
        // Looks up "MapPool" again instead of using spawnPool. Start took spawnPool from this same
        // lookup, so both name one SpawnPool, which creates the prefab pool along with its
        // preloaded instance.
        PoolManager.Pools["MapPool"].CreatePrefabPool(role_up);
    }

    /// <summary>
    /// 引导手指 guide_arrow
    /// </summary>
    /// <param name="path"></param>
    void addGuideArrow(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(guide_arrow))
        {
            return;
        }
        // Same guard and single-instance FIFO settings as addRoleUp. The path here comes from
        // Prefab/AnimPrefab, set by the guide_arrow case.
        guide_arrow = new PrefabPool(Resources.Load<Transform>(path));
        guide_arrow.preloadAmount = 1;
        guide_arrow.limitInstances = false;
        guide_arrow.limitFIFO = true;
        guide_arrow.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(guide_arrow);
        PoolManager.Pools["MapPool"].CreatePrefabPool(guide_arrow);
    }

    /// <summary>
    /// 跳动 lotteryItem 
    /// </summary>
    /// <param name="path"></param>
    void addLotteryItem(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(lotteryItem))
        {
            return;
        }
        lotteryItem = new PrefabPool(Resources.Load<Transform>(path));
        // Preloads five instances, so five items can be spawned before the pool has to instantiate
        // more.
        lotteryItem.preloadAmount = 5;
        lotteryItem.limitInstances = false;
        lotteryItem.limitFIFO = false;
        // 10 becomes an instance cap only if limitInstances is set to true. Because limitFIFO is
        // false, reaching that cap would not recycle the oldest item.
        lotteryItem.limitAmount = 10;

        spawnPool._perPrefabPoolOptions.Add(lotteryItem);
        PoolManager.Pools["MapPool"].CreatePrefabPool(lotteryItem);
    }

    /// <summary>
    /// 跳动 blueUnEnough 
    /// </summary>
    /// <param name="path"></param>
    void addBlueUnEnough(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(blueUnEnough))
        {
            return;
        }
        // Loaded from Prefab/Pool because the BlueUnEnough case reassigns the path. Settings match
        // addRoleUp: one preloaded, FIFO with a limit of 1.
        blueUnEnough = new PrefabPool(Resources.Load<Transform>(path));
        blueUnEnough.preloadAmount = 1;
        blueUnEnough.limitInstances = false;
        blueUnEnough.limitFIFO = true;
        blueUnEnough.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(blueUnEnough);
        PoolManager.Pools["MapPool"].CreatePrefabPool(blueUnEnough);
    }

    /// <summary>
    /// 跳动 backpackItem 
    /// </summary>
    /// <param name="path"></param>
    void addBackpackItem(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(backpackItem))
        {
            return;
        }
        // Key "BackpackItem", loaded from the default Prefab/MapPool folder, with the same
        // single-instance FIFO settings.
        backpackItem = new PrefabPool(Resources.Load<Transform>(path));
        backpackItem.preloadAmount = 1;
        backpackItem.limitInstances = false;
        backpackItem.limitFIFO = true;
        backpackItem.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(backpackItem);
        PoolManager.Pools["MapPool"].CreatePrefabPool(backpackItem);
    }

    /// <summary>
    /// 跳动 nullPropView
    /// </summary>
    /// <param name="path"></param>
    void addNullPropView(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(nullPropView))
        {
            return;
        }
        // Key "NullPropView" from Prefab/MapPool. The guard uses the nullPropView field, so this
        // pool is registered once per SpawnPool option list.
        nullPropView = new PrefabPool(Resources.Load<Transform>(path));
        nullPropView.preloadAmount = 1;
        nullPropView.limitInstances = false;
        nullPropView.limitFIFO = true;
        nullPropView.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(nullPropView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(nullPropView);
    }

    /// <summary>
    /// 跳动 propSaleTip 
    /// </summary>
    /// <param name="path"></param>
    void addPropSaleTip(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(propSaleTip))
        {
            return;
        }
        // Key "PropSaleTip" from the default folder, configured as one preloaded instance with
        // FIFO and a limit of 1.
        propSaleTip = new PrefabPool(Resources.Load<Transform>(path));
        propSaleTip.preloadAmount = 1;
        propSaleTip.limitInstances = false;
        propSaleTip.limitFIFO = true;
        propSaleTip.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(propSaleTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(propSaleTip);
    }

    /// <summary>
    /// 跳动 icon_light 
    /// </summary>
    /// <param name="path"></param>
    void addIconLight(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(icon_light))
        {
            return;
        }
        // The key is the lower-case "icon_light", and the path is Prefab/Pool/icon_light.
        icon_light = new PrefabPool(Resources.Load<Transform>(path));
        icon_light.preloadAmount = 1;
        icon_light.limitInstances = false;
        icon_light.limitFIFO = true;
        icon_light.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(icon_light);
        PoolManager.Pools["MapPool"].CreatePrefabPool(icon_light);
    }

    /// <summary>
    /// 跳动 arrow_down
    /// </summary>
    /// <param name="path"></param>
    void addArrowDown(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(arrow_down))
        {
            return;
        }
        // The key "arrow_down" resolves to Prefab/Pool/arrow_down. It has the same single-instance
        // settings as guide_arrow but a different folder.
        arrow_down = new PrefabPool(Resources.Load<Transform>(path));
        arrow_down.preloadAmount = 1;
        arrow_down.limitInstances = false;
        arrow_down.limitFIFO = true;
        arrow_down.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(arrow_down);
        PoolManager.Pools["MapPool"].CreatePrefabPool(arrow_down);
    }

    /// <summary>
    /// ：item 的挂载游戏是boss关的挑战按钮的挂载物体
    /// </summary>
    /// <param name="path"></param>
    void addPropGUIPrefab(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(guiProp))
        {
            return;
        }
        // The key is "PropGUIPrefab" while the field is guiProp. The asset must be named
        // PropGUIPrefab under Prefab/Pool.
        guiProp = new PrefabPool(Resources.Load<Transform>(path));
        guiProp.preloadAmount = 1;
        guiProp.limitInstances = false;
        guiProp.limitFIFO = true;
        guiProp.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(guiProp);
        PoolManager.Pools["MapPool"].CreatePrefabPool(guiProp);
    }

    /// <summary>
    /// 开箱子 亮光 
    /// </summary>
    /// <param name="path"></param>
    void addOpenLight(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(openLight))
        {
            return;
        }
        // Unlike the tip pools above, this sets limitFIFO false and leaves limitAmount at the
        // PrefabPool default. It is reached by key "open_light".
        openLight = new PrefabPool(Resources.Load<Transform>(path));
        openLight.preloadAmount = 1;
        openLight.limitInstances = false;
        openLight.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(openLight);
        PoolManager.Pools["MapPool"].CreatePrefabPool(openLight);
    }

    /// <summary>
    /// 开箱子
    /// </summary>
    /// <param name="path"></param>
    void addOpenBox(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(openBox))
        {
            return;
        }
        // Key "open_box", configured the same way as openLight: one preloaded instance, no cap,
        // limitFIFO false.
        openBox = new PrefabPool(Resources.Load<Transform>(path));
        openBox.preloadAmount = 1;
        openBox.limitInstances = false;
        openBox.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(openBox);
        PoolManager.Pools["MapPool"].CreatePrefabPool(openBox);
    }

    /// <summary>
    /// 完成关卡 胜利
    /// </summary>
    /// <param name="path"></param>
    void addWinTip(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(winTip))
        {
            return;
        }
        // The win panel sets limitFIFO false, whereas addFailTip sets it true with a limit of 1.
        // Both leave limitInstances false.
        winTip = new PrefabPool(Resources.Load<Transform>(path));
        winTip.preloadAmount = 1;
        winTip.limitInstances = false;
        winTip.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(winTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(winTip);
    }

    /// <summary>
    /// 完美通关
    /// </summary>
    /// <param name="path"></param>
    void addGamePefect(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(gamePefect))
        {
            return;
        }
        // The key, field and asset are all spelled "GamePefect", and the path is
        // Prefab/Pool/GamePefect.
        gamePefect = new PrefabPool(Resources.Load<Transform>(path));
        gamePefect.preloadAmount = 1;
        gamePefect.limitInstances = false;
        gamePefect.limitFIFO = true;
        gamePefect.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(gamePefect);
        PoolManager.Pools["MapPool"].CreatePrefabPool(gamePefect);
    }

    /// <summary>
    /// 完成关卡 失败
    /// </summary>
    /// <param name="path"></param>
    void addFailTip(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(failTip))
        {
            return;
        }
        // Key "FailTip" from Prefab/Pool. It is configured as a single instance with FIFO,
        // matching gamePefect.
        failTip = new PrefabPool(Resources.Load<Transform>(path));
        failTip.preloadAmount = 1;
        failTip.limitInstances = false;
        failTip.limitFIFO = true;
        failTip.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(failTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(failTip);
    }

    /// <summary>
    /// 添加战士死亡的特效资源预制体
    /// </summary>
    /// <param name="path"></param>
    void addEffectDie(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_die))
        {
            return;
        }
        // The four unit effect pools (die, hit, stand, walk) share this shape: one preloaded
        // instance, no cap, limitFIFO false, limitAmount left at its default. This one is keyed
        // "r_die".
        effect_die = new PrefabPool(Resources.Load<Transform>(path));
        effect_die.preloadAmount = 1;
        effect_die.limitInstances = false;
        effect_die.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(effect_die);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_die);
    }

    /// <summary>
    /// 添加战士受击的特效资源预制体
    /// </summary>
    /// <param name="path"></param>
    void addEffectHit(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_hit))
        {
            return;
        }
        // Key "r_hit", loaded as Effects/Prefabs/r_hit.
        effect_hit = new PrefabPool(Resources.Load<Transform>(path));
        effect_hit.preloadAmount = 1;
        effect_hit.limitInstances = false;
        effect_hit.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(effect_hit);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_hit);
    }

    /// <summary>
    /// 添加战士站立的特效资源预制体
    /// </summary>
    /// <param name="path"></param>
    void addEffectStand(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_stand))
        {
            return;
        }
        // Key "r_stand", with the same uncapped settings as effect_die.
        effect_stand = new PrefabPool(Resources.Load<Transform>(path));
        effect_stand.preloadAmount = 1;
        effect_stand.limitInstances = false;
        effect_stand.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(effect_stand);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_stand);
    }

    /// <summary>
    /// 添加战士走动的特效资源预制体
    /// </summary>
    /// <param name="path"></param>
    void addEffectWalk(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_walk))
        {
            return;
        }
        // Key "r_walk", the last of the four r_ effect pools.
        effect_walk = new PrefabPool(Resources.Load<Transform>(path));
        effect_walk.preloadAmount = 1;
        effect_walk.limitInstances = false;
        effect_walk.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(effect_walk);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_walk);
    }

    /// <summary>
    /// 挑战结算光
    /// </summary>
    /// <param name="path"></param>
    void addResultLight(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(resultLight))
        {
            return;
        }
        // Key "ResultLight", in mixed case. Its sibling keys result_dun and result_arrow are
        // lower-case, and all three load from Prefab/Pool.
        resultLight = new PrefabPool(Resources.Load<Transform>(path));
        resultLight.preloadAmount = 1;
        resultLight.limitInstances = false;
        resultLight.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(resultLight);
        PoolManager.Pools["MapPool"].CreatePrefabPool(resultLight);
    }

    /// <summary>
    /// 挑战结算 含扫光，气泡描述
    /// </summary>
    /// <param name="path"></param>
    void addResultDun(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(resultDun))
        {
            return;
        }
        // Key "result_dun", uncapped with limitFIFO false, like resultLight.
        resultDun = new PrefabPool(Resources.Load<Transform>(path));
        resultDun.preloadAmount = 1;
        resultDun.limitInstances = false;
        resultDun.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(resultDun);
        PoolManager.Pools["MapPool"].CreatePrefabPool(resultDun);
    }

    /// <summary>
    /// 挑战结算 气泡
    /// </summary>
    /// <param name="path"></param>
    void addResultArrow(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(resultArrow))
        {
            return;
        }
        // Key "result_arrow", configured the same as the other two result pools.
        resultArrow = new PrefabPool(Resources.Load<Transform>(path));
        resultArrow.preloadAmount = 1;
        resultArrow.limitInstances = false;
        resultArrow.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(resultArrow);
        PoolManager.Pools["MapPool"].CreatePrefabPool(resultArrow);
    }

    /// <summary>
    /// 战力提升提示
    /// </summary>
    /// <param name="path"></param>
    void addFightUpTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(fightUpTip))
        {
            return;
        }
        // Key "FightUpTip", loaded from the default Prefab/MapPool folder, uncapped with limitFIFO
        // false.
        fightUpTip = new PrefabPool(Resources.Load<Transform>(path));
        fightUpTip.preloadAmount = 1;
        fightUpTip.limitInstances = false;
        fightUpTip.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(fightUpTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(fightUpTip);
    }

    /// <summary>
    /// 套装激活
    /// </summary>
    /// <param name="path"></param>
    void addSuitActiveTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(suitActiveTip))
        {
            return;
        }
        // Key "SuitActiveTip", with the same settings as fightUpTip.
        suitActiveTip = new PrefabPool(Resources.Load<Transform>(path));
        suitActiveTip.preloadAmount = 1;
        suitActiveTip.limitInstances = false;
        suitActiveTip.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(suitActiveTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(suitActiveTip);
    }

    /// <summary>
    /// 奖励展示管理器
    /// </summary>
    /// <param name="path"></param>
    void addRewardTipManager(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(rewardTipMgr))
        {
            return;
        }
        // Key "RewardTipManager" from Prefab/MapPool. Do not confuse it with key "RewardTip",
        // which fills rewardTipPool from Prefab/ViewPrefab.
        rewardTipMgr = new PrefabPool(Resources.Load<Transform>(path));
        rewardTipMgr.preloadAmount = 1;
        rewardTipMgr.limitInstances = false;
        rewardTipMgr.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(rewardTipMgr);
        PoolManager.Pools["MapPool"].CreatePrefabPool(rewardTipMgr);
    }

    /// <summary>
    /// 奖励道具
    /// </summary>
    /// <param name="path"></param>
    void addRewardPropTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(rewardPropTip))
        {
            return;
        }
        // Key "RewardPropTip", one preloaded instance with limitFIFO false.
        rewardPropTip = new PrefabPool(Resources.Load<Transform>(path));
        rewardPropTip.preloadAmount = 1;
        rewardPropTip.limitInstances = false;
        rewardPropTip.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(rewardPropTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(rewardPropTip);
    }

    /// <summary>
    /// 签到抽奖
    /// </summary>
    /// <param name="path"></param>
    void addLotteryTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(lotteryTip))
        {
            return;
        }
        // Key "LotteryTip". This is the panel pool; the LotteryItem key fills the separate
        // lotteryItem pool that preloads five.
        lotteryTip = new PrefabPool(Resources.Load<Transform>(path));
        lotteryTip.preloadAmount = 1;
        lotteryTip.limitInstances = false;
        lotteryTip.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(lotteryTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(lotteryTip);
    }

    /// <summary>
    /// 签到
    /// </summary>
    /// <param name="path"></param>
    void addSignTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(signTip))
        {
            return;
        }
        // Sets only preloadAmount and limitInstances, leaving limitFIFO and limitAmount at
        // PrefabPool defaults. The same holds for the methods down to addManualTip (except
        // addSkillView) and for addAttack_02 onward.
        signTip = new PrefabPool(Resources.Load<Transform>(path));
        signTip.preloadAmount = 1;
        signTip.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(signTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(signTip);
    }

    /// <summary>
    /// 套装信息
    /// </summary>
    /// <param name="path"></param>
    void addSuitInfoView(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(suitInfoView))
        {
            return;
        }
        // Key "SuitInfoView", with one preloaded instance and PrefabPool defaults for the FIFO and
        // limit settings.
        suitInfoView = new PrefabPool(Resources.Load<Transform>(path));
        suitInfoView.preloadAmount = 1;
        suitInfoView.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(suitInfoView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(suitInfoView);
    }

    /// <summary>
    /// 添加获得相关道具
    /// </summary>
    /// <param name="path"></param>
    void addGetDropDesc(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(getDropDesc))
        {
            return;
        }
        // Key "GetDropDesc", whose case builds the Prefab/Pool path inline.
        getDropDesc = new PrefabPool(Resources.Load<Transform>(path));
        getDropDesc.preloadAmount = 1;
        getDropDesc.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(getDropDesc);
        PoolManager.Pools["MapPool"].CreatePrefabPool(getDropDesc);
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="path"></param>
    void addRoleUpTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(roleUpTip))
        {
            return;
        }
        // Key "RoleUpTip" from Prefab/MapPool. It is a different pool from role_up, which is keyed
        // "role_up" and loaded from Prefab/Pool.
        roleUpTip = new PrefabPool(Resources.Load<Transform>(path));
        roleUpTip.preloadAmount = 1;
        roleUpTip.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(roleUpTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(roleUpTip);
    }

    /// <summary>
    /// 技能刷新
    /// </summary>
    /// <param name="path"></param>
    void addSkillUIForward(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(skillUIForward))
        {
            return;
        }
        // Key "SkillUIForward", one preloaded instance with library defaults for the limits.
        skillUIForward = new PrefabPool(Resources.Load<Transform>(path));
        skillUIForward.preloadAmount = 1;
        skillUIForward.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(skillUIForward);
        PoolManager.Pools["MapPool"].CreatePrefabPool(skillUIForward);
    }

    /// <summary>
    /// 添加角色技能区域显示
    /// </summary>
    /// <param name="path"></param>
    void addSkillView(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(skillView))
        {
            return;
        }
        // Within the skill panel group, this is the one pool that sets limitFIFO explicitly, to
        // false.
        skillView = new PrefabPool(Resources.Load<Transform>(path));
        skillView.preloadAmount = 1;
        skillView.limitInstances = false;
        skillView.limitFIFO = false;

        spawnPool._perPrefabPoolOptions.Add(skillView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(skillView);
    }

    /// <summary>
    /// 技能面板左侧
    /// </summary>
    /// <param name="path"></param>
    void addSkillLeftPart(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(skillLeft))
        {
            return;
        }
        // Key "SkillLeftPart"; note the "Part" suffix, which the skillLeft field name lacks.
        skillLeft = new PrefabPool(Resources.Load<Transform>(path));
        skillLeft.preloadAmount = 1;
        skillLeft.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(skillLeft);
        PoolManager.Pools["MapPool"].CreatePrefabPool(skillLeft);
    }

    /// <summary>
    /// 技能面板右侧
    /// </summary>
    /// <param name="path"></param>
    void addSkillRightPart(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(skillRight))
        {
            return;
        }
        // Key "SkillRightPart", configured like skillLeft.
        skillRight = new PrefabPool(Resources.Load<Transform>(path));
        skillRight.preloadAmount = 1;
        skillRight.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(skillRight);
        PoolManager.Pools["MapPool"].CreatePrefabPool(skillRight);
    }

    /// <summary>
    /// 技能面板item
    /// </summary>
    /// <param name="path"></param>
    void addSkillItem(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(skillItem))
        {
            return;
        }
        // Key "SkillItem". It preloads one instance, so each further item spawned beyond that one
        // is instantiated on demand.
        skillItem = new PrefabPool(Resources.Load<Transform>(path));
        skillItem.preloadAmount = 1;
        skillItem.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(skillItem);
        PoolManager.Pools["MapPool"].CreatePrefabPool(skillItem);
    }

    /// <summary>
    /// 添加角色面板区域显示
    /// </summary>
    /// <param name="path"></param>
    void addRoleView(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(roleView))
        {
            return;
        }
        // Key "RoleView" from the default Prefab/MapPool folder.
        roleView = new PrefabPool(Resources.Load<Transform>(path));
        roleView.preloadAmount = 1;
        roleView.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(roleView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(roleView);
    }

    /// <summary>
    /// 角色属性界面
    /// </summary>
    /// <param name="path"></param>
    void addAngelInfoPart(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(angelInfoPart))
        {
            return;
        }
        // Key "AngelInfoPart", which is distinct from the angelInfo pool registered by key
        // "MapAngel".
        angelInfoPart = new PrefabPool(Resources.Load<Transform>(path));
        angelInfoPart.preloadAmount = 1;
        angelInfoPart.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(angelInfoPart);
        PoolManager.Pools["MapPool"].CreatePrefabPool(angelInfoPart);
    }

    /// <summary>
    /// 角色背包界面
    /// </summary>
    /// <param name="path"></param>
    void addRoleBackPart(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(roleBackPart))
        {
            return;
        }
        // Key "RoleBackPart", with the same defaults as the other role panel parts.
        roleBackPart = new PrefabPool(Resources.Load<Transform>(path));
        roleBackPart.preloadAmount = 1;
        roleBackPart.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(roleBackPart);
        PoolManager.Pools["MapPool"].CreatePrefabPool(roleBackPart);
    }

    /// <summary>
    /// 添加角色详情区域显示
    /// </summary>
    /// <param name="path"></param>
    void addPropInfoView(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(propInfoView))
        {
            return;
        }
        // Key "PropInfoView", the last of the role panel pools.
        propInfoView = new PrefabPool(Resources.Load<Transform>(path));
        propInfoView.preloadAmount = 1;
        propInfoView.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(propInfoView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(propInfoView);
    }

    /// <summary>
    /// 添加引导气泡
    /// </summary>
    /// <param name="path"></param>
    void addManualTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(manualTip))
        {
            return;
        }
        // Key "ManualTip" from Prefab/MapPool, with one preloaded instance and default limits.
        manualTip = new PrefabPool(Resources.Load<Transform>(path));
        manualTip.preloadAmount = 1;
        manualTip.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(manualTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(manualTip);
    }

    /// <summary>
    /// 关卡预制 boss
    /// </summary>
    /// <param name="path"></param>
    void addBossLevelPrefab(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(bossLevelPrefab))
        {
            return;
        }
        // Level prefabs load from Prefab/Pool and are configured as one preloaded instance with
        // FIFO and a limit of 1. This one is keyed "BossLevelPrefab".
        bossLevelPrefab = new PrefabPool(Resources.Load<Transform>(path));
        bossLevelPrefab.preloadAmount = 1;
        bossLevelPrefab.limitInstances = false;
        bossLevelPrefab.limitFIFO = true;
        bossLevelPrefab.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(bossLevelPrefab);
        PoolManager.Pools["MapPool"].CreatePrefabPool(bossLevelPrefab);
    }

    /// <summary>
    /// 关卡预制 引导关卡
    /// </summary>
    /// <param name="path"></param>
    void addGuideLevelPrefab(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(guideLevelPrefab))
        {
            return;
        }
        // Key "GuideLevelPrefab". It has its own field and guard, separate from the "GuideLevel"
        // key below, even though the two summaries read alike.
        guideLevelPrefab = new PrefabPool(Resources.Load<Transform>(path));
        guideLevelPrefab.preloadAmount = 1;
        guideLevelPrefab.limitInstances = false;
        guideLevelPrefab.limitFIFO = true;
        guideLevelPrefab.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(guideLevelPrefab);
        PoolManager.Pools["MapPool"].CreatePrefabPool(guideLevelPrefab);
    }

    /// <summary>
    /// 关卡预制 引导关卡
    /// </summary>
    /// <param name="path"></param>
    void addGuideLevel(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(guideLevel))
        {
            return;
        }
        // Key "GuideLevel", loaded from Prefab/Pool/GuideLevel into the guideLevel field.
        guideLevel = new PrefabPool(Resources.Load<Transform>(path));
        guideLevel.preloadAmount = 1;
        guideLevel.limitInstances = false;
        guideLevel.limitFIFO = true;
        guideLevel.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(guideLevel);
        PoolManager.Pools["MapPool"].CreatePrefabPool(guideLevel);
    }

    /// <summary>
    /// 关卡预制 普通关
    /// </summary>
    /// <param name="path"></param>
    void addSmallLevelPrefab(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(smallLevelPrefab))
        {
            return;
        }
        // Key "SmallLevelPrefab", configured like the boss and guide level prefabs.
        smallLevelPrefab = new PrefabPool(Resources.Load<Transform>(path));
        smallLevelPrefab.preloadAmount = 1;
        smallLevelPrefab.limitInstances = false;
        smallLevelPrefab.limitFIFO = true;
        smallLevelPrefab.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(smallLevelPrefab);
        PoolManager.Pools["MapPool"].CreatePrefabPool(smallLevelPrefab);
    }

    /// <summary>
    /// 地图岛屿
    /// </summary>
    /// <param name="path"></param>
    void addIslandLayer(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(mapIsland))
        {
            return;
        }
        // Key "IslandLayer", stored in the mapIsland field.
        mapIsland = new PrefabPool(Resources.Load<Transform>(path));
        mapIsland.preloadAmount = 1;
        mapIsland.limitInstances = false;
        mapIsland.limitFIFO = true;
        mapIsland.limitAmount = 1;
                
        spawnPool._perPrefabPoolOptions.Add(mapIsland);
        PoolManager.Pools["MapPool"].CreatePrefabPool(mapIsland);
    }

    /// <summary>
    /// 地图当前位置节点
    /// </summary>
    /// <param name="path"></param>
    void addMapCurentTag(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(mapCurrentTag))
        {
            return;
        }
        // Key "MapCurentTag", stored in mapCurrentTag; the key keeps the single "r" spelling.
        mapCurrentTag = new PrefabPool(Resources.Load<Transform>(path));
        mapCurrentTag.preloadAmount = 1;
        mapCurrentTag.limitInstances = false;
        mapCurrentTag.limitFIFO = true;
        mapCurrentTag.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(mapCurrentTag);
        PoolManager.Pools["MapPool"].CreatePrefabPool(mapCurrentTag);
    }

    /// <summary>
    /// 底部功能按钮
    /// </summary>
    /// <param name="path"></param>
    void addFunctionButton(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(functionBtnPool))
        {
            return;
        }
        // Key "FunctionButton", loaded from the default folder into functionBtnPool.
        functionBtnPool = new PrefabPool(Resources.Load<Transform>(path));
        functionBtnPool.preloadAmount = 1;
        functionBtnPool.limitInstances = false;
        functionBtnPool.limitFIFO = true;
        functionBtnPool.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(functionBtnPool);
        PoolManager.Pools["MapPool"].CreatePrefabPool(functionBtnPool);
    }

    /// <summary>
    /// 快捷购买
    /// </summary>
    /// <param name="path"></param>
    void addQuickBugTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(quickBugTip))
        {
            return;
        }
        // Key "QuickBugTip", loaded from Prefab/ViewPrefab/QuickBugTip.
        quickBugTip = new PrefabPool(Resources.Load<Transform>(path));
        quickBugTip.preloadAmount = 1;
        quickBugTip.limitInstances = false;
        quickBugTip.limitFIFO = true;
        quickBugTip.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(quickBugTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(quickBugTip);
    }

    /// <summary>
    /// 战斗奖励
    /// </summary>
    /// <param name="path"></param>
    void addRewardTipPool(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(rewardTipPool))
        {
            return;
        }
        // Key "RewardTip", loaded from Prefab/ViewPrefab/RewardTip.
        rewardTipPool = new PrefabPool(Resources.Load<Transform>(path));
        rewardTipPool.preloadAmount = 1;
        rewardTipPool.limitInstances = false;
        rewardTipPool.limitFIFO = true;
        rewardTipPool.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(rewardTipPool);
        PoolManager.Pools["MapPool"].CreatePrefabPool(rewardTipPool);
    }

    /// <summary>
    /// 添加更多玩法
    /// </summary>
    /// <param name="path"></param>
    void addEnterTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(enterMgr))
        {
            return;
        }
        // Key "EnterTip", loaded from Prefab/Pool and stored in enterMgr.
        enterMgr = new PrefabPool(Resources.Load<Transform>(path));
        enterMgr.preloadAmount = 1;
        enterMgr.limitInstances = false;
        enterMgr.limitFIFO = true;
        enterMgr.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(enterMgr);
        PoolManager.Pools["MapPool"].CreatePrefabPool(enterMgr);
    }

    /// <summary>
    /// 购买金币管理器
    /// </summary>
    /// <param name="path"></param>
    void addBuyGoldManager(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(buyGoldMgr))
        {
            return;
        }
        // Key "BuyGoldManager", loaded from the default Prefab/MapPool folder into buyGoldMgr.
        buyGoldMgr = new PrefabPool(Resources.Load<Transform>(path));
        buyGoldMgr.preloadAmount = 1;
        buyGoldMgr.limitInstances = false;
        buyGoldMgr.limitFIFO = true;
        buyGoldMgr.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(buyGoldMgr);
        PoolManager.Pools["MapPool"].CreatePrefabPool(buyGoldMgr);
    }

    /// <summary>
    /// 购买金币
    /// </summary>
    /// <param name="path"></param>
    void addBuyGoldTip(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(buyGoldTip))
        {
            return;
        }
        // Key "BuyGoldTip"; its case reassigns the same Prefab/MapPool prefix the default gives.
        buyGoldTip = new PrefabPool(Resources.Load<Transform>(path));
        buyGoldTip.preloadAmount = 1;
        buyGoldTip.limitInstances = false;
        buyGoldTip.limitFIFO = true;
        buyGoldTip.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(buyGoldTip);
        PoolManager.Pools["MapPool"].CreatePrefabPool(buyGoldTip);
    }

    /// <summary>
    /// 钻石商店
    /// </summary>
    /// <param name="path"></param>
    void addDiamondsShopView(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(diamondShopView))
        {
            return;
        }
        // Key "DiamondsShopView", stored in diamondShopView.
        diamondShopView = new PrefabPool(Resources.Load<Transform>(path));
        diamondShopView.preloadAmount = 1;
        diamondShopView.limitInstances = false;
        diamondShopView.limitFIFO = true;
        diamondShopView.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(diamondShopView);
        PoolManager.Pools["MapPool"].CreatePrefabPool(diamondShopView);
    }
  
    /// <summary>
    /// 添加主线任务奖励
    /// </summary>
    /// <param name="path"></param>
    void addTaskReward(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(taskReward))
        {
            return;
        }
        // Key "TaskRewardView", stored in taskReward.
        taskReward = new PrefabPool(Resources.Load<Transform>(path));
        taskReward.preloadAmount = 1;
        taskReward.limitInstances = false;
        taskReward.limitFIFO = true;
        taskReward.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(taskReward);
        PoolManager.Pools["MapPool"].CreatePrefabPool(taskReward);
    }

    /// <summary>
    /// 关卡管理器
    /// </summary>
    /// <param name="path"></param>
    void addLevelLayerManager(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(levelLayerMgr))
        {
            return;
        }
        // Key "LevelLayerManager", loaded from Prefab/Pool into levelLayerMgr.
        levelLayerMgr = new PrefabPool(Resources.Load<Transform>(path));
        levelLayerMgr.preloadAmount = 1;
        levelLayerMgr.limitInstances = false;
        levelLayerMgr.limitFIFO = true;
        levelLayerMgr.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(levelLayerMgr);
        PoolManager.Pools["MapPool"].CreatePrefabPool(levelLayerMgr);
    }

    /// <summary>
    /// 添加角色小人图标（跳转页面图标）
    /// </summary>
    /// <param name="path"></param>
    void addAngelInfo(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(angelInfo))
        {
            return;
        }
        // Key "MapAngel", loaded from Prefab/MapPool/MapAngel into angelInfo.
        angelInfo = new PrefabPool(Resources.Load<Transform>(path));
        angelInfo.preloadAmount = 1;
        angelInfo.limitInstances = false;
        angelInfo.limitFIFO = true;
        angelInfo.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(angelInfo);
        PoolManager.Pools["MapPool"].CreatePrefabPool(angelInfo);
    }

    /// <summary>
    /// 添加顶部层
    /// </summary>
    /// <param name="path"></param>
    void addTopInfo(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(topInfo))
        {
            return;
        }
        // Key "MapTop", loaded from Prefab/MapPool/MapTop into topInfo.
        topInfo = new PrefabPool(Resources.Load<Transform>(path));
        topInfo.preloadAmount = 1;
        topInfo.limitInstances = false;
        topInfo.limitFIFO = true;
        topInfo.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(topInfo);
        PoolManager.Pools["MapPool"].CreatePrefabPool(topInfo);
    }

    /// <summary>
    /// 添加攻击动作 3011 回旋镖
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_01(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a1))
        {
            return;
        }
        // This is the only attack effect given a limitAmount (1), and it leaves limitFIFO at its
        // default. With limitInstances false, the 1 does not restrict how many instances can be
        // spawned.
        effect_a1 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a1.preloadAmount = 1;
        effect_a1.limitInstances = false;//默认是50个
        effect_a1.limitAmount = 1;

        spawnPool._perPrefabPoolOptions.Add(effect_a1);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a1);
    }

    /// <summary>
    /// 添加攻击动作 
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_02(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a2))
        {
            return;
        }
        // Key "attack_02", resolving to Effects/Prefabs/attack_02. It sets no FIFO or limit
        // values.
        effect_a2 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a2.preloadAmount = 1;
        effect_a2.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_a2);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a2);
    }

    /// <summary>
    /// 添加攻击动作 
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_03(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a3))
        {
            return;
        }
        // Key "attack_03", with the same uncapped settings as attack_02.
        effect_a3 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a3.preloadAmount = 1;
        effect_a3.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_a3);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a3);
    }

    /// <summary>
    /// 添加攻击动作 
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_04(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a4))
        {
            return;
        }
        // Key "attack_04", one preloaded instance.
        effect_a4 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a4.preloadAmount = 1;
        effect_a4.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_a4);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a4);
    }

    /// <summary>
    /// 添加攻击动作  3014
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_05(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a5))
        {
            return;
        }
        // Key "attack_05", configured like the other attack effects after the first.
        effect_a5 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a5.preloadAmount = 1;
        effect_a5.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_a5);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a5);
    }

    /// <summary>
    /// 添加攻击动作 
    /// </summary>
    /// <param name="path">攻击动作特效预制体资源所在路径</param>
    void addAttack_06(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_a6))
        {
            return;
        }
        // Key "attack_06", the last attack effect pool.
        effect_a6 = new PrefabPool(Resources.Load<Transform>(path));
        effect_a6.preloadAmount = 1;
        effect_a6.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_a6);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_a6);
    }

    #region 技能

    /// <summary>
    /// Skill effect pools all share one shape: one preloaded instance, limitInstances false,
    /// everything else left at PrefabPool defaults. This one is keyed "skill_01".
    /// </summary>
    void addSkill_01(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s1))
        {
            return;
        }
        effect_s1 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s1.preloadAmount = 1;
        effect_s1.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s1);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s1);
    }

    /// <summary>
    /// Reached by key "skill_02_1", so the prefab loaded is Effects/Prefabs/skill_02_1.
    /// </summary>
    void addSkill_02(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s2))
        {
            return;
        }
        effect_s2 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s2.preloadAmount = 1;
        effect_s2.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s2);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s2);
    }

    /// <summary>
    /// Key "skill_02_2", stored in effect_s2_2.
    /// </summary>
    void addSkill_02_2(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s2_2))
        {
            return;
        }
        effect_s2_2 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s2_2.preloadAmount = 1;
        effect_s2_2.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s2_2);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s2_2);
    }

    /// <summary>
    /// Key "skill_02_3", stored in effect_s2_3.
    /// </summary>
    void addSkill_02_3(string path)
    {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s2_3))
        {
            return;
        }
        effect_s2_3 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s2_3.preloadAmount = 1;
        effect_s2_3.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s2_3);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s2_3);
    }

    /// <summary>
    /// Key "skill_03", stored in effect_s3.
    /// </summary>
    void addSkill_03(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s3))
        {
            return;
        }
        effect_s3 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s3.preloadAmount = 1;
        effect_s3.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s3);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s3);
    }

    /// <summary>
    /// Key "skill_04"; the "skill_04_fanzhuan" variant goes to addSkill_10 instead.
    /// </summary>
    void addSkill_04(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s4))
        {
            return;
        }
        effect_s4 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s4.preloadAmount = 1;
        effect_s4.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s4);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s4);
    }

    /// <summary>
    /// Key "skill_05", stored in effect_s5.
    /// </summary>
    void addSkill_05(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s5))
        {
            return;
        }
        effect_s5 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s5.preloadAmount = 1;
        effect_s5.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s5);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s5);
    }

    /// <summary>
    /// Key "skill_06", stored in effect_s6.
    /// </summary>
    void addSkill_06(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s6))
        {
            return;
        }
        effect_s6 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s6.preloadAmount = 1;
        effect_s6.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s6);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s6);
    }

    /// <summary>
    /// Key "skill_07", stored in effect_s7.
    /// </summary>
    void addSkill_07(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s7))
        {
            return;
        }
        effect_s7 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s7.preloadAmount = 1;
        effect_s7.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s7);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s7);
    }

    /// <summary>
    /// Key "skill_08", stored in effect_s8.
    /// </summary>
    void addSkill_08(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s8))
        {
            return;
        }
        effect_s8 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s8.preloadAmount = 1;
        effect_s8.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s8);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s8);
    }

    /// <summary>
    /// Key "skill_09", stored in effect_s9.
    /// </summary>
    void addSkill_09(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s9))
        {
            return;
        }
        effect_s9 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s9.preloadAmount = 1;
        effect_s9.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s9);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s9);
    }

    /// <summary>
    /// Key "skill_04_fanzhuan", so the path is Effects/Prefabs/skill_04_fanzhuan even though the
    /// field is effect_s10.
    /// </summary>
    void addSkill_10(string path) {
        if (spawnPool._perPrefabPoolOptions.Contains(effect_s10))
        {
            return;
        }
        effect_s10 = new PrefabPool(Resources.Load<Transform>(path));
        effect_s10.preloadAmount = 1;
        effect_s10.limitInstances = false;

        spawnPool._perPrefabPoolOptions.Add(effect_s10);
        PoolManager.Pools["MapPool"].CreatePrefabPool(effect_s10);
    }
    #endregion
    #endregion

    // Use this for initialization
    void Start () {
        // A SpawnPool named "MapPool" must already be registered with PoolManager when this runs.
        // addPool must not be called before Start, since every add method starts by reading
        // spawnPool's option list.
        spawnPool = PoolManager.Pools["MapPool"];
	}
}
