/*
 * Runs one level scene from loading through play to the result, holding the level's configuration,
 * task counters, score, gold and the player's effect objects. Start resets static flags, hides
 * both layers and starts loadScene, which reads the level, task and wave configuration and spawns
 * the effects, background, NPC dispenser and UI pieces, adding to a progress value for the loading
 * bar. showTaskTip then spawns the skill effects, shows any guide and, when no first-run guide is
 * shown, switches gameState to Playing. Each frame, Update dispatches on the static gameState.
 * Task progress can set Win and other code can set Fail, Rivive or FailResult. gameEnd writes
 * ResultManager.resultInfo, updates PlayerPrefs progression keys and, except after a normal win,
 * leaves the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones.Animation;
using UnityEngine.UI;
public class GameSceneManager : Singleton<GameSceneManager>
{
    /// <summary>
    /// Seconds skillEnd waits before calling angleManager.skillEnd. Because it is static it
    /// outlives the scene, so initGameInfo sets it back to 2 on every Start.
    /// </summary>
    public static float CDTime = 2f;
    [HideInInspector]
    public NPCDispense npcDispense;
    [HideInInspector]
    public AngleManager angleManager;
    [HideInInspector]
    public GameBgLayerManager gameBgManager;
    [HideInInspector]
    public GameTopManager topManager;
    GameButtonController buttonController;
    TaskPanel taskManager;
    public Text tipText;
    public Image progressImg;
    [HideInInspector]
    public float[] levelDistance = new float[2];
    public Camera cam;
    [HideInInspector]
    public Transform camTransform;
    /// <summary>
    /// Static, so other scripts can read and set it directly. Start moves it from End to Loading,
    /// and dealGameState acts on it every frame after loading.
    /// </summary>
    public static GameState gameState = GameState.End;
    public GameObject loadObj;
    Transform GUILayer, GameLayer;
    public Transform GuideLayer;
    GameObject gameBg, topLayer, comboObj, buttonLayer, bossComing;
    /// <summary>
    /// Three ids shown on the skill buttons. setCurrentSkillIds overwrites them, and initGameInfo
    /// restores these defaults on each Start.
    /// </summary>
    public int[] currentSkillIds = new int[] { 200011, 200014, 200017 };

    [HideInInspector]
    public LevelInfo currentLevelInfo;
    [HideInInspector]
    public MapItemInfo[] mapItemInfos;
    [HideInInspector]
    public MapInfo mapInfo = new MapInfo();
    [HideInInspector]
    public WaveInfo[] waveInfos;
    [HideInInspector]
    public TaskInfo taskInfo;
    /// <summary>
    /// One counter per entry of taskInfo.Amounts, sized in initLevelInfo; the level is won when
    /// every counter reaches its amount.
    /// </summary>
    int[] taskCounts;
    /// <summary>
    /// Seconds gathered by doTimer toward the next whole-second tick of task 0.
    /// </summary>
    float gameTime;
    /// <summary>
    /// Loading progress that showTip maps to the bar width. loadScene brings it to 71, and
    /// showTaskTip adds 3 per skill effect.
    /// </summary>
    public int progress;

    /// <summary>
    /// One-shot request: gamePlaying clears it and runs zhenDong once for each time it is set.
    /// </summary>
    public bool canZhenDong;

    GameObject waringLight;
    /// <summary>
    /// Static flags shared with other scripts; initGameInfo clears all three on Start, since
    /// statics keep their values across scene loads.
    /// </summary>
    public static bool waringTime, startSkillCD, bigSkillCD;
    int skillUpId = -1;
    int currentScore;
    public bool pauseTime;
    /// <summary>
    /// Set when the revive tip is spawned, so a Fail state that lasts several frames spawns it only
    /// once; cleared by Rivive and FailResult.
    /// </summary>
    bool showRevive;
    /// <summary>
    /// Count passed to ReviveTip, incremented on each revive tip and held at 4 at most.
    /// </summary>
    int reviveTimes;
    void Start()
    {
        // Clears the animation clock before anything is spawned, so no leftover animations from
        // the previous scene keep advancing.
        WorldClock.Clock.Clear();
        AudioManager.getInstance().Play(SoundInfo.getMusicName(2));
        initGameInfo();
        GUILayer = GameObject.FindGameObjectWithTag("GameGUILayer").transform;
        GameLayer = GameObject.FindGameObjectWithTag("GameLayer").transform;
        // Both layers stay at zero scale, and so hidden, until loadScene finishes and scales them
        // back to 1.
        GUILayer.GetComponent<RectTransform>().localScale = Vector3.zero;
        GameLayer.localScale = Vector3.zero;
        gameState = GameState.Loading;
        StartCoroutine(loadScene());
        camTransform = cam.GetComponent<Transform>();
    }
    /// <summary>
    /// Keeps a running total and pushes it to the top bar on each change.
    /// </summary>
    public void addScore(int value)
    {
        currentScore += value;
        topManager.initScoreNums(currentScore);
    }
    GameObject taskTip;
    public GameObject guideBg;
    GameObject gameGuide;
    /// <summary>
    /// Which skill guide is running (2, 5, 8 or 9), set in showTaskTip; 0 means none, and
    /// setSkillUp or setBigSkillOpen reset it when the guide ends.
    /// </summary>
    int guideSkill;
    /// <summary>
    /// Shows the BombNpcTip for 2 seconds after a 3-second delay, returning it to the pool
    /// afterwards rather than destroying it.
    /// </summary>
    public IEnumerator showBombNpc()
    {
        yield return new WaitForSeconds(3);
        Singleton<GamePrefabPoolManager>.Instance.addPool("BombNpcTip");
        GameObject bombNpcTip = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("BombNpcTip").gameObject;
        bombNpcTip.transform.parent = GUILayer;
        bombNpcTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
        bombNpcTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(2);
        Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(bombNpcTip.transform);

    }
    /// <summary>
    /// Puts back the static and per-run state that would otherwise carry over from an earlier play
    /// of the scene, and clears the ShowBombNpc preference.
    /// </summary>
    void initGameInfo()
    {
        waringTime = false;
        CDTime = 2f;
        startSkillCD = false;
        bigSkillCD = false;
        currentSkillIds = new int[] { 200011, 200014, 200017 };
        canZhenDong = false;
        skillUpId = -1;
        PlayerPrefs.SetInt("ShowBombNpc", 0);

    }
    /// <summary>
    /// While pauseTime is set, nothing here runs. During Loading only the progress bar is updated,
    /// and afterwards the state machine, the Escape key and payment results are handled each frame.
    /// </summary>
    void Update()
    {
        if (pauseTime)
            return;
        if (gameState.Equals(GameState.Loading))
        {
            showTip();
        }
        else
        {
            dealGameState();
            dealQuit();
            dealPay();
        }
    }
    /// <summary>
    /// The healthTip key is set before the first yield, which happens inside the StartCoroutine
    /// call, so gamePlaying's HasKey check stops this tip from starting again in the same or any
    /// later run.
    /// </summary>
    public IEnumerator showHealthTip()
    {

        PlayerPrefs.SetInt("healthTip", 1);
        GameObject tip = Instantiate(Resources.Load<GameObject>("Prefab/Pool/HealthTip"), new Vector3(0, 0, 0), Quaternion.identity);
        tip.transform.parent = GUILayer;
        tip.GetComponent<RectTransform>().localPosition = Vector3.zero;
        tip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(10f);
        GameObject.Destroy(tip);
    }
    /// <summary>
    /// Same pattern as showHealthTip, keyed on blueTip and started by gamePlaying when energy runs
    /// low.
    /// </summary>
    public IEnumerator showBlueTip()
    {

        PlayerPrefs.SetInt("blueTip", 1);
        GameObject tip = Instantiate(Resources.Load<GameObject>("Prefab/Pool/BlueTip"), new Vector3(0, 0, 0), Quaternion.identity);
        tip.transform.parent = GUILayer;
        tip.GetComponent<RectTransform>().localPosition = Vector3.zero;
        tip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(10f);
        GameObject.Destroy(tip);
    }
    /// <summary>
    /// Stores up to three button ids as the skill value plus 200010 and enables or disables each
    /// button by comparing angelEnergy with the matching skill's ConsumeEnergy. The index into
    /// angleSkillInfos depends on the range of the skill value: below 3 it adds 5, from 3 to 5 it
    /// adds 4, and otherwise it adds 3. For example, a skill value of 4 reads angleSkillInfos[8].
    /// </summary>
    public void setCurrentSkillIds(int[] skills, int angelEnergy)
    {
        for (int i = 0; i < skills.Length; i++)
        {
            if (i < 3)
                currentSkillIds[i] = skills[i] + 200010;
            if (skills[i] < 3)
            {


                if (angelEnergy < AngleManager.angleSkillInfos[skills[i] + 5].ConsumeEnergy)
                {
                    buttonController.setOpenState(i, false);
                }
                else
                {
                    buttonController.setOpenState(i, true);
                }
            }
            else if (skills[i] < 6)
            {


                if (angelEnergy < AngleManager.angleSkillInfos[skills[i] + 4].ConsumeEnergy)
                {
                    buttonController.setOpenState(i, false);
                }
                else
                {
                    buttonController.setOpenState(i, true);
                }
            }
            else
            {
                if (angelEnergy < AngleManager.angleSkillInfos[skills[i] + 3].ConsumeEnergy)
                {
                    buttonController.setOpenState(i, false);
                }
                else
                {
                    buttonController.setOpenState(i, true);
                }
            }

        }
    }
    /// <summary>
    /// Also drives the skill guide when one is active. In guide 9 every call counts as a skill
    /// click. In the other guides, a seq of -1 ends the guide through clickSkillUp, and any other
    /// seq counts as a skill click.
    /// </summary>
    public void setSkillUp(int seq)
    {

        buttonController.setSkillUp(seq);
        Debug.Log("setSkillUp=" + seq);
        if (guideSkill > 0)
        {
            if (guideSkill.Equals(9))
            {
                gameGuide.GetComponent<SkillGuide>().clickSkill();
            }
            else if (seq.Equals(-1))
            {
                guideSkill = 0;
                gameGuide.GetComponent<SkillGuide>().clickSkillUp();
            }
            else
            {
                gameGuide.GetComponent<SkillGuide>().clickSkill();
            }
        }
    }
    /// <summary>
    /// In guide 9, opening the big skill advances the guide through clickSkillUp, and closing it
    /// ends the guide through clickSkillBig.
    /// </summary>
    public void setBigSkillOpen(bool open)
    {
        Debug.Log("setBigSkillOpen");
        buttonController.setBigSkill(open);
        if (guideSkill.Equals(9))
        {
            if (open)
            {
                gameGuide.GetComponent<SkillGuide>().clickSkillUp();
            }
            else
            {
                guideSkill = 0;
                gameGuide.GetComponent<SkillGuide>().clickSkillBig();
            }
        }
    }
    /// <summary>
    /// Delays angleManager.skillEnd by CDTime seconds, using a coroutine so the frame loop keeps
    /// running.
    /// </summary>
    public void dealSkillEnd()
    {
        StartCoroutine(skillEnd());
    }
    IEnumerator skillEnd()
    {
        yield return new WaitForSeconds(CDTime);
        angleManager.skillEnd();
    }
    /// <summary>
    /// A gold level is used when the IsGoldLevel flag is already set or the current level id is 7.
    /// It then reads level configuration 1000 and saves the flag, which gameEnd reads later. Map
    /// items and waves are read in the order their ids are listed. levelDistance[1] reads
    /// waveInfos[0], so a level needs at least one wave id.
    /// </summary>
    void initLevelInfo()
    {
        if (PlayerPrefs.GetInt("IsGoldLevel") > 0 || PlayerPrefs.GetInt("CurrentLevelId").Equals(7))
        {
            PlayerPrefs.SetInt("IsGoldLevel", 1);
            currentLevelInfo = ReadConfigureInfo.ReadLevelInfo(1000);
        }
        else
        {
            currentLevelInfo = ReadConfigureInfo.ReadLevelInfo(PlayerPrefs.GetInt("CurrentLevelId"));
        }
        GamePayImpl.enterLevel(currentLevelInfo.Id);
        mapInfo = ReadConfigureInfo.ReadMapInfo(currentLevelInfo.MapId);
        mapItemInfos = new MapItemInfo[mapInfo.Array.Length];
        for (int i = 0; i < mapItemInfos.Length; i++)
        {
            mapItemInfos[i] = ReadConfigureInfo.ReadMapItemInfo(mapInfo.Array[i]);
        }
        waveInfos = new WaveInfo[currentLevelInfo.WaveIds.Length];
        for (int i = 0; i < waveInfos.Length; i++)
        {
            waveInfos[i] = ReadConfigureInfo.readWaveInfo(currentLevelInfo.WaveIds[i]);
        }
        levelDistance[0] = 0;
        levelDistance[1] = waveInfos[0].MapLength;
        taskInfo = ReadConfigureInfo.ReadTaskInfo(currentLevelInfo.Id);
        taskCounts = new int[taskInfo.Amounts.Length];
    }
    /// <summary>
    /// Spawns a pooled description label on the GUI layer, placed at the camera's x position, and
    /// hands it the text.
    /// </summary>
    public void showDropDesc(string desc)
    {
        Singleton<MapPrefabPoolManager>.Instance.addPool("GetDropDesc");
        GameObject dd = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
        dd.transform.parent = GUILayer;
        dd.GetComponent<RectTransform>().localPosition = new Vector3(cam.transform.position.x, 0f, 0f);
        dd.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        dd.GetComponent<GetDropDesc>().initInfo(desc);
    }
    /// <summary>
    /// Ignored unless Playing. A distance task overwrites the counter with the given value, and
    /// every other type adds to it. The level is won only once every counter has reached its
    /// amount; if Amounts is empty, the first call while Playing sets Win. For example, with
    /// amounts {3} and counter 2, adding 1 makes 3 and sets Win.
    /// </summary>
    public void updateTaskProgress(int addCount, int seq)
    {
        if (!gameState.Equals(GameState.Playing))
            return;
        if (taskInfo.Type.Equals(Init_Resource.TaskType.DistanceTask))
        {
            taskCounts[seq] = addCount;
        }
        else
            taskCounts[seq] += addCount;
        taskManager.updateInfo(taskCounts[seq]);
        for (int i = 0; i < taskCounts.Length; i++)
        {
            if (taskCounts[i] < taskInfo.Amounts[i])
            {
                return;

            }
        }
        gameState = GameState.Win;
    }
    /// <summary>
    /// Dispatches on the state each frame. Win and FailResult call gameEnd, which sets End, so each
    /// one is handled once. Win and End still advance the animation clock so end animations keep
    /// playing.
    /// </summary>
    void dealGameState()
    {
        switch (gameState)
        {
            case GameState.Playing:
                {
                    gamePlaying();
                    break;
                }
            case GameState.Win:
                {
                    WorldClock.Clock.AdvanceTime(Time.deltaTime);
                    angleManager.changeToStand();
                    gameEnd(true);
                    break;
                }
            case GameState.Fail:
                {
                    // Special path when both the opened and the current level are 5. The first
                    // failure without a BuySuit key sets it, flags pay point 2 and ends the level.
                    // Later failures with payFailPoint_2 set also end it, with pay point 5 when
                    // payFailPoint_1 is also set and 2 otherwise; without payFailPoint_2 the
                    // revive tip is offered.
                    if (PlayerPrefs.GetInt("OpenLevelId").Equals(5) && PlayerPrefs.GetInt("CurrentLevelId").Equals(5))
                    {
                        if (PlayerPrefs.HasKey("BuySuit"))
                        {
                            if (PlayerPrefs.GetInt("payFailPoint_2").Equals(1))
                            {
                                if (PlayerPrefs.GetInt("payFailPoint_1").Equals(1))
                                {
                                    PlayerPrefs.SetInt("ShowPayPoint", 5);
                                    gameEnd(false);
                                }
                                else
                                {
                                    PlayerPrefs.SetInt("ShowPayPoint", 2);
                                    gameEnd(false);
                                }
                            }
                            else
                            {
                                if (!showRevive)
                                {
                                    showRevive = true;
                                    showReviveTip();
                                }
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetInt("BuySuit", 1);
                            PlayerPrefs.SetInt("ShowPayPoint", 2);
                            gameEnd(false);
                        }
                    }
                    else
                    {
                        if (!showRevive)
                        {
                            showRevive = true;

                            showReviveTip();
                        }
                    }
                    break;
                }
            // Returns to Playing after reviving, and clears showRevive so a later failure can
            // offer the tip again.
            case GameState.Rivive:
                {
                    showRevive = false;
                    angleManager.angelRevive();
                    gameState = GameState.Playing;
                    break;
                }
            case GameState.FailResult:
                {
                    showRevive = false;
                    gameEnd(false);
                    break;
                }
            case GameState.End:
                {
                    WorldClock.Clock.AdvanceTime(Time.deltaTime);
                    //游戏结束
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Spawns the pooled revive prompt in the centre of the GUI layer and passes it the revive
    /// count capped at 4; for example, the fifth and later prompts all receive 4.
    /// </summary>
    void showReviveTip()
    {
        Singleton<GamePrefabPoolManager>.Instance.addPool("ReviveTip");
        GameObject tip = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("ReviveTip").gameObject;
        tip.transform.parent = GUILayer.transform;
        tip.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        tip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        reviveTimes++;
        if (reviveTimes > 4)
            reviveTimes = 4;
        tip.GetComponent<ReviveTip>().initInfo(reviveTimes);
    }
    /// <summary>
    /// Adds 1 to task 0 for each whole second of play. The timer resets to 0, not to the remainder,
    /// so with 0.4-second frames it ticks at 1.2 s and the extra 0.2 s is dropped.
    /// </summary>
    void doTimer()
    {
        gameTime += Time.deltaTime;
        if (gameTime >= 1)
        {
            gameTime = 0;
            updateTaskProgress(1, 0);
        }
    }
    /// <summary>
    /// One frame of play. It advances the clock, moves the player, background and buttons, and runs
    /// the timer for task types 7 and 10. It also handles the one-shot camera motion, combo
    /// visibility and the one-time low health and energy tips, and toggles the warning light only
    /// every 20th frame.
    /// </summary>
    void gamePlaying()
    {
        WorldClock.Clock.AdvanceTime(Time.deltaTime);
        // skill2_2Move starts once for every frame in which the static flag stays set.
        if (AngleManager.skill2_2_move)
        {
            StartCoroutine(angleManager.skill2_2Move());
        }
        angleManager.AngleUpdate();
        gameBgManager.update();
        buttonController.ButtonUpdate();
        if (taskInfo.Type.Equals(7) || taskInfo.Type.Equals(10))
            doTimer();
        if (canZhenDong)
        {
            canZhenDong = false;
            StartCoroutine(zhenDong());
        }
        if (NPCDispense.DH_start)
        {
            comboObj.SetActive(true);
        }
        else
        {
            if (comboObj != null)
                comboObj.SetActive(false);
        }

        // The health tip appears only while the opened level is 5, and the energy tip below only
        // while it is 2; each threshold is Health or Energy divided by 10 and then multiplied by
        // 4.
        if (angleManager.health < AngleInfo.Angle.Health / 10 * 4 && !PlayerPrefs.HasKey("healthTip"))
        {
            if (PlayerPrefs.GetInt("OpenLevelId").Equals(5))
                StartCoroutine(showHealthTip());
        }
        if (angleManager.energy < AngleInfo.Angle.Energy / 10 * 4 && !PlayerPrefs.HasKey("blueTip"))
        {
            if (PlayerPrefs.GetInt("OpenLevelId").Equals(2))
                StartCoroutine(showBlueTip());
        }
        // The light is created on first use and only hidden afterwards, never destroyed, so later
        // warnings reuse it.
        if ((Time.frameCount % 20).Equals(0))
        {
            if (waringTime)
            {
                if (waringLight == null)
                    waringLight = Instantiate(Resources.Load<GameObject>("Prefab/waringLight"), new Vector3(0, 0, 0), Quaternion.identity);
                waringLight.SetActive(true);

            }
            if (!waringTime)
            {
                if (waringLight != null)
                    waringLight.SetActive(false);
            }
        }
        // While the warning is active, the light follows the camera's x every frame, not just on
        // the 20-frame checks.
        if (waringTime)
        {
            if (waringLight != null)
                waringLight.transform.position = new Vector3(camTransform.position.x, 0f, 0f);
        }
    }
    /// <summary>
    /// Escape does nothing after a win or once the level has ended. Otherwise it reports the level
    /// as failed, returns the effects to the pool, records FailScene as the last scene and loads
    /// MapScene.
    /// </summary>
    void dealQuit()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameState.Equals(GameState.Win) || gameState.Equals(GameState.End))
                return;
            GamePayImpl.failLevel(Singleton<GameSceneManager>.Instance.currentLevelInfo.Id);
            clearEffects();
            PlayerPrefs.SetString("LastScene", "FailScene");
            Application.LoadLevel("MapScene");
        }
    }
    //震动
    IEnumerator zhenDong()
    {
        // Amplitude drops in 0.1-second steps from 0.05 to 0.01 over 0.4 seconds. Each frame adds
        // off_y times sin(16π·t) to the camera's y, for eight cycles per second; at t = 0.03125
        // the sine is 1, so 0.05 is added. The offsets build on each other, so the end of the
        // coroutine sets y back to 0.
        float zhenDongTime = 0f;
        float off_y = 0.05f;
        while (zhenDongTime < 0.4f)
        {
            if (zhenDongTime < 0.1f)
            {
                off_y = 0.05f;
            }
            else if (zhenDongTime < 0.2f)
            {
                off_y = 0.04f;
            }
            else if (zhenDongTime < 0.3f)
            {
                off_y = 0.03f;
            }
            else if (zhenDongTime < 0.4f)
            {
                off_y = 0.01f;
            }
            zhenDongTime += Time.deltaTime;
            float y = (float)(off_y * Math.Sin(Math.PI * 8 * zhenDongTime * 2));
            cam.transform.position += new Vector3(0, y, 0);
            yield return 0;
        }
        cam.transform.position = new Vector3(cam.transform.position.x, 0, cam.transform.position.z);
    }
    /// <summary>
    /// Returns every attack, skill and other effect held by angleManager to the map pool and clears
    /// the animation clock. The scene-leaving paths call it just before loading another scene.
    /// </summary>
    public void clearEffects()
    {
        for (int i = 0; i < angleManager.attackEffects.Length; i++)
        {
            Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(angleManager.attackEffects[i].transform);
        }
        for (int i = 0; i < angleManager.skillEffects.Length; i++)
        {
            Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(angleManager.skillEffects[i].transform);
        }
        for (int i = 0; i < angleManager.otherEffects.Length; i++)
        {
            Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(angleManager.otherEffects[i].transform);
        }
        WorldClock.Clock.Clear();
    }
    /// <summary>
    /// Polls the payment result each frame and sets it to PAY_END so it is handled once. Pay point
    /// 3, requested by gameEnd on the first gold-level win, then leaves for ResultScene. On success
    /// the gold collected during play is added to the reward, and on failure it is not. The pay
    /// point goes back to 0 either way.
    /// </summary>
    void dealPay()
    {
        if (GamePayImpl.payState.Equals(Pay_State.PAY_SUCCESS))
        {
            GamePayImpl.payState = Pay_State.PAY_END;
            if (GamePayImpl.payPoint.Equals(3))
            {
                clearEffects();
                ResultManager.resultInfo.RewardGold += getGold;
                Application.LoadLevel("ResultScene");
            }
            GamePayImpl.payPoint = 0;
        }
        else if (GamePayImpl.payState.Equals(Pay_State.PAY_FAIL))
        {
            GamePayImpl.payState = Pay_State.PAY_END;
            if (GamePayImpl.payPoint.Equals(3))
            {
                clearEffects();
                Application.LoadLevel("ResultScene");
            }
            GamePayImpl.payPoint = 0;
        }
    }
    public void gameEnd(bool isWin)
    {
        // The background stops and a fresh ResultInfo replaces the previous one. Setting End here
        // keeps dealGameState from calling gameEnd again on later frames.
        GameBgLayerManager.moveSpeed = 0;
        ResultManager.resultInfo = new ResultInfo();
        ResultManager.resultInfo.IsWin = isWin;
        gameState = GameState.End;
        if (isWin)
        {
            GamePayImpl.passLevel(currentLevelInfo.Id);
            // Gold level: the reward includes the score but no manual reward. On the first clear
            // of level 7 the opened level moves to 8, only the configured gold is set, and payment
            // point 3 is offered, either through an in-game tip or directly on Android; dealPay
            // then loads the result. Any other gold-level win adds the collected gold and loads
            // ResultScene at once.
            if (PlayerPrefs.HasKey("IsGoldLevel") && PlayerPrefs.GetInt("IsGoldLevel") > 0)
            {
                ResultManager.resultInfo.RewardScore = this.currentScore;
                ResultManager.resultInfo.RewardManual = 0;
                Debug.Log("IsGoldLevel");
                if (PlayerPrefs.GetInt("CurrentLevelId").Equals(7))
                {
                    if (PlayerPrefs.GetInt("OpenLevelId").Equals(7))
                    {
                        ResultManager.resultInfo.RewardGold = currentLevelInfo.RewardGold;
                        PlayerPrefs.SetInt("OpenLevelId", 8);
                        PlayerPrefs.SetInt("showGoldLevelTip", 1);
                        if (!GamePayImpl.payInAndroid)
                        {
                            GameObject payTip = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GamePayTip"), Vector3.zero, Quaternion.identity) as GameObject;
                            payTip.transform.parent = GUILayer;
                            payTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
                            payTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                            payTip.GetComponent<GamePayTip>().initInfo(3);
                        }
                        else
                        {
                            GameManager.getPayInstance().pay(3);
                        }
                    }
                    else
                    {
                        clearEffects();
                        ResultManager.resultInfo.RewardGold = currentLevelInfo.RewardGold + getGold;
                        Application.LoadLevel("ResultScene");
                    }
                }
                else
                {
                    clearEffects();
                    ResultManager.resultInfo.RewardGold = currentLevelInfo.RewardGold + getGold;
                    Application.LoadLevel("ResultScene");
                }
                return;
            }
            // Normal win: the configured gold and score are set, and props are rolled only when
            // the level has a drop configuration.
            ResultManager.resultInfo.RewardGold = currentLevelInfo.RewardGold;
            ResultManager.resultInfo.RewardScore = this.currentScore;
            List<int> propIds = new List<int>();
            List<int> propNums = new List<int>();
            if (currentLevelInfo.DropConfigureId != 0)
            {
                setDropPropInfo(currentLevelInfo.DropConfigureId, propIds, propNums);
            }
            ResultManager.resultInfo.PropNums = propNums.ToArray();
            ResultManager.resultInfo.PropIds = propIds.ToArray();

            // These steps run only when the highest opened level has just been cleared. They set a
            // one-time flag that depends on that level, grant a manual reward for boss levels or
            // the first five levels, and unlock the next level. dealOpenSkill must run after the
            // increment, because it looks up the newly opened level.
            if (PlayerPrefs.GetInt("OpenLevelId").Equals(currentLevelInfo.Id))
            {
                if (PlayerPrefs.GetInt("OpenLevelId").Equals(2))
                {
                    PlayerPrefs.SetInt("ShowPayPoint", 1);
                }
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(3))
                {
                    PlayerPrefs.SetInt("FirseChangeWear", 1);
                }
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(4))
                {
                    PlayerPrefs.SetInt("ShowRoleUpGuide", 1);
                }
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(5))
                {
                    if (PlayerPrefs.HasKey("BuySuit"))
                    {
                        if (PlayerPrefs.GetInt("payFailPoint_2").Equals(1))
                        {
                            if (PlayerPrefs.GetInt("payFailPoint_1").Equals(1))
                            {
                                PlayerPrefs.SetInt("ShowPayPoint", 5);
                            }
                            else
                            {
                                PlayerPrefs.SetInt("ShowPayPoint", 2);
                            }
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("BuySuit", 1);
                        PlayerPrefs.SetInt("ShowPayPoint", 2);
                    }
                }
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(8))
                {
                    PlayerPrefs.SetInt("showLotteryTip", 1);
                }
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(10))
                {
                    PlayerPrefs.SetInt("ShowPayPoint", 4);
                }
                if (currentLevelInfo.BossId != 0)
                    ResultManager.resultInfo.RewardManual = 1;
                else if (PlayerPrefs.GetInt("OpenLevelId").Equals(PlayerPrefs.GetInt("CurrentLevelId")) && PlayerPrefs.GetInt("CurrentLevelId") <= 5)
                    ResultManager.resultInfo.RewardManual = 1;
                else ResultManager.resultInfo.RewardManual = 0;
                PlayerPrefs.SetInt("OpenLevelId", PlayerPrefs.GetInt("OpenLevelId") + 1);
                dealOpenSkill();
            }
            else ResultManager.resultInfo.RewardManual = 0;
            // This path does not load another scene; it leaves a GamePefect effect in the centre
            // of the GUI layer.
            clearEffects();
            Singleton<MapPrefabPoolManager>.instance.addPool("GamePefect");
            GameObject effect = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GamePefect").gameObject;
            effect.transform.parent = GUILayer.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // Failure reports the level, halves the configured gold (for example, 150 gives 75),
            // keeps the score and loads ResultScene.
            GamePayImpl.failLevel(currentLevelInfo.Id);
            ResultManager.resultInfo.RewardGold = currentLevelInfo.RewardGold / 2;
            ResultManager.resultInfo.RewardScore = this.currentScore;
            clearEffects();
            Application.LoadLevel("ResultScene");
        }
    }
    /// <summary>
    /// Scans the skills from index 5 and records the id of the first one whose Level equals the
    /// opened level; if none matches, OpenSkillId keeps its previous value.
    /// </summary>
    void dealOpenSkill()
    {
        for (int i = 5; i < AngleManager.angleSkillInfos.Length; i++)
        {
            if (AngleManager.angleSkillInfos[i].Level.Equals(PlayerPrefs.GetInt("OpenLevelId")))
            {
                PlayerPrefs.SetInt("OpenSkillId", AngleManager.angleSkillInfos[i].Id);
                break;
            }
        }
    }

    /// <summary>
    /// Each roll uses Random.Range(0, 10000), so probabilities are out of 10000. Normal drops are
    /// rolled one by one, and the first success is the only normal drop. Each mutex group uses one
    /// roll against running sums. For example, with probabilities 2000 and 3000, a roll of 4500
    /// passes the sum 5000 and picks the second prop, while a roll of 5000 or more picks nothing
    /// from that group.
    /// </summary>
    void setDropPropInfo(int id, List<int> propIds, List<int> propNums)
    {
        DropPropInfo info = ReadConfigureInfo.ReadDropInfo(id);
        for (int i = 0; i < info.NormalDrops.Length; i++)
        {
            int random = UnityEngine.Random.Range(0, 10000);
            if (random < info.NormalDrops[i].DropProbability)
            {
                propIds.Add(info.NormalDrops[i].Id);
                propNums.Add(info.NormalDrops[i].DropNum);
                break;
            }
        }
        for (int i = 0; i < info.MutexPorps.Count; i++)
        {
            int random = UnityEngine.Random.Range(0, 10000);
            int currentProb = 0;
            for (int j = 0; j < info.MutexPorps[i].Length; j++)
            {
                currentProb += info.MutexPorps[i][j].DropProbability;
                if (random < currentProb)
                {
                    propIds.Add(info.MutexPorps[i][j].Id);
                    propNums.Add(info.MutexPorps[i][j].DropNum);
                    break;
                }

            }
        }
    }
    /// <summary>
    /// Grows the bar 4.64 units per progress point while keeping its left edge at -232. At progress
    /// 50 the width is 232 and the centre x is -116, and at 100 it spans -232 to 232.
    /// </summary>
    void showTip()
    {
        progressImg.GetComponent<RectTransform>().sizeDelta = new Vector2(4.64f * progress, 16);
        progressImg.GetComponent<RectTransform>().localPosition = new Vector3(progressImg.GetComponent<RectTransform>().sizeDelta.x / 2 - 232, -201);
    }
    /// <summary>
    /// Each step yields a frame so the bar can redraw between them. The level configuration is read
    /// first, because the task panel, tip and guide checks use taskInfo and currentLevelInfo. The
    /// effects spawn at y 8, and angleManager.initInfo runs only after they are set.
    /// </summary>
    IEnumerator loadScene()
    {
        gameState = GameState.Loading;
        initLevelInfo();
        angleManager = new AngleManager();
        for (int i = 0; i < 6; i++)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool("attack_0" + (i + 1));
            angleManager.attackEffects[i] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("attack_0" + (i + 1)).gameObject;
            angleManager.attackEffects[i].transform.position = new Vector3(0, 8, 0);
            progress += 2;
            yield return 0;
        }
        Singleton<MapPrefabPoolManager>.Instance.addPool("r_stand");
        angleManager.otherEffects[0] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("r_stand").gameObject;
        angleManager.otherEffects[0].transform.position = new Vector3(0, 8, 0);
        progress += 1;
        yield return 0;
        Singleton<MapPrefabPoolManager>.Instance.addPool("r_walk");
        angleManager.otherEffects[1] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("r_walk").gameObject;
        angleManager.otherEffects[1].transform.position = new Vector3(0, 8, 0);
        progress += 1;
        yield return 0;
        Singleton<MapPrefabPoolManager>.Instance.addPool("r_hit");
        angleManager.otherEffects[2] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("r_hit").gameObject;
        angleManager.otherEffects[2].transform.position = new Vector3(0, 8, 0);
        progress += 1;
        yield return 0;
        Singleton<MapPrefabPoolManager>.Instance.addPool("r_die");
        angleManager.otherEffects[3] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("r_die").gameObject;
        angleManager.otherEffects[3].transform.position = new Vector3(0, 8, 0);
        progress += 1;
        yield return 0;
        angleManager.initInfo();
        // Sets how many skill effects to hold from the opened level, checked against skill levels
        // in the order 9, 7, 11, 12 to give 4, 5, 8, 9 or 10. showTaskTip fills them from a list
        // of ten names, so the size must not exceed 10.
        if (PlayerPrefs.GetInt("OpenLevelId") < AngleManager.angleSkillInfos[9].Level)
        {
            angleManager.skillEffects = new GameObject[4];
        }
        else if (PlayerPrefs.GetInt("OpenLevelId") < AngleManager.angleSkillInfos[7].Level)
        {
            angleManager.skillEffects = new GameObject[5];
        }
        else if (PlayerPrefs.GetInt("OpenLevelId") < AngleManager.angleSkillInfos[11].Level)
        {
            angleManager.skillEffects = new GameObject[8];
        }
        else if (PlayerPrefs.GetInt("OpenLevelId") < AngleManager.angleSkillInfos[12].Level)
        {
            angleManager.skillEffects = new GameObject[9];
        }
        else
        {
            angleManager.skillEffects = new GameObject[10];
        }

        Singleton<GamePrefabPoolManager>.Instance.addPool("BgBaffle");
        Singleton<GamePrefabPoolManager>.Instance.addPool("DropObj");
        Singleton<GamePrefabPoolManager>.Instance.addPool("GameBgLayer");
        gameBg = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("GameBgLayer").gameObject;
        gameBg.transform.parent = GameLayer;
        gameBg.transform.localPosition = Vector3.zero;
        gameBg.transform.localScale = new Vector3(1f, 1f, 1f);
        progress += 10;
        yield return 0;
        gameBgManager = gameBg.GetComponent<GameBgLayerManager>();
        gameBgManager.initBg();
        progress += 10;
        yield return 0;

        GameObject npcDisObj = Instantiate(Resources.Load<GameObject>("Prefab/ControlPrefab/NPCDispense"), new Vector3(0, 0, 0), Quaternion.identity);
        npcDispense = npcDisObj.GetComponent<NPCDispense>();
        npcDispense.loadResource();
        progress += 10;
        yield return 0;
        // A first-run player gets a hidden guide background on GuideLayer; showTaskTip shows it
        // together with the GameGuide.
        if (!PlayerPrefs.HasKey("ShowGameGuide"))
        {
            guideBg = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GuideBg"), Vector3.zero, Quaternion.identity);
            guideBg.transform.parent = GuideLayer;
            guideBg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            guideBg.GetComponent<RectTransform>().localPosition = Vector3.zero;
            guideBg.SetActive(false);
        }
        Singleton<GamePrefabPoolManager>.Instance.addPool("TopMgr");
        topLayer = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("TopMgr").gameObject;
        topLayer.transform.parent = GUILayer;
        topLayer.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        topLayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        topManager = topLayer.GetComponent<GameTopManager>();
        progress += 10;
        yield return 0;
        Singleton<GamePrefabPoolManager>.Instance.addPool("TaskPanel");
        GameObject taskObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("TaskPanel").gameObject;
        taskObj.transform.parent = GUILayer;
        taskObj.GetComponent<RectTransform>().localPosition = new Vector3(-450, 121, 0f);
        taskObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        taskManager = taskObj.GetComponent<TaskPanel>();
        taskManager.initInfo(taskInfo);
        progress += 5;

        yield return 0;
        // The same four conditions are checked in showTaskTip, which shows this background and
        // starts the skill guide. The two checks must match, because showTaskTip calls
        // guideBg.SetActive when its condition holds.
        if ((!PlayerPrefs.HasKey("ShowSkillGuide2") && currentLevelInfo.Id.Equals(12)) ||
            (!PlayerPrefs.HasKey("ShowSkillGuide5") && currentLevelInfo.Id.Equals(2)) ||
            (!PlayerPrefs.HasKey("ShowSkillGuide8") && currentLevelInfo.Id.Equals(16)) ||
            (!PlayerPrefs.HasKey("ShowSkillGuide9") && currentLevelInfo.Id.Equals(21)))
        {
            guideBg = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GuideBg"), Vector3.zero, Quaternion.identity);

            guideBg.transform.parent = GUILayer;
            guideBg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            guideBg.GetComponent<RectTransform>().localPosition = Vector3.zero;
            guideBg.SetActive(false);
        }
        Singleton<GamePrefabPoolManager>.Instance.addPool("GameButtons");
        buttonLayer = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("GameButtons").gameObject;
        buttonLayer.transform.parent = GUILayer;
        buttonLayer.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        buttonLayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        buttonController = buttonLayer.GetComponent<GameButtonController>();
        progress += 5;
        yield return 0;
        Singleton<GamePrefabPoolManager>.Instance.addPool("Combo");
        comboObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("Combo").gameObject;
        comboObj.transform.parent = GUILayer.transform;
        comboObj.GetComponent<RectTransform>().localPosition = new Vector3(450, 100, 0);
        comboObj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        comboObj.SetActive(false);

        // The NPC dispenser starts here, while gameState is still Loading; play itself starts
        // later in showTaskTip.
        StartCoroutine(npcDispense.startGame());

        yield return new WaitForSeconds(0.8f);
        Singleton<GamePrefabPoolManager>.Instance.addPool("TaskTip");
        taskTip = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("TaskTip").gameObject;
        taskTip.transform.parent = GUILayer;
        taskTip.GetComponent<RectTransform>().localPosition = new Vector3(-1136f, 0f, 0f);
        taskTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        progress += 5;

        yield return 0;
        // The second argument is true for levels whose id is a multiple of 5; for example, level
        // 10 gives true and level 12 gives false.
        taskTip.GetComponent<TaskTip>().initInfo(taskInfo, currentLevelInfo.Id % 5 == 0 ? true : false);

        // Reveals both layers and hides the loading object; Update still shows the bar until
        // gameState leaves Loading.
        GUILayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        GameLayer.localScale = new Vector3(1f, 1f, 1f);
        loadObj.SetActive(false);
        StartCoroutine(showTaskTip());
    }
    /// <summary>
    /// After a second it spawns the skill effects one per frame at y -10, then waits 2.5 seconds. A
    /// first-run player gets the GameGuide, and this coroutine does not start play. Otherwise it
    /// may start a skill guide for levels 12, 2, 16 or 21, each recorded so it runs once. It then
    /// starts play and, when the player's Effective value is below the level's FightValue, shows
    /// NpcWaring for 2.5 seconds.
    /// </summary>
    public IEnumerator showTaskTip()
    {
        yield return new WaitForSeconds(1f);
        string[] skilName = { "skill_01", "skill_04", "skill_04_fanzhuan", "skill_07", "skill_05", "skill_02_2", "skill_02_3", "skill_02_1", "skill_08", "skill_09" };
        for (int i = 0; i < angleManager.skillEffects.Length; i++)
        {
            Singleton<MapPrefabPoolManager>.Instance.addPool(skilName[i]);
            angleManager.skillEffects[i] = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn(skilName[i]).gameObject;
            angleManager.skillEffects[i].transform.position = new Vector3(0, -10, 0);
            progress += 3;
            yield return 0;
        }
        yield return new WaitForSeconds(2.5f);
        if (!PlayerPrefs.HasKey("ShowGameGuide"))
        {
            PlayerPrefs.SetInt("ShowGameGuide", 1);
            guideBg.SetActive(true);
            gameGuide = Instantiate(Resources.Load<GameObject>("Prefab/Pool/GameGuide"), Vector3.zero, Quaternion.identity);
            gameGuide.transform.parent = GUILayer;
            gameGuide.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            gameGuide.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
        else
        {
            if ((!PlayerPrefs.HasKey("ShowSkillGuide2") && currentLevelInfo.Id.Equals(12)) ||
                (!PlayerPrefs.HasKey("ShowSkillGuide5") && currentLevelInfo.Id.Equals(2)) ||
                (!PlayerPrefs.HasKey("ShowSkillGuide8") && currentLevelInfo.Id.Equals(16)) ||
                (!PlayerPrefs.HasKey("ShowSkillGuide9") && currentLevelInfo.Id.Equals(21)))
            {
                if (currentLevelInfo.Id.Equals(12))
                {
                    PlayerPrefs.SetInt("ShowSkillGuide2", 1);
                    guideSkill = 2;
                }
                else if (currentLevelInfo.Id.Equals(2))
                {
                    PlayerPrefs.SetInt("ShowSkillGuide5", 1);
                    guideSkill = 5;
                }
                else if (currentLevelInfo.Id.Equals(16))
                {
                    PlayerPrefs.SetInt("ShowSkillGuide8", 1);
                    guideSkill = 8;
                }
                else if (currentLevelInfo.Id.Equals(21))
                {
                    PlayerPrefs.SetInt("ShowSkillGuide9", 1);
                    guideSkill = 9;
                }
                guideBg.SetActive(true);

                yield return new WaitForSeconds(0.5f);
                gameGuide = Instantiate(Resources.Load<GameObject>("Prefab/Pool/SkillGuide"), Vector3.zero, Quaternion.identity);
                gameGuide.transform.parent = GUILayer.transform;
                gameGuide.GetComponent<RectTransform>().localPosition = Vector3.zero;
                gameGuide.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                gameGuide.GetComponent<SkillGuide>().initInfo(guideSkill);
            }
            startGame();
            if (AngleInfo.Angle.Effective < currentLevelInfo.FightValue)
            {
                Singleton<GamePrefabPoolManager>.Instance.addPool("NpcWaring");
                GameObject npcWaring = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("NpcWaring").gameObject;
                npcWaring.transform.parent = GUILayer.transform;
                npcWaring.GetComponent<RectTransform>().localPosition = Vector3.zero;
                npcWaring.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                yield return new WaitForSeconds(2.5f);
                Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(npcWaring.transform);
            }
        }
    }
    /// <summary>
    /// Switches to Playing, so Update begins calling gamePlaying, and puts the player in the
    /// standing pose.
    /// </summary>
    public void startGame()
    {
        gameState = GameState.Playing;
        angleManager.changeToStand();
    }
    /// <summary>
    /// Gold collected during play, added to the reward on gold-level wins and after a successful
    /// payment.
    /// </summary>
    int getGold;
    /// <summary>
    /// Keeps a running total of collected gold and refreshes the top bar with it.
    /// </summary>
    public void UpdateGetGold(int addValue)
    {
        getGold += addValue;
        topManager.initGoldNums(getGold);
    }
}
