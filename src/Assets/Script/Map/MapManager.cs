/*
 * Runs the level-map scene: Start plays music and starts the loadResource coroutine. On the first
 * map visit (PlayerPrefs "alreadyLoad" is 0), that coroutine builds the DragonBones factories for
 * the angel and its skills, prepares NPC factories and registers prefab pools. On every visit it
 * then spawns the angel, the function buttons and the level layer, and starts stamina
 * regeneration. Each frame Update reveals the map once loading ends, starts moveLevelLayer to pick
 * a follow-up tip based on the previous scene, polls payment results, and handles taps and
 * inertial horizontal scrolling while canTouch is set and no tip is open. Progress is persisted in
 * PlayerPrefs, and several public static flags can be set from outside this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DragonBones.Animation;
using DragonBones.Factorys;
using Com.Viperstudio.Utils;
using DragonBones.Textures;
using DragonBones.Objects;
using DragonBones.Display;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 地图上的控制类
/// </summary>
public class MapManager : MonoBehaviour
{
    //加载界面
    private bool showLoadAnim = true;
    /// <summary>
    /// Scales a touch's per-frame pixel delta into world units in moveLevelScene; for example, a 10
    /// pixel drag moves the level layer 0.3 units.
    /// </summary>
    private float speed = 0.03f;
    /// <summary>
    /// loadInfo and loadImg are driven by showLoad, and only after the jump button has been
    /// pressed.
    /// </summary>
    public Text loadInfo;
    /// <summary>
    /// Bar whose width and x position showLoad sets from loadProgress.
    /// </summary>
    public Image loadImg;
    /// <summary>
    /// loadPage gets a new sprite before each fade, and loadBaffle is the overlay whose alpha is
    /// faded from 1 to 0.
    /// </summary>
    public Image loadPage, loadBaffle;
    /// <summary>
    /// jump is shown only on the first-load path; animPart is hidden by OnJumpClick; LoadLayer is
    /// deactivated by Update once loadEnd is set.
    /// </summary>
    public GameObject jump, LoadLayer, animPart;
    /// <summary>
    /// guiLayer parents the UI prefabs spawned here, and mapLayer parents the level layer; both are
    /// reset to unit scale when loading ends.
    /// </summary>
    public GameObject guiLayer, mapLayer;//遮罩层gui
    //关卡地图
    public GameObject topObj;//地图顶部管理者
    /// <summary>
    /// Shows raw touch deltas and level positions while dragging in moveLevelScene.
    /// </summary>
    public Text gameInfo;//测试显示
    private GameObject levelLayer;
    private LevelLayerManager levelMgr;
    /// <summary>
    /// Gates dealInput and moveLevelScene in Update; it is false from Start until the tip chain, a
    /// fail-scene return or a finished purchase sets it true.
    /// </summary>
    public static bool canTouch = false;
    /// <summary>
    /// Consumed once by Update, which starts another updateManual coroutine when it is true.
    /// </summary>
    public static bool needUpdateManual = false;
    /// <summary>
    /// Consumed once by Update to start moveLevelLayer; loadResource sets it only when the
    /// "GuideLevel" key is absent.
    /// </summary>
    public static bool startMove = false;
    /// <summary>
    /// One-shot flag: set at the end of loadResource and cleared by Update after it hides the
    /// loading layer.
    /// </summary>
    private bool loadEnd;//场景加载是否完成
    private RaycastHit2D hit;
    private Vector3 inputPos;
    /// <summary>
    /// Reference to this same component, taken in Start and handed to the spawned UI so they can
    /// call back into it.
    /// </summary>
    private MapManager mapManager;
    [HideInInspector]
    public FunctionButtonManager buttonManager;
    public static Vector3 currentLevelPos = Vector3.zero;//缓存当前关卡页的坐标
    private MapTopInfo topMgr;
    //当前战力值   
    public static int fightValue;
    /// <summary>
    /// Runs from 0 to 100 through loadResource; showLoad draws it, and Update stops calling
    /// showLoad once it reaches 100.
    /// </summary>
    private int loadProgress;
    /// <summary>
    /// Seconds counted toward the next stamina unit: the time since "ReviveManulTime" plus the
    /// carried-over "AlreadyCountTime".
    /// </summary>
    public static int manualElapsed;
    /*滑动*/
    private float/*惯性*/ scrollPositionX = 0f, scrollVelocity = 0f;//上一帧与当前帧滑动的距离
    /// <summary>
    /// Time.time when the touch ended; the inertial slow-down runs for 0.5 seconds from here.
    /// </summary>
    private float timeTouchPhaseEnded = 0f;//滑动的到位时间
    /// <summary>
    /// Set to +1 or -1 by drag direction, to 0 when movement is blocked, or to the negated delta
    /// near an edge; it becomes the fling speed on release.
    /// </summary>
    private float lastDeltaPosX;
    /// <summary>
    /// Hands the message array from showResultTip to the showResultTips coroutine.
    /// </summary>
    private string[] tips;//领奖提示语
    /// <summary>
    /// Touch is disabled first, so input stays blocked until loading and the follow-up tips enable
    /// it.
    /// </summary>
    private void Start()
    {
        AudioManager.getInstance().Play(SoundInfo.getMusicName(1));
        RewardTipManager.RewardOnTip = false;
        canTouch = false;
        mapManager = this.gameObject.GetComponent<MapManager>();
        topMgr = topObj.GetComponent<MapTopInfo>();
        StartCoroutine(loadResource());
    }
    /// <summary>
    /// Hides the intro animation and clears showLoadAnim, which skips the remaining fades in
    /// loadResource and lets Update draw the progress bar.
    /// </summary>
    public void OnJumpClick()
    {
        animPart.SetActive(false);
        showLoadAnim = false;
    }
    /// <summary>
    /// Each yield return 0 spreads the work over frames, so loadProgress can advance and the UI
    /// keeps responding between loading steps.
    /// </summary>
    private IEnumerator loadResource()
    {
        RewardTipManager.RewardOnTip = false;
        FightUpTip.onFightUpTip = false;
        jump.SetActive(false);
        // The overlay starts opaque; only the first-load branch makes it transparent at once, so
        // later visits keep it opaque until LoadLayer is hidden.
        loadBaffle.color = new Color(1, 1, 1, 1);
        // The flag is written immediately, so any later map visit skips rebuilding the factories
        // and reuses the ones already stored on GlobalManager.
        if (PlayerPrefs.GetInt("alreadyLoad").Equals(0))
        {
            PlayerPrefs.SetInt("alreadyLoad", 1);//地图关卡已经加载了 
            jump.SetActive(true);
            fightValue = AngleInfo.Angle.Effective;
            loadBaffle.color = new Color(1, 1, 1, 0);
            // When "AngleResourse" equals 3, only the texture image switches to texture_2; the
            // atlas JSON below is always read from the texture path.
            string textureDir = "RoleAnimations/tian_shi/texture";
            if (PlayerPrefs.GetInt("AngleResourse").Equals(3))
            {
                textureDir = "RoleAnimations/tian_shi/texture_2";
            }
            GlobalManager.angle_factory = new UnityFactory();
            // Loading with typeof(TextAsset) picks the JSON asset at this path, while the Texture
            // load below picks the image asset.
            TextAsset jsonReader = (TextAsset)Resources.Load("RoleAnimations/tian_shi/texture", typeof(TextAsset));
            loadProgress = 3;
            yield return 0;
            // Parses the atlas JSON into a dictionary, then into DragonBones atlas data kept on
            // GlobalManager.
            System.IO.TextReader reader = new System.IO.StringReader(jsonReader.text);
            Dictionary<string, object> atlasRawData = Json.Deserialize(reader) as Dictionary<string, object>;
            GlobalManager.atlasData = AtlasDataParser.ParseAtlasData(atlasRawData);
            loadProgress = 6;
            yield return 0;
            Texture _textures = Resources.Load<Texture>(textureDir);
      
            // Pairs the texture with its atlas data and registers it in the factory, before the
            // skeleton data is added under its own name.
            TextureAtlas textureAtlas = new TextureAtlas(_textures, GlobalManager.atlasData);
            GlobalManager.angle_factory.AddTextureAtlas(textureAtlas);
            loadProgress = 9;
            yield return 0;
            jsonReader = (TextAsset)Resources.Load("RoleAnimations/tian_shi/skeleton", typeof(TextAsset));
            reader = new System.IO.StringReader(jsonReader.text);
            Dictionary<string, object> skeletonRawData = Json.Deserialize(reader) as Dictionary<string, object>;
            loadProgress = 12;
            yield return 0;
            GlobalManager.skeletonData = ObjectDataParser.ParseSkeletonData(skeletonRawData);
            GlobalManager.angle_factory.AddSkeletonData(GlobalManager.skeletonData, GlobalManager.skeletonData.Name);
            // Repeats the same texture, atlas and skeleton sequence for the separate skill
            // factory.
            GlobalManager.angle_skill_factory = new UnityFactory();
            textureDir = "RoleAnimations/tian_shi_skill/texture";
            if (PlayerPrefs.GetInt("AngleResourse").Equals(3))
            {
                textureDir = "RoleAnimations/tian_shi_skill/texture_2";
            }
            Texture _textures1 = Resources.Load<Texture>(textureDir);
            loadProgress = 15;
            yield return 0;
            TextAsset jsonReader1 = (TextAsset)Resources.Load("RoleAnimations/tian_shi_skill/texture", typeof(TextAsset));
            //加载动画
            float i = 0, time = 0.5f;
            double rate = 1f / time;
            // Each fade block runs only while showLoadAnim is still true; pressing jump skips it.
            if (showLoadAnim)
            {
                loadBaffle.gameObject.SetActive(true);
                loadBaffle.color = new Color(1, 1, 1, 1);
                loadPage.sprite = Resources.Load<SpriteRenderer>("Prefab/loadIcon2").sprite;
                while (i < 1)
                {
                    i += (Time.deltaTime * (float)rate);
                    // The overlay alpha goes from 1 to 0, shaped by Tween.easeOutBack on the
                    // progress i.
                    loadBaffle.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), Tween.easeOutBack(0, 1, i));
                    yield return 0;
                }
                // Forces full transparency after the loop, since the last step can pass 1 without
                // landing exactly on the end color.
                loadBaffle.color = new Color(1, 1, 1, 0);
                loadBaffle.gameObject.SetActive(false);
            }
            // The skill atlas JSON was loaded before the fade but is parsed only after it.
            System.IO.TextReader reader1 = new System.IO.StringReader(jsonReader1.text);
            Dictionary<string, object> atlasRawData1 = Json.Deserialize(reader1) as Dictionary<string, object>;
            GlobalManager.atlasData_skill = AtlasDataParser.ParseAtlasData(atlasRawData1);
            loadProgress = 20;
            yield return 0;
            TextureAtlas textureAtlas1 = new TextureAtlas(_textures1, GlobalManager.atlasData_skill);
            GlobalManager.angle_skill_factory.AddTextureAtlas(textureAtlas1);
            loadProgress = 25;
            yield return 0;
            jsonReader = (TextAsset)Resources.Load("RoleAnimations/tian_shi_skill/skeleton", typeof(TextAsset));
            reader = new System.IO.StringReader(jsonReader.text);
            loadProgress = 30;
            yield return 0;
            Dictionary<string, object> skeletonRawData1 = Json.Deserialize(reader) as Dictionary<string, object>;
            GlobalManager.skeletonData_skill = ObjectDataParser.ParseSkeletonData(skeletonRawData1);
            GlobalManager.angle_skill_factory.AddSkeletonData(GlobalManager.skeletonData_skill, GlobalManager.skeletonData_skill.Name);
            loadProgress = 35;
            yield return 0;
            if (showLoadAnim)
            {
                i = 0;
                loadBaffle.gameObject.SetActive(true);
                loadBaffle.color = new Color(1, 1, 1, 1);
                loadPage.sprite = Resources.Load<SpriteRenderer>("Prefab/loadIcon3").sprite;
                while (i < 1)
                {
                    i += (Time.deltaTime * (float)rate);
                    loadBaffle.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), Tween.easeOutBack(0, 1, i));
                    yield return 0;
                }
                loadBaffle.color = new Color(1, 1, 1, 0);
                loadBaffle.gameObject.SetActive(false);
            }
            // Reads the monster ids of the opened level (capped at 200) and prepares an NPC
            // factory for each resource path, adding 5 progress per monster; for example, 4
            // monsters take progress from 35 to 55 before it is set to 65.
            int[] monsters = ReadConfigureInfo.ReadLevelInfo(Mathf.Min(PlayerPrefs.GetInt("OpenLevelId"), 200)).MonsterIds;
            for (int m = 0; m < monsters.Length; m++)
            {
                GlobalManager.getNpcFactory(ReadConfigureInfo.ReadNpcInfo(monsters[m]).ResPath);
                loadProgress += 5;
                yield return 0;
            }
            // Registers the named pools that the Spawn calls in this class rely on.
            Singleton<MapPrefabPoolManager>.Instance.addPool("MapAngel");
            Singleton<MapPrefabPoolManager>.Instance.addPool("FunctionButton");
            Singleton<MapPrefabPoolManager>.Instance.addPool("LevelLayerManager");
            Singleton<MapPrefabPoolManager>.Instance.addPool("GetDropDesc");
            loadProgress = 65;
            yield return 0;
            if (showLoadAnim)
            {
                i = 0;
                loadBaffle.gameObject.SetActive(true);
                loadBaffle.color = new Color(1, 1, 1, 1);
                loadPage.sprite = Resources.Load<SpriteRenderer>("Prefab/loadIcon4").sprite;
                while (i < 1)
                {
                    i += (Time.deltaTime * (float)rate);
                    loadBaffle.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), Tween.easeOutBack(0, 1, i));
                    yield return 0;
                }
                loadBaffle.color = new Color(1, 1, 1, 0);
                loadBaffle.gameObject.SetActive(false);
            }
        }
        //添加天使
        GameObject angelTop = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("MapAngel").gameObject;
        angelTop.transform.parent = guiLayer.transform;
        angelTop.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        angelTop.GetComponent<MapAngelManager>().initAngleInfo(mapManager);
        loadProgress = 70;
        yield return 0;
        //通用按钮操作
        GameObject functionButton = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("FunctionButton").gameObject;
        functionButton.transform.parent = guiLayer.transform;
        functionButton.GetComponent<RectTransform>().localPosition = Vector3.zero;
        functionButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        buttonManager = functionButton.GetComponent<FunctionButtonManager>();
        buttonManager.initInfo(mapManager);
        loadProgress = 75;
        yield return 0;
        // If a stamina timer is already running, it continues. If it is not running and stamina is
        // below 5, a new timer starts now. Otherwise the timer stays off and the full stamina is
        // displayed.
        if (PlayerPrefs.GetInt("startRevivorManual") > 0)
        {
            StartCoroutine(updateManual());
        }
        else
        {
            if (PlayerPrefs.GetInt("AngelManual") < 5)
            {
                PlayerPrefs.SetInt("startRevivorManual", 1);
                // The start time is stored as "ddHHmmss" text so updateManual can parse it as an
                // int; for example, day 15 at 09:30:05 becomes 15093005.
                PlayerPrefs.SetString("ReviveManulTime", DateTime.Now.ToString("ddHHmmss"));
                StartCoroutine(updateManual());
            }
            else
            {
                PlayerPrefs.SetInt("startRevivorManual", 0);
                topMgr.initManualInfo();
            }
        }
        loadProgress = 90;
        yield return 0;
        // The level layer is spawned under mapLayer; levelMgr is taken from it and used by
        // scrolling, guides and arrows.
        levelLayer = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("LevelLayerManager").gameObject;
        levelLayer.transform.parent = mapLayer.transform;
        levelLayer.transform.localScale = new Vector3(1, 1, 1);
        // After a win with level 3 or higher passed, the layer starts at x = 2, so moveLevelLayer
        // can slide it back to 0.
        if (PlayerPrefs.GetInt("OpenLevelId") > 3 && PlayerPrefs.GetString("LastScene").Equals("WinScene"))
        {
            levelLayer.transform.position = new Vector3(2, levelLayer.transform.position.y, levelLayer.transform.position.z);
        }
        levelMgr = levelLayer.GetComponent<LevelLayerManager>();
        loadProgress = 100;
        // Update sees this on its next frame and reveals the map.
        loadEnd = true;
        if (!PlayerPrefs.HasKey("GuideLevel"))
        {
            startMove = true;
        }
        // Yielding any plain value waits one frame, as yield return 0 does.
        yield return 2;
        // Spawns the map particle effect at the origin after the map is shown.
        Instantiate(Resources.Load<GameObject>("Prefab/Pool/MapParticleSystem"), Vector3.zero, Quaternion.identity);
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// 处理签到提示
    /// </summary>
    private void dealSignTip()
    {
        // First sign-in ever: records today's midnight as the cycle start, sets the count to 0 and
        // shows the sign tip.
        if (!PlayerPrefs.HasKey("showSignDay"))
        {
            PlayerPrefs.SetString("showSignDay", DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
            PlayerPrefs.SetInt("SignDayCount", 0);
            showSignTip();
        }
        else
        {
            // Not yet signed today: the count becomes whole days since the cycle start. Past 6
            // days, the seven-day cycle restarts with a fresh start day, a count of 0 and an empty
            // seven-slot mark array.
            if (!todayIsSign())
            {
                PlayerPrefs.SetInt("SignDayCount", getTimeOff());
                if (PlayerPrefs.GetInt("SignDayCount") > 6)
                {
                    PlayerPrefs.SetString("showSignDay", DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                    PlayerPrefs.SetInt("SignDayCount", 0);
                    PrefsUtil.SetArrayInt("signMark", new int[7]);
                }
                showSignTip();
            }
            else
            {
                // Already signed today, so the scene goes straight to the map tip chain.
                dealMapSceneTip();
            }
        }
    }
    /// <summary>
    /// 判断今天是否签到
    /// </summary>
    /// <returns></returns>
    private bool todayIsSign()
    {
        // "LastSignTime" is written by showSignTip, which the first-sign branch of dealSignTip
        // runs before this check can be reached.
        DateTime dt = Convert.ToDateTime(PlayerPrefs.GetString("LastSignTime"));
        DateTime nt = DateTime.Now;//当前日期 
        TimeSpan d2 = new TimeSpan(dt.Ticks); //获得两个时间的ticks对象
        TimeSpan d3 = new TimeSpan(nt.Ticks);
        TimeSpan dSub = d2.Subtract(d3).Duration(); //求时间绝对值
        Debug.Log("lase sign tsSub.Days=" + dSub.Days);
        // It is stored as midnight, so Days stays below 1 for the rest of that day. At 23:00 the
        // gap is 23 h and the result is true; after the next midnight the gap is at least one day
        // and the result is false.
        if (dSub.Days < 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 记录离上次签到的天数
    /// </summary>
    /// <returns></returns>
    public int getTimeOff()
    {
        // Returns whole days between the stored cycle-start midnight and now; for example, a start
        // three midnights ago and a current time of 08:00 give 3 days 8 h, so it returns 3.
        DateTime dt = Convert.ToDateTime(PlayerPrefs.GetString("showSignDay"));
        DateTime nt = DateTime.Now;//当前日期  
        TimeSpan d2 = new TimeSpan(dt.Ticks); //获得两个时间的ticks对象
        TimeSpan d3 = new TimeSpan(nt.Ticks);
        TimeSpan dSub = d2.Subtract(d3).Duration(); //求时间绝对值 
        Debug.Log("tsSub.Days=" + dSub.Days);
        return dSub.Days;
    }
    private void showSignTip()
    {
        // Records today's midnight as the sign time, which todayIsSign measures against.
        PlayerPrefs.SetString("LastSignTime", DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
        SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
        Singleton<MapPrefabPoolManager>.Instance.addPool("SignTip");
        GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SignTip").gameObject;
        prefabObj.transform.parent = guiLayer.transform.parent;
        prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
        prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // The SignTip is given this manager, the current day count and the value 2.
        prefabObj.GetComponent<SignTip>().initInfo(mapManager, PlayerPrefs.GetInt("SignDayCount"), 2);
    }
    /// <summary>
    /// Needs levelMgr, so it can only run after loadResource has spawned the level layer; it
    /// reveals the last level object, enables touch and overlays the LevelGuide.
    /// </summary>
    public void showLevelGuide()
  {
    //引导
    levelMgr.levelObjs[levelMgr.levelObjs.Count - 1].SetActive(true);
    canTouch = true;
    levelMgr.setLevel1(false);
    GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/Pool/LevelGuide"), Vector3.zero, Quaternion.identity);
    prefabObj.transform.parent = guiLayer.transform;
    prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
    prefabObj.GetComponent<LevelGuide>().initInfo(levelMgr);
    }
    public void dealMapSceneTip()
    {
    // On the very first map visit, the guide is shown and "GuideLevel" is set, so it never
    // repeats.
    if (!PlayerPrefs.HasKey("GuideLevel"))
    {
        PlayerPrefs.SetInt("GuideLevel", 1);
        showLevelGuide();
    }
    else
    {
        // Shows a level reward when the next unclaimed entry in "LevelRewardId" equals the last
        // passed level (OpenLevelId - 1). The && checks the index is in range before reading. For
        // example, progress 0, ids [5,…] and OpenLevelId 6 show amount [0] and move progress to 1.
        if (PlayerPrefs.GetInt("levelRewardProgress") < PrefsUtil.GetArrayInt("LevelRewardId").Length
            && PrefsUtil.GetArrayInt("LevelRewardId")[PlayerPrefs.GetInt("levelRewardProgress")].Equals(PlayerPrefs.GetInt("OpenLevelId") - 1))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
            GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/LevelRewardTip"), Vector3.zero, Quaternion.identity);
            prefabObj.transform.parent = guiLayer.transform;
            prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            prefabObj.GetComponent<LevelRewardTip>().initInfo(mapManager, PrefsUtil.GetArrayInt("LevelRewardAmount")[PlayerPrefs.GetInt("levelRewardProgress")]);
            PlayerPrefs.SetInt("levelRewardProgress", PlayerPrefs.GetInt("levelRewardProgress") + 1);
        }
        else
        {
            // One-shot role tip in mode 1; the key is deleted, so it shows only once.
            if (PlayerPrefs.HasKey("FirseChangeWear"))
            {
                PlayerPrefs.DeleteKey("FirseChangeWear");
                GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/RoleTip"), Vector3.zero, Quaternion.identity);
                prefabObj.transform.parent = guiLayer.transform;
                prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                prefabObj.GetComponent<RoleTip>().initInfo(mapManager, 1);
            }
            else
            {
                // The role upgrade tip in mode 0 shows only while Rank is below 100; its key is
                // deleted on use.
                if (PlayerPrefs.HasKey("ShowRoleUpGuide") && AngleInfo.Angle.Rank < 100)
                {
                    PlayerPrefs.DeleteKey("ShowRoleUpGuide");
                    GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/RoleTip"), Vector3.zero, Quaternion.identity);
                    prefabObj.transform.parent = guiLayer.transform;
                    prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    prefabObj.GetComponent<RoleTip>().initInfo(mapManager, 0);
                }
                else
                {
                    // Values go 1 to 2, so this function-open tip of type 1 is shown once; the
                    // lottery tip below works the same with type 0.
                    if (PlayerPrefs.HasKey("showGoldLevelTip") && PlayerPrefs.GetInt("showGoldLevelTip").Equals(1))
                    {
                        PlayerPrefs.SetInt("showGoldLevelTip", 2);
                        GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/OpenFunctoinTip"), Vector3.zero, Quaternion.identity);
                        prefabObj.transform.parent = guiLayer.transform;
                        prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                        prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                        prefabObj.GetComponent<OpenFunctionTip>().initInfo(1, mapManager);
                    }
                    else
                    {
                        if (PlayerPrefs.HasKey("showLotteryTip") && PlayerPrefs.GetInt("showLotteryTip").Equals(1))
                        {
                            PlayerPrefs.SetInt("showLotteryTip", 2);
                            GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/OpenFunctoinTip"), Vector3.zero, Quaternion.identity);
                            prefabObj.transform.parent = guiLayer.transform;
                            prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                            prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                            prefabObj.GetComponent<OpenFunctionTip>().initInfo(0, mapManager);
                        }
                        else
                        {
                            // A nonzero "OpenSkillId" shows a function-open tip whose type is the
                            // id minus 200010 (200012 gives type 2), then clears the id.
                            if (PlayerPrefs.GetInt("OpenSkillId") != 0)
                            {
                                GameObject prefabObj = Instantiate(Resources.Load<GameObject>("Prefab/MapPool/OpenFunctoinTip"), Vector3.zero, Quaternion.identity);
                                prefabObj.transform.parent = guiLayer.transform;
                                prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                                prefabObj.GetComponent<OpenFunctionTip>().initInfo(PlayerPrefs.GetInt("OpenSkillId") - 200010, mapManager);
                                PlayerPrefs.SetInt("OpenSkillId", 0);
                            }
                            else
                            {
                                // Only this last branch of the chain enables touch and moves on to
                                // the pay tip; each other branch shows its one tip and stops.
                                canTouch = true;
                                dealPayTip();
                            }
                        }
                    }
                }
            }
        }
    }
  }

    /// <summary>
    /// A pending "ShowPayPoint" is handled once: it adds the down arrow, shows the in-game pay tip
    /// or calls platform pay directly depending on GamePayImpl.payInAndroid, then clears the key.
    /// </summary>
    public void dealPayTip()
    {
        if (PlayerPrefs.GetInt("ShowPayPoint") != 0)
        {
            levelMgr.addArrowDown();
            if (!GamePayImpl.payInAndroid)
            {
                GameObject payTipObj = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
                payTipObj.transform.parent = guiLayer.transform;
                payTipObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                payTipObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                payTipObj.GetComponent<GamePayTip>().initInfo(PlayerPrefs.GetInt("ShowPayPoint"));
            }
            else
            {
                GameManager.getPayInstance().pay(PlayerPrefs.GetInt("ShowPayPoint"));
            }
            PlayerPrefs.SetInt("ShowPayPoint", 0);
        }
        else
        {
            // With no pending payment, the arrow is added only once the level guide has been seen.
            if (PlayerPrefs.HasKey("GuideLevel"))
            {
                levelMgr.addArrowDown();
            }
        }
    }
    /// <summary>
    /// For example, a cached 1000 and a current 1200 spawn FightUpTip with (200, 1000). If the
    /// value did not rise, the cache is refreshed to the current value.
    /// </summary>
    public void chargeFightChange()
    {
        //充值的战力改变－－根据战力的改变来决定是否需要播放战力变化动画
        if (fightValue < AngleInfo.Angle.Effective)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("FightUpTip");
            GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("FightUpTip").gameObject;
            prefabObj.transform.parent = guiLayer.transform;
            prefabObj.transform.localScale = new Vector3(1, 1, 1);
            prefabObj.transform.localPosition = Vector3.zero;
            prefabObj.GetComponent<FightUpTip>().initInfo(AngleInfo.Angle.Effective - fightValue, fightValue);
        }
        else
        {
            fightValue = AngleInfo.Angle.Effective;
        }
    }
    /// <summary>
    /// Stamina timer: each second it measures elapsed time and either counts down toward the next
    /// unit or grants units. The loop ends once "startRevivorManual" is 0.
    /// </summary>
    public IEnumerator updateManual()
    {
        int nowTime = 0, startTime = int.Parse(PlayerPrefs.GetString("ReviveManulTime")); manualElapsed = 0;
        while (PlayerPrefs.GetInt("startRevivorManual") > 0)
        {
            nowTime = int.Parse(DateTime.Now.ToString("ddHHmmss"));
            // Splits the ddHHmmss ints into day, hour, minute and second and differences them;
            // 15093005 to 15094010 gives 600 + 5 = 605 s. If the month wrapped (now is smaller),
            // the previous month's length is added: day 31 23:59:00 to day 1 00:01:00 gives 86400
            // - 82800 - 3480 = 120 s.
            manualElapsed = ((nowTime / 1000000) - (startTime / 1000000) + (nowTime < startTime ? DateTime.Now.AddDays(-DateTime.Now.Day).Day : 0)) * 24 * 3600 //日, 跨月时加上上个月的天数
                                           + ((nowTime % 1000000 / 10000) - (startTime % 1000000 / 10000)) * 3600//时
                                           + ((nowTime % 1000000 % 10000 / 100) - (startTime % 1000000 % 10000 / 100)) * 60//分
                                           + (nowTime % 1000000 % 10000 % 100 - startTime % 1000000 % 10000 % 100);//秒
            // Seconds left over from the previous grant are carried into this count.
            manualElapsed += PlayerPrefs.GetInt("AlreadyCountTime");//已经过去的秒数加上现在的秒数
            if (manualElapsed <= 600)
            {
                if (PlayerPrefs.GetInt("AngelManual") < 5)
                {
                    // Shows the seconds left until the next unit; for example, 605 elapsed would
                    // not reach here, while 200 elapsed shows 400.
                    topMgr.updateManualTime(600 - manualElapsed);
                }
                else
                {
                    // Stamina is already full, so the timer stops and the full display is shown.
                    PlayerPrefs.SetInt("startRevivorManual", 0);
                    topMgr.initManualInfo();
                }
            }
            else
            {
                // Each full 600 s grants one unit, capped at 5. For example, 2 units and 1300 s
                // give 4 units with 100 s carried over.
                if ((PlayerPrefs.GetInt("AngelManual") + manualElapsed / 600) > 5)
                {
                    PlayerPrefs.SetInt("AngelManual", 5);
                }
                else
                {
                    PlayerPrefs.SetInt("AngelManual", PlayerPrefs.GetInt("AngelManual") + (manualElapsed / 600));
                    PlayerPrefs.SetInt("AlreadyCountTime", manualElapsed % 600);
                }
                topMgr.initManualInfo();
                // Below the cap, the timer restarts from now and the local startTime is refreshed
                // so the loop keeps counting. At the cap, the carry is cleared and the loop ends.
                if (PlayerPrefs.GetInt("AngelManual") < 5)
                {
                    Debug.Log("revive");
                    PlayerPrefs.SetInt("startRevivorManual", 1);
                    PlayerPrefs.SetString("ReviveManulTime", DateTime.Now.ToString("ddHHmmss"));
                    startTime = int.Parse(PlayerPrefs.GetString("ReviveManulTime"));
                }
                else
                {
                    PlayerPrefs.SetInt("AlreadyCountTime", 0);
                    PlayerPrefs.SetInt("startRevivorManual", 0);
                }
            }
            // Polls once per second rather than every frame.
            yield return new WaitForSeconds(1f);
        }
    }
    void Update()
    {
        // The Escape key goes to the pay implementation's quit request.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GamePayImpl.quitRequest();
        }
        // After jump is pressed, the progress bar is redrawn each frame until loading reports 100.
        if (!showLoadAnim && loadProgress < 100)
        {
            showLoad();
        }
        // Runs once when loading ends: it hides the loading layer and sets both layers to unit
        // scale.
        if (loadEnd)
        {
            loadEnd = false;
            LoadLayer.SetActive(false);
            guiLayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            mapLayer.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (startMove)
        {
            startMove = false;
            StartCoroutine(moveLevelLayer());
        }
        // Tap and scroll handling runs only while touch is allowed and no top, reward or
        // combat-increase tip is showing.
        if (canTouch && !MapTopInfo.onTipState && !RewardTipManager.RewardOnTip && !FightUpTip.onFightUpTip)
        {
            dealInput();
            moveLevelScene();
        }
        // Payment results are polled every frame, whether or not touch is enabled.
        dealPay();
        if (needUpdateManual)
        {
            needUpdateManual = false;
            StartCoroutine(updateManual());
        }
        // Advances the DragonBones world clock each frame, which drives the skeleton animations.
        WorldClock.Clock.AdvanceTime(Time.deltaTime);
    }
    /// <summary>
    /// Consumes a payment result once by switching the state to PAY_END, then acts on
    /// GamePayImpl.payPoint.
    /// </summary>
    private void dealPay()
    {
        if (GamePayImpl.payState.Equals(Pay_State.PAY_SUCCESS))
        {
            GamePayImpl.payState = Pay_State.PAY_END;
            //付金币购买套装
            if (PlayerPrefs.GetInt("BugSuitSuccess").Equals(1))
            {
                PlayerPrefs.SetInt("BugSuitSuccess", 0);
                StartCoroutine(doBuySuit());
            }
            if (GamePayImpl.payPoint.Equals(3))
            {
                // Pay point 3 spends one "GoldLevelTimes", marks the gold level, records MapScene
                // as the last scene and loads GameScene.
                PlayerPrefs.SetInt("GoldLevelTimes", PlayerPrefs.GetInt("GoldLevelTimes") - 1);
                buttonManager.updateBtnInfo();
                PlayerPrefs.SetInt("IsGoldLevel", 1);
                PlayerPrefs.SetString("LastScene", "MapScene");
                Application.LoadLevel("GameScene");
            }
            else
            {
                // Points 6 to 11 each show their fixed message through showResultTip.
                if (GamePayImpl.payPoint.Equals(6))
                {
                    showResultTip(new string[] { "获得钻石100个" });
                }
                else
                {
                    if (GamePayImpl.payPoint.Equals(7))
                    {
                        showResultTip(new string[] { "获得钻石170个" });
                    }
                    else
                    {
                        if (GamePayImpl.payPoint.Equals(8))
                        {
                            showResultTip(new string[] { "获得钻石30个" });
                        }
                        else
                        {
                            if (GamePayImpl.payPoint.Equals(9))
                            {
                                showResultTip(new string[] { "获得钻石65个" });
                            }
                            else
                            {
                                if (GamePayImpl.payPoint.Equals(10))
                                {
                                    showResultTip(new string[] { "获得钻石135个" });
                                }
                                else
                                {
                                    if (GamePayImpl.payPoint.Equals(11))
                                    {
                                        showResultTip(new string[] { "获得钻石5个" });
                                    }
                                    else
                                    {
                                        // Point 1 also enables the role view's wing button. Every
                                        // other point checks for a combat value increase and
                                        // refreshes the buttons.
                                        if (GamePayImpl.payPoint.Equals(1))
                                        {
                                            buttonManager.updateBtnInfo();
                                            RoleView.showWingBtn = true;
                                            chargeFightChange();
                                        }
                                        else
                                        {
                                            chargeFightChange();
                                            buttonManager.updateBtnInfo();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Clearing the point prevents a later result from acting on a stale value.
            GamePayImpl.payPoint = 0;
        }
        else if (GamePayImpl.payState.Equals(Pay_State.PAY_FAIL))
        {
            // On failure, the result and point are cleared and the buttons are refreshed.
            GamePayImpl.payState = Pay_State.PAY_END;
            GamePayImpl.payPoint = 0;
            buttonManager.updateBtnInfo();
        }
    }

    private void showLoad()
    {
        loadInfo.text = "loading" + loadProgress + "%";
        // Width is 4.64 per percent and x is half the width minus 232, which keeps the left edge
        // at -232. At 50% the width is 232 and x is -116; at 100% the width is 464 and x is 0.
        loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2(4.64f * loadProgress, 16);
        loadImg.GetComponent<RectTransform>().localPosition = new Vector3(loadImg.GetComponent<RectTransform>().sizeDelta.x / 2f - 232f, -201, 0);
    }
    /// <summary>
    /// Runs once after loading and chooses the follow-up by "LastScene". For any scene other than
    /// WinScene, LoadScene or FailScene, nothing here enables touch.
    /// </summary>
    private IEnumerator moveLevelLayer()
    {
        if (PlayerPrefs.GetString("LastScene").Equals("WinScene"))
        {
            if (PlayerPrefs.GetInt("OpenLevelId") > 3)
            {
                // Slides the layer from the x = 2 set in loadResource: at 2 units per second down
                // to 0.5 (about 0.75 s), then at 0.5 units per second to 0 (about 1 s), then snaps
                // exactly to 0.
                float speed = 1f;
                while (levelLayer.transform.position.x > 0.5f)
                {
                    levelLayer.transform.position = levelLayer.transform.position - new Vector3(speed * Time.deltaTime * 2, 0, 0);
                    yield return 0;
                }
                while (levelLayer.transform.position.x > 0f)
                {
                    levelLayer.transform.position = levelLayer.transform.position - new Vector3(speed * Time.deltaTime * 0.5f, 0, 0);
                    yield return 0;
                }
                levelLayer.transform.position = new Vector3(0, levelLayer.transform.position.y, levelLayer.transform.position.z);
            }
            // After a win, the tip chain always runs, whether or not the layer slid.
            dealMapSceneTip();
        }
        else
        {
            if (PlayerPrefs.GetString("LastScene").Equals("LoadScene"))
            {
                // Coming from the load scene, the daily sign-in check runs first and then leads
                // into the tip chain.
                dealSignTip();
            }
            else
            {
                if (PlayerPrefs.GetString("LastScene").Equals("FailScene"))
                {
                    // After a failure, it waits one frame and enables touch. An "action_type" of 1
                    // or 2 opens that button's panel and is reset; otherwise the pay tip runs.
                    yield return 0;
                    canTouch = true;
                    if (PlayerPrefs.GetInt("action_type").Equals(1))
                    {
                        PlayerPrefs.SetInt("action_type", 0);
                        buttonManager.QiFuClick();
                    }
                    else if (PlayerPrefs.GetInt("action_type").Equals(2))
                    {
                        PlayerPrefs.SetInt("action_type", 0);
                        buttonManager.RoleClick();
                    }
                    else
                    {
                        dealPayTip();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 地图关卡层左右移动事件处理
    /// </summary>
    private void moveLevelScene()
    {
        if (Input.touchCount > 0)
        {
            // While the finger moves, its horizontal delta becomes this frame's scroll. Deltas
            // under 1 pixel are dropped and the method returns without moving the layer.
            if (Input.GetTouch(0).phase.Equals(TouchPhase.Moved))
            {
                gameInfo.text = "" + Input.GetTouch(0).deltaPosition.x;
                scrollPositionX = Input.GetTouch(0).deltaPosition.x;
                if (Mathf.Abs(scrollPositionX) < 1f)
                {
                    scrollPositionX = 0f;
                    lastDeltaPosX = 0f;
                    return;
                }
                // Dragging right: once the last level object reaches x >= -4.5, more levels are
                // loaded in front. If none are loaded, the drag stops; if some are, the fling
                // speed becomes the negated delta.
                if (scrollPositionX > 0)
                {
                    lastDeltaPosX = 1;
                    gameInfo.text = "" + levelMgr.levelObjs[levelMgr.levelObjs.Count - 1].transform.position.x ;
                    if (levelMgr.levelObjs[levelMgr.levelObjs.Count - 1].transform.position.x >= -4.5f)
                    {
                        if (!levelMgr.loadFrontLevels())
                        {
                            scrollPositionX = 0f;
                            lastDeltaPosX = 0f;
                        }
                        else
                        {
                            lastDeltaPosX = -scrollPositionX;
                        }
                    }
                }
                else
                {
                    // Dragging left: if the first level object is at x <= 4, movement stops.
                    // Between 4 and 4.5 the fling speed is the negated delta; beyond that it is
                    // -1.
                    if (scrollPositionX < 0)
                    {
                        lastDeltaPosX = -1;
                        if (levelMgr.levelObjs[0].transform.position.x <= 4f)
                        {
                            scrollPositionX = 0f;
                            lastDeltaPosX = 0f;
                        }
                        else
                        {
                            if (levelMgr.levelObjs[0].transform.position.x <= 4.5f)
                            {
                                lastDeltaPosX = -scrollPositionX;
                            }
                        }
                    }
                }
            }
            else
            {
                if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
                {
                    // Fling speed is half of lastDeltaPosX per second of the last touch frame,
                    // truncated to an int; for example, 1 over 0.02 s gives 25.
                    scrollVelocity = (int)(lastDeltaPosX * 0.5 / Input.GetTouch(0).deltaTime);
                    timeTouchPhaseEnded = Time.time;
                }
            }
            // Moves the layer in world units and pins loadPart at x = -5.22 after every move.
            levelLayer.transform.position = levelLayer.transform.position + new Vector3(scrollPositionX * speed, 0, 0);
            levelMgr.loadPart.transform.position = new Vector3(-5.22f, 0, 0);
        }
        else if (scrollVelocity != 0.0f)
        {
            float t = (Time.time - timeTouchPhaseEnded) / 0.5f;
            float lerpVelocity = Mathf.Lerp(this.scrollVelocity, 0, t);
            scrollPositionX = lerpVelocity * Time.deltaTime;
            // Ends the inertia once the 0.5 s easing completes.
            if (t >= 1)
                scrollVelocity = 0;
            levelLayer.transform.position = levelLayer.transform.position + new Vector3(scrollPositionX * speed, 0, 0);
            levelMgr.loadPart.transform.position = new Vector3(-5.22f, 0, 0);
        }
    }
    private IEnumerator doBuySuit()
    {
        // Disables touch during the grant, builds the six fixed suit items, and shows a "获得道具"
        // message for each item 0.3 s apart.
        canTouch = false;
        int[] propIds = { 314101, 314201, 314301, 314401, 314501, 314601 };
        PropInfo[] props = new PropInfo[propIds.Length];
        for (int i = 0; i < props.Length; i++)
        {
            props[i] = ReadConfigureInfo.getPropInfo(propIds[i]);
        }
        for (int i = 0; i < props.Length; i++)
        {
            GameObject descObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
            descObj.transform.parent = guiLayer.transform;
            descObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            descObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            descObj.GetComponent<GetDropDesc>().initInfo("获得道具" + props[i].Name);
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.5f);
        // Records the worth of each worn item by slot, using DecorationID 1 to 6 as index 0 to 5.
        // Slot 7 is skipped, so its worth stays 0.
        int[] wearWorths = new int[6];
        List<PropInfo> showProps = new List<PropInfo>();
        for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++)
        {
            PropInfo wearOne = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
            if (wearOne.DecorationID != 7)
            {
                wearWorths[wearOne.DecorationID - 1] = wearOne.Worth;
            }
        }
        for (int i = 0; i < props.Length; i++)
        {
            // Items no better than what is already worn in the same slot go to the backpack. For
            // example, worn worth 50 and new worth 40 sends it there. Better items are collected
            // for the reward tip.
            if (props[i].Worth <= wearWorths[props[i].DecorationID - 1])
            {
                GamePropManager.Instance.addBackPackId(props[i].Id, 1);
            }
            else
            {
                showProps.Add(props[i]);
            }
        }
        // Touch, the arrow and the buttons are restored before the reward tip opens with the
        // better items.
        canTouch = true;
        levelMgr.addArrowDown();
        buttonManager.updateBtnInfo();
        Singleton<MapPrefabPoolManager>.Instance.addPool("RewardTipManager");
        GameObject tip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("RewardTipManager").gameObject;
        tip.transform.parent = guiLayer.transform;
        tip.GetComponent<RectTransform>().localPosition = Vector3.zero;
        tip.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        tip.GetComponent<RewardTipManager>().initInfo(showProps.ToArray());
    }
    /// <summary>
    /// StartCoroutine runs the coroutine up to its first yield right away, so it copies this field
    /// before another call can replace it.
    /// </summary>
    public void showResultTip(string[] tips)
    {
        this.tips = tips;
        StartCoroutine(showResultTips());
    }
    private IEnumerator showResultTips()
    {
        string[] tips = this.tips;//这次请求的提示语: 连着两次请求时两个协程各用各的
        for (int i = 0; i < tips.Length; i++)
        {
            GameObject descObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
            // Each message is spawned under guiLayer's parent and shown 0.8 s apart.
            descObj.transform.parent = guiLayer.transform.parent;
            descObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            descObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            descObj.GetComponent<GetDropDesc>().initInfo(tips[i]);
            yield return new WaitForSeconds(0.8f);
        }
        tips = null;
    }
    private void dealInput()
    {
        // The click point is converted to world space, and a zero-length-direction 2D raycast of
        // distance 0.1 finds the collider under it.
        if (Input.GetMouseButtonDown(0))
        {
            inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            inputPos.z = 0;
            hit = Physics2D.Raycast(inputPos, new Vector2(0f, 0f), 0.1f);
            if (hit.collider != null)
            {
                //判断点中了什么物体
                for (int i = 1; i <= PlayerPrefs.GetInt("OpenLevelId"); i++)
                {
                    if (hit.transform.parent.name.Equals("level_" + i) || hit.transform.parent.parent.name.Equals("level_" + i))
                    {
                        // Entering a level needs at least one stamina unit; with none, a ManualTip
                        // of type 1 is shown instead.
                        if (PlayerPrefs.GetInt("AngelManual") > 0)
                        {
                            //顶部ui关闭
                            canTouch = false;
                            SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
                            //进入关卡
                            if (i.Equals(7))
                            {
                                if (!PlayerPrefs.HasKey("firstEnter7"))
                                {
                                    PlayerPrefs.SetInt("firstEnter7", 1);
                                    Singleton<MapPrefabPoolManager>.Instance.addPool("EnterTip");
                                    GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("EnterTip").gameObject;
                                    prefabObj.transform.parent = guiLayer.transform.parent;
                                    prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                    prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                                    prefabObj.GetComponent<EnterManager>().initInfo(i);
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("GoldLevelTimes") >= 1)
                                    {
                                        Singleton<MapPrefabPoolManager>.Instance.addPool("EnterTip");
                                        GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("EnterTip").gameObject;
                                        prefabObj.transform.parent = guiLayer.transform.parent;
                                        prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                        prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                                        prefabObj.GetComponent<EnterManager>().initInfo(i);
                                    }
                                    else
                                    {
                                        canTouch = true;
                                        if (!GamePayImpl.payInAndroid)
                                        {
                                            GameObject payTipObj = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
                                            payTipObj.transform.parent = guiLayer.transform;
                                            payTipObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                                            payTipObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                            payTipObj.GetComponent<GamePayTip>().initInfo(3);
                                        }
                                        else
                                        {
                                            GameManager.getPayInstance().pay(3);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Every other opened level shows the EnterTip with its level
                                // number.
                                Singleton<MapPrefabPoolManager>.Instance.addPool("EnterTip");
                                GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("EnterTip").gameObject;
                                prefabObj.transform.parent = guiLayer.transform.parent;
                                prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                                prefabObj.GetComponent<EnterManager>().initInfo(i);
                            }
                        }
                        else
                        {
                            SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
                            Singleton<MapPrefabPoolManager>.Instance.addPool("ManualTip");
                            GameObject prefabObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("ManualTip").gameObject;
                            prefabObj.transform.parent = guiLayer.transform.parent;
                            prefabObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                            prefabObj.GetComponent<RectTransform>().localPosition = Vector3.zero;
                            prefabObj.GetComponent<ManualTip>().initInfo(1);
                        }
                    }
                }
            }
        }
    }
}
