/*
 * Builds a looping, scrolling game background and moves the character or the camera over it.
 * initBg must run first. It resets the shared static move state, loads the current map's sprites
 * into paired id and sprite lists, spawns two Layer1 and two Layer2 segments 11.36 units apart,
 * and places the level's drops. update reads move_style and starts walkTime or skillTime, or
 * interruptMove when a loop is already running. Each frame, those loops either move only the
 * character, scroll the camera and backgrounds, or stop at the level edges. Scrolling leapfrogs
 * the two segments of each layer so they repeat without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBgLayerManager : MonoBehaviour
{
    #region 变量
    //背景Layer
    GameObject[] GameBgs1;
    GameObject[] GameBgs2;
    GameBgLayer1[] layer1Scripts;
    GameBgLayer2[] layer2Scripts;


    //各种list
    [HideInInspector]
    public List<int> qianjingList = new List<int>();
    [HideInInspector]
    public List<int> zhezhaoList = new List<int>();
    [HideInInspector]
    public List<int> spcailList = new List<int>();
    [HideInInspector]
    public List<int> zhongjingList = new List<int>();
    [HideInInspector]
    public List<Sprite> qianjingSpriteList = new List<Sprite>();
    [HideInInspector]
    public List<Sprite> zhezhaoSpriteList = new List<Sprite>();
    [HideInInspector]
    public List<Sprite> spcailSpriteList = new List<Sprite>();
    [HideInInspector]
    public List<Sprite> zhongjingSpriteList = new List<Sprite>();

    /// <summary>
    /// Must be assigned before initBg; its sprite is replaced with the map's background, and
    /// cameraMove shifts it by the full step so it stays fixed on screen.
    /// </summary>
    public GameObject sky_bg;

    MapItemInfo[] mapItems;
    //move参数
    public static int move_style = 0; // style 0  static  1 walk 2 skill
    public static float moveDistance = 0;
    public static float moveTime = 0;
    /// <summary>
    /// Signed speed in world units per second; a positive value lowers x positions and
    /// Map_Move_Distance, a negative one raises them, and 0 ends a walk loop.
    /// </summary>
    public static float moveSpeed = 0.01f;
    /// <summary>
    /// Total camera scroll, raised by negative steps; compared with levelDistance times the 11.36
    /// segment width to find the level bounds.
    /// </summary>
    public static float Map_Move_Distance = 0;

    public static float Map_Move_X = 0;//地图横向偏移量

    public static bool noMoveState = false; //禁止移动状态

    //loop
    int loopTime = 0;

    Transform[] Layer1Transform;
    Transform[] Layer2Transform;

    int mapType;

    Transform bgTransform;
    /// <summary>
    /// True while walkTime or skillTime is looping; update uses it to send a new request through
    /// interruptMove.
    /// </summary>
    bool onMoveTime;
    /// <summary>
    /// Stop flags for walkTime and skillTime respectively; each loop clears both when it exits.
    /// </summary>
    bool moveInterrupt;
    bool skillMoveInterrupt;
    float moveStep;
    public static bool onSkillMove;
    int currentbg;
    #endregion
    #region 方法

    #region init
    /// <summary>
    /// Order matters: initInfo supplies mapItems and mapType to loadGameBgRes, and the segments are
    /// then given mapItems[0] and mapItems[1], so the map needs at least two items. Segment i sits
    /// at local x = i * 11.36, that is 0 and 11.36.
    /// </summary>
    public void initBg()
    {
        initInfo();
        loadGameBgRes();
        Singleton<GamePrefabPoolManager>.Instance.addPool("Layer1");
        Singleton<GamePrefabPoolManager>.Instance.addPool("Layer2");
        GameBgs1 = new GameObject[2];
        GameBgs2 = new GameObject[2];
        layer1Scripts = new GameBgLayer1[2];
        layer2Scripts = new GameBgLayer2[2];
        Layer1Transform = new Transform[2];
        Layer2Transform = new Transform[2];
        for (int i = 0; i < GameBgs1.Length; i++)
        {
            GameBgs1[i] = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("Layer1").gameObject;
            Layer1Transform[i] = GameBgs1[i].transform;
            Layer1Transform[i].parent = transform;
            Layer1Transform[i].localPosition = new Vector3(i * 11.36f, 0, 0);
            Layer1Transform[i].localScale = new Vector3(1, 1, 1);
            layer1Scripts[i] = GameBgs1[i].GetComponent<GameBgLayer1>();
            layer1Scripts[i].updateResource(mapItems[i]);

            GameBgs2[i] = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("Layer2").gameObject;
            Layer2Transform[i] = GameBgs2[i].transform;
            Layer2Transform[i].parent = transform;
            Layer2Transform[i].localPosition = new Vector3(i * 11.36f, 0, 0);
            Layer2Transform[i].localScale = new Vector3(1, 1, 1);
            layer2Scripts[i] = GameBgs2[i].GetComponent<GameBgLayer2>();
            layer2Scripts[i].updateResource(mapItems[i]);
        }
        // loopTime is never changed in this class, so drops are placed for the first pass over the
        // map.
        loadMapDrops(loopTime);
    }
    //施法移动更新
    private IEnumerator skillTime()
    {
        // Speed is derived so the distance is covered in moveTime seconds: moveDistance 2 and
        // moveTime 0.5 give 4 units per second, about 0.08 per frame at a 0.02 s delta.
        moveSpeed = moveDistance / moveTime;
        // Ends when the remaining distance hits zero, when noMove zeroes the speed at a level
        // edge, or when skillMoveInterrupt is raised.
        while (moveSpeed != 0 && moveDistance != 0 && !skillMoveInterrupt)
        {
            onMoveTime = true;
            onSkillMove = true;
            moveStep = Time.deltaTime * moveSpeed;
            // Clamping makes the last subtraction in angleMove or cameraMove leave moveDistance at
            // exactly 0, which ends the loop.
            if (Mathf.Abs(moveStep) > Mathf.Abs(moveDistance))
                moveStep = moveDistance;   //最后一步只走剩下的距离
            // Character's horizontal offset from the camera; positive means the character is to
            // its right.
            float distanceOff = AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x;
            // Inside the bounds, a step that carries an off-centre character back toward the
            // camera moves only the character; otherwise the camera scrolls. Example:
            // levelDistance {1, 5} gives bounds 0 to 56.8.
            if (Map_Move_Distance - moveStep >= 11.36f * (Singleton<GameSceneManager>.Instance.levelDistance[0] - 1) &&
                Map_Move_Distance - moveStep <= 11.36f * Singleton<GameSceneManager>.Instance.levelDistance[1])
            {
                if ((moveSpeed > 0 && distanceOff > 0) ||
                    (moveSpeed < 0 && distanceOff < 0))
                {
                    angleMove(moveStep);
                }
                else
                {
                    cameraMove(moveStep);
                }
            }
            else if (Map_Move_Distance - moveStep < 11.36f * (Singleton<GameSceneManager>.Instance.levelDistance[0] - 1))
            {
                // Past the lower bound the camera holds, and the character walks alone while its
                // new offset stays within 4.5 units left of the camera; a negative speed scrolls
                // back toward the level, and anything else stops the move.
                if (distanceOff - moveStep >= -4.5f &&
                    distanceOff - moveStep < 0)
                    angleMove(moveStep);
                else if (moveSpeed < 0)
                    cameraMove(moveStep);
                else
                    noMove();
            }
            else if (Map_Move_Distance - moveStep > 11.36f * Singleton<GameSceneManager>.Instance.levelDistance[1])
            {
                // Mirror of the lower-bound case: the character may go up to 4.5 units right of
                // the camera, and only a positive speed scrolls back.
                if (distanceOff - moveStep <= 4.5f &&
                    distanceOff - moveStep > 0)
                    angleMove(moveStep);
                else if (moveSpeed > 0)
                    cameraMove(moveStep);
                else
                    noMove();
            }
            // Waits one frame, so the next step uses a fresh Time.deltaTime.
            yield return 0;
        }
        // Clearing both flags on exit means a later loop starts with them unset.
        skillMoveInterrupt = false;
        moveInterrupt = false;
        onMoveTime = false;
        onSkillMove = false;
    }
    /// <summary>
    /// Resets every shared static move value, since statics outlive this object, then caches the
    /// map data that loadGameBgRes and updateScene index.
    /// </summary>
    void initInfo()
    {
        //move参数
        move_style = 0;
        moveDistance = 0;
        moveTime = 0;
        moveSpeed = 0.01f;
        Map_Move_Distance = 0;
        Map_Move_X = 0;

        noMoveState = false;

        //map
        mapItems = Singleton<GameSceneManager>.Instance.mapItemInfos;

        mapType = Singleton<GameSceneManager>.Instance.mapInfo.MapType;
    }

    /// <summary>
    /// DropIds is read as zero-terminated: the first 0 ends the method, and later entries are
    /// ignored. x is DropPos in segment widths plus one map length per loop: DropPos 3 with
    /// loopTime 0 gives 34.08, and with 4 map items and loopTime 1 it gives 79.52.
    /// </summary>
    void loadMapDrops(int loopTime)
    {
        for (int i = 0; i < Singleton<GameSceneManager>.Instance.currentLevelInfo.DropIds.Length; i++)
        {
            if (Singleton<GameSceneManager>.Instance.currentLevelInfo.DropIds[i] == 0)
                return;
            int id = Singleton<GameSceneManager>.Instance.currentLevelInfo.DropIds[i];
            if (id != 0)
            {
                GameObject map_drop = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("DropObj").gameObject;
                map_drop.transform.parent = transform;
                map_drop.transform.localPosition = new Vector3(Singleton<GameSceneManager>.Instance.currentLevelInfo.DropPos[i] * 11.36f + Singleton<GameSceneManager>.Instance.mapItemInfos.Length * loopTime * 11.36f, -2f, -2);
                map_drop.transform.localScale = new Vector3(1, 1, 1);
                map_drop.GetComponent<DropObjController>().initInfo(id);
            }
        }
    }
    /// <summary>
    /// Sorts each item's Scene ids by index into four groups: 0-2 zhezhao, 3-6 qianjing, 7-10
    /// special and 11 onward zhongjing. Id 0 is skipped, and a repeated id is loaded only once.
    /// With mapType 4 the first two groups stay empty. Each sprite comes from the SpriteRenderer on
    /// the prefab at Prefab/Map_&lt;mapType&gt;/&lt;prefix&gt;_&lt;id&gt;.
    /// </summary>
    void loadGameBgRes()
    {
        for (int i = 0; i < mapItems.Length; i++)
        {
            for (int j = 0; j < mapItems[i].Scene.Length; j++)
            {

                if (j < 3)
                {
                    if (!zhezhaoList.Contains(mapItems[i].Scene[j]) && mapItems[i].Scene[j] != 0 && mapType != 4)//汇聚
                    {
                        zhezhaoList.Add(mapItems[i].Scene[j]);
                        zhezhaoSpriteList.Add(Resources.Load<SpriteRenderer>("Prefab/Map_" + mapType + "/zhezhao_" + mapItems[i].Scene[j]).sprite);
                    }
                }
                else if (j < 7)
                {
                    if (!qianjingList.Contains(mapItems[i].Scene[j]) && mapItems[i].Scene[j] != 0 && mapType != 4)//汇聚
                    {
                        qianjingList.Add(mapItems[i].Scene[j]);
                        qianjingSpriteList.Add(Resources.Load<SpriteRenderer>("Prefab/Map_" + mapType + "/qianjing_" + mapItems[i].Scene[j]).sprite);
                    }
                }
                else if (j < 11)
                {
                    if (!spcailList.Contains(mapItems[i].Scene[j]) && mapItems[i].Scene[j] != 0 && mapItems[i].Scene[j] != 4)//汇聚
                    {
                        spcailList.Add(mapItems[i].Scene[j]);
                        spcailSpriteList.Add(Resources.Load<SpriteRenderer>("Prefab/Map_" + mapType + "/special_" + mapItems[i].Scene[j]).sprite);
                    }
                }
                else
                {
                    if (!zhongjingList.Contains(mapItems[i].Scene[j]) && mapItems[i].Scene[j] != 0)//汇聚
                    {
                        zhongjingList.Add(mapItems[i].Scene[j]);
                        zhongjingSpriteList.Add(Resources.Load<SpriteRenderer>("Prefab/Map_" + mapType + "/zhongjing_" + mapItems[i].Scene[j]).sprite);
                    }
                }
            }
        }

        // Also caches the sky transform that cameraMove shifts, so cameraMove depends on this
        // having run.
        sky_bg.GetComponent<SpriteRenderer>().sprite = Resources.Load<SpriteRenderer>("Prefab/Map_" + mapType + "/beijing").sprite;
        bgTransform = sky_bg.GetComponent<Transform>();
    }
    #endregion

    #region 角色移动
    /// <summary>
    /// Same per-frame bound logic as skillTime, but with no target distance. It uses moveSpeed as
    /// it stands each frame and runs until the speed is 0, noMove fires at an edge, or
    /// moveInterrupt is raised.
    /// </summary>
    IEnumerator walkTime()
    {
        while (moveSpeed != 0 && !moveInterrupt)//移动状态下可变更方向和形态
        {
            onMoveTime = true;
            moveStep = Time.deltaTime * moveSpeed;
            if (Map_Move_Distance - moveStep >= 11.36f * (Singleton<GameSceneManager>.Instance.levelDistance[0] - 1) &&
                Map_Move_Distance - moveStep <= 11.36f * Singleton<GameSceneManager>.Instance.levelDistance[1])
            {
                if ((moveSpeed > 0 && AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x > 0) ||
                    (moveSpeed < 0 && AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x < 0))
                    angleMove(moveStep);
                else
                {
                    cameraMove(moveStep);
                }
            }
            else if (Map_Move_Distance - moveStep < 11.36f * (Singleton<GameSceneManager>.Instance.levelDistance[0] - 1))
            {
                if (AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x - moveStep >= -4.5f &&
                    AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x - moveStep < 0)
                    angleMove(moveStep);
                else if (moveSpeed < 0)
                    cameraMove(moveStep);
                else
                    noMove();
            }
            else if (Map_Move_Distance - moveStep > 11.36f * Singleton<GameSceneManager>.Instance.levelDistance[1])
            {
                if (AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x - moveStep <= 4.5f &&
                    AngleManager.anglePosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x - moveStep > 0)
                    angleMove(moveStep);
                else if (moveSpeed > 0)
                    cameraMove(moveStep);
                else
                    noMove();
            }
            yield return 0;
        }
        moveInterrupt = false;
        skillMoveInterrupt = false;
        onMoveTime = false;
    }

    #endregion

    #region method
    /// <summary>
    /// Not Unity's Update, so it runs only when called. A request made while a loop runs goes
    /// through interruptMove; otherwise move_style is reset to 0, so the move starts once, and the
    /// other loop's stop flag is raised first. While a loop runs with no request, interruptMove
    /// only zeroes Map_Move_X.
    /// </summary>
    public void update()
    {
        if (onMoveTime)// 行动状态下插入新动作
        {
            StartCoroutine(interruptMove());
        }
        else if (move_style == 2)//角色开始行动
        {
            move_style = 0;
            moveInterrupt = true;
            StartCoroutine(skillTime());
        }
        else if (move_style == 1)//角色开始行动
        {
            move_style = 0;
            skillMoveInterrupt = true;
            StartCoroutine(walkTime());
        }
        else
        {
            Map_Move_X = 0;
        }

    }
    //行动状态下插入新动作
    private IEnumerator interruptMove()
    {
        // Both stop flags are raised, and the new loop starts one frame later, since yielding an
        // ordinary value waits a frame; this gives the running loop a frame to see its flag and
        // exit.
        if (move_style == 2)
        {
            move_style = 0;
            skillMoveInterrupt = true;
            moveInterrupt = true;
            yield return 1;
            StartCoroutine(skillTime());
        }
        else if (move_style == 1)
        {
            move_style = 0;
            skillMoveInterrupt = true;
            moveInterrupt = true;
            yield return 1;
            StartCoroutine(walkTime());
        }
        else
        {
            Map_Move_X = 0;
        }
    }

    /// <summary>
    /// Moves only the character, so the scroll values stay unchanged, but the step still counts
    /// against moveDistance.
    /// </summary>
    private void angleMove(float step)
    {
        noMoveState = false;
        AngleManager.anglePosition -= new Vector3(step, 0, 0);
        moveDistance -= step;
        Map_Move_X = 0;
    }
    /// <summary>
    /// Zeroing moveSpeed ends the current loop at its next check and leaves the static speed at 0.
    /// </summary>
    private void noMove()
    {
        noMoveState = true;
        moveSpeed = 0;
        Map_Move_X = 0;
    }

    /// <summary>
    /// updateScene runs first because it tests the camera x after the step, that is its position
    /// minus step. The camera, sky and character move by the full step. Layer1 stays put, so it
    /// scrolls at full speed, while Layer2 moves 0.3 of the step with the camera, giving parallax
    /// at 0.7 speed.
    /// </summary>
    private void cameraMove(float step)
    {
        noMoveState = false;
        updateScene(step);
        Singleton<GameSceneManager>.Instance.camTransform.position -= new Vector3(step, 0, 0);
        bgTransform.position -= new Vector3(step, 0, 0);
        for (int j = 0; j < GameBgs2.Length; j++)
        {
            GameBgs2[j].transform.position -= new Vector3(step * 3 / 10, 0, 0);
        }
        AngleManager.anglePosition -= new Vector3(step, 0, 0);
        // This frame's scroll amount; the other move paths reset it to 0.
        Map_Move_X = step;
        Map_Move_Distance -= step;
        moveDistance -= step;
        if (Singleton<GameSceneManager>.Instance.taskInfo.Type == Init_Resource.TaskType.DistanceTask)
        {
            // Progress is in hundredths of a segment width: a Map_Move_Distance of 22.72 reports
            // 200.
            Singleton<GameSceneManager>.Instance.updateTaskProgress((int)(Map_Move_Distance * 100 / 11.36f), 0);
        }
    }
    //地图循环
    private int comeScene;
    /// <summary>
    /// Segment counters for Layer1 and Layer2. Each one picks the slot (counter mod 2) and the map
    /// item (counter mod map length) to load when the camera crosses into another segment.
    /// </summary>
    private int layer2Scene;
    /// <summary>
    /// A negative step raises x. Adding 2 or mapItems.Length before % keeps indices non-negative,
    /// because C# % keeps the dividend's sign: a counter of -1 gives slot 1 and the last map item.
    /// </summary>
    void updateScene(float step)
    {
        if (step < 0)//向左移动
        {

            // Example: with Layer1 at 0 and 11.36 and comeScene 1, once the camera passes 11.36,
            // comeScene becomes 2 and slot 0 jumps to 22.72 with mapItems[2 % length], reusing the
            // segment behind the camera ahead of it.
            if (Singleton<GameSceneManager>.Instance.camTransform.position.x - step > comeScene * 11.36f)//进入一个新的场景
            {
                comeScene++;

                Layer1Transform[comeScene % 2].position = new Vector3(Layer1Transform[(comeScene + 1) % 2].position.x + 11.36f, 0, 0);
                layer1Scripts[comeScene % 2].updateResource(mapItems[(comeScene + mapItems.Length) % mapItems.Length]);
            }

            // Layer2 is tested against its slot's actual x, because parallax moves it off the
            // fixed 11.36 grid.
            if (Singleton<GameSceneManager>.Instance.camTransform.position.x - step > Layer2Transform[(layer2Scene + 2) % 2].position.x)
            {

                layer2Scene++;
                Layer2Transform[(layer2Scene + 2) % 2].position = new Vector3(Layer2Transform[(layer2Scene + 1) % 2].position.x + 11.36f, 0, 0);
                layer2Scripts[(layer2Scene + 2) % 2].updateResource(mapItems[(layer2Scene + mapItems.Length) % mapItems.Length]);
            }
        }
        if (step > 0)//向右移动
        {

            // Going the other way, the counter drops and that slot is moved one width before the
            // other slot and reloaded.
            if (Singleton<GameSceneManager>.Instance.camTransform.position.x - step < comeScene * 11.36f)//进入一个新的场景
            {
                comeScene--;


                Layer1Transform[(comeScene + 2) % 2].position = new Vector3(Layer1Transform[(comeScene + 2 + 1) % 2].position.x - 11.36f, 0, 0);

                layer1Scripts[(comeScene + 2) % 2].updateResource(mapItems[(comeScene + mapItems.Length) % mapItems.Length]);
            }

            if (Singleton<GameSceneManager>.Instance.camTransform.position.x - step < Layer2Transform[(layer2Scene + 2) % 2].position.x)
            {

                layer2Scene--;
                Layer2Transform[(layer2Scene + 2) % 2].position = new Vector3(Layer2Transform[(layer2Scene + 3) % 2].position.x - 11.36f, 0, 0);

                layer2Scripts[(layer2Scene + 2) % 2].updateResource(mapItems[(layer2Scene + mapItems.Length) % mapItems.Length]);
            }
        }
    }
    #endregion

    #region 获取随机道具信息
    /// <summary>
    /// Probabilities are out of 10000. Each normal drop gets its own roll in order, and the first
    /// hit wins. Each mutex group gets one roll checked against running totals: [3000, 2000] picks
    /// the first id below 3000, the second from 3000 to 4999, and otherwise moves on to the next
    /// group. Returns 0 when nothing drops.
    /// </summary>
    int getDropPropInfo(int id)
    {
        DropPropInfo info = ReadConfigureInfo.ReadDropInfo(id);//查找配置文件
        for (int i = 0; i < info.NormalDrops.Length; i++)//一次计算所有普通道具是否掉落
        {
            int randomTime = Random.Range(0, 10000);
            if (randomTime < info.NormalDrops[i].DropProbability)
            {
                return info.NormalDrops[i].Id;
            }
        }
        for (int i = 0; i < info.MutexPorps.Count; i++)//计算互斥型道具是否掉落
        {
            int randomTime = Random.Range(0, 10000);
            int currentProb = 0;
            for (int j = 0; j < info.MutexPorps[i].Length; j++)
            {
                currentProb += info.MutexPorps[i][j].DropProbability;
                if (randomTime < currentProb)
                {
                    return info.MutexPorps[i][j].Id;
                }
            }
        }
        return 0;
    }
    #endregion
    #endregion
}
