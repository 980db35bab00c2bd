/*
 * Spawns and tracks a level's monsters wave by wave and routes the hero's attacks to them.
 * loadResource must run first to reset state, read the level's monster ids and create pools.
 * startGame then pre-spawns ten sleeping instances per normal monster type plus a boss object, and
 * starts wave 1. Each wave is a list of trigger batches: Update compares the hero's x with the
 * next trigger position and starts productTriggerNpc, which moves monsters from the sleep list to
 * the active list. waveNpcCount counts batches still spawning plus monsters alive; once every
 * trigger is used and it reaches zero, nextWave loads the following wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCDispense : MonoBehaviour {
    /// <summary>
    /// These statics hold shared hit-stun state. Update counts DH_time down while DH_start is set,
    /// and clears DH_start and DH_count once the timer reaches zero.
    /// </summary>
    public static float DURATION_TIME = 3.5f;    //硬直持续时间
    public static int DH_count = 0;              //硬直叠加次数
    public static float DH_time = NPCDispense.DURATION_TIME;        //硬直计时器
    public static bool DH_start = false;          //硬直开始标志

    public Sprite[] critNums;       //暴击数字
    public Sprite[] hurtNums;       //攻击数字
    public int[] hasIds;            //关卡存在的怪物

    /// <summary>
    /// These are parallel lists indexed by monster kind n. npc_sleep holds idle pooled instances,
    /// npc_active holds the ones handed out this wave, and npc_id holds kind n's monster id. Boss
    /// types get no entry.
    /// </summary>
    private List<List<GameObject>> npc_sleep = new List<List<GameObject>>();
    private List<List<GameObject>> npc_active = new List<List<GameObject>>();
    private List<int> npc_id = new List<int>();

    private int[] waveNpcNums;

    int wave = 1;                                      //对应关卡的波，可进入当前场景后初始化后赋值
    int totalWave;
    GameObject GoNextWave;

    public static float hitMove_x;                             //主角抵挡之后后退的距离

    GameObject bossObj;                                       //存储Boss的对象

    List<float> triggerPosition;                         //每波怪物的记载位置
    List<float[]> standPositions;                       //每波怪物的站立位置
    List<int[]> triggerIds;                                //每波每批怪物的ID
    List<int[]> triggerNums;                             //每波每批怪物的数量
    int triggerCount, hasTrigger;                      //目前怪物触发总数 、已经被触发的怪物批数
    int seq;
    int waveNpcCount;

    
    public void loadResource()
    {
        initStartInfo();
        GamePrefabPoolManager.Instance.addPool("GoNextWave");         
        GamePrefabPoolManager.Instance.addPool("HurtNumPre");
        GamePrefabPoolManager.Instance.addPool("ShanBiPre");
        GamePrefabPoolManager.Instance.addPool("NpcBeHit");
        GamePrefabPoolManager.Instance.addPool("BaojiPre");
        for (int i = 0; i < hasIds.Length; i++)
        {
            GlobalManager.getNpcFactory(ReadConfigureInfo.ReadNpcInfo(hasIds[i]).ResPath);
        }
    }

    public IEnumerator startGame()
    {
        npcBirth();
        // Monsters are created first. Wave 1 triggers are read after a 2.5 s delay, and the first
        // batch spawns at once without waiting for its trigger position.
        yield return new WaitForSeconds(2.5f);
        ReadWaveNpcInfo(1);
        StartCoroutine(productTriggerNpc());
    }

    private void initStartInfo()
    {
        wave = 1;
        DH_count = 0;
        DH_start = false;
        DURATION_TIME = 3.5f;
        DH_count = 0;
        DH_time = NPCDispense.DURATION_TIME;
        hasIds = GameSceneManager.Instance.currentLevelInfo.MonsterIds;
    }


    private void npcBirth()     //怪物出生，即根据得到的信息添加相应的怪物预制
    {
        GamePrefabPoolManager.Instance.addPool("NPCPrefab");
        // Type 1 means boss: a BOSSPrefab is instantiated and kept in bossObj. Every other type
        // gets ten pooled instances built with the factory for its ResPath.
        for (int p = 0; p < hasIds.Length; p++)
        {
            NPCPropertyInfo npcProperty = NPCPropertyInfo.getNPCPropertyInfo(hasIds[p]);          //根据ID得到相关信息
            if (!npcProperty.Type.Equals(1))
            {
                List<GameObject> l = new List<GameObject>();
                for (int m = 0; m < 10; m++)
                {
                    GameObject npc = GamePrefabPoolManager.Instance.spawnPool.Spawn("NPCPrefab").gameObject;
                    NpcController npcScript = npc.GetComponent<NpcController>();
                    npcScript.initNpcInfo(npcProperty, GlobalManager.getNpcFactory(ReadConfigureInfo.ReadNpcInfo(hasIds[p]).ResPath));
                    l.Add(npc);
                }
                npc_sleep.Add(l);
                npc_active.Add(new List<GameObject>());
                npc_id.Add(hasIds[p]);
            }
            else
            {
                bossObj = Instantiate(Resources.Load<GameObject>("Prefab/ControlPrefab/BOSSPrefab"), new Vector3(0, 0, 0), Quaternion.identity);
                BossController npcScript = bossObj.GetComponent<BossController>();
                npcScript.initNpcInfo(npcProperty, GlobalManager.getNpcFactory(ReadConfigureInfo.ReadNpcInfo(hasIds[p]).ResPath));
            }
        }
    }

    private void ReadWaveNpcInfo(int wave)  //每波怪的位置，种类，数量，出场要求
    {
        triggerCount = 0;
        hasTrigger = 0;
        triggerPosition = new List<float>();
        standPositions = new List<float[]>();
        triggerIds = new List<int[]>();
        triggerNums = new List<int[]>();

        // Trigger and stand positions are shifted by levelDistance[0] * 11.36f, and nextWave grows
        // levelDistance[0] by each wave's MapLength. Batch c uses entry c of NpcIds, NpcNums and
        // NpcPositionX, so those lists must be at least as long as TriggerPositions.
        for (int npc_C = 0; npc_C < GameSceneManager.Instance.waveInfos[wave - 1].TriggerPositions.Length; npc_C++)
        {
            triggerPosition.Add(GameSceneManager.Instance.waveInfos[wave - 1].TriggerPositions[npc_C] + GameSceneManager.Instance.levelDistance[0] * 11.36f);
            int[] ids = GameSceneManager.Instance.waveInfos[wave - 1].NpcIds.ToArray()[npc_C];
            int[] nums = GameSceneManager.Instance.waveInfos[wave - 1].NpcNums.ToArray()[npc_C];
            float[] positionX = GameSceneManager.Instance.waveInfos[wave - 1].NpcPositionX.ToArray()[npc_C];
            triggerIds.Add(ids);
            triggerNums.Add(nums);
            standPositions.Add(positionX);
        }
    }

    private IEnumerator productTriggerNpc()
    {
        // triggerCount is raised before the first yield, so the Update that started this coroutine
        // sees it advanced and does not start the same batch again. hasTrigger also refuses a
        // count already handled, and the else branch undoes the increment.
        triggerCount += 1;
        if (hasTrigger < triggerCount)
        {
            hasTrigger = triggerCount;
            int batch = triggerCount - 1;      //本批序号(走过下一个触发点时 triggerCount 会变)
            waveNpcCount++;                    //本批出完之前这一波不算打完
            // For each id in the batch, the loop over hasIds only checks that the id belongs to
            // this level, and the break below stops at the first match. Type 0 monsters are taken
            // from the pool one by one; any other type moves the boss to its stand position.
            for (int j = 0; j < triggerIds[batch].Length; j++)
            {
                for (int i = 0; i < hasIds.Length; i++)
                {
                    if (triggerIds[batch][j].Equals(hasIds[i]))
                    {
                        int npcType = NPCPropertyInfo.getNPCPropertyInfo(triggerIds[batch][j]).Type;
                        if (npcType.Equals(0))
                        {
                            for (int k = 0; k < triggerNums[batch][j]; k++)
                            {
                                waveNpcCount++;
                                for (int n = 0; n < npc_id.Count; n++)
                                {
                                    int id = npc_id[n];
                                    if (id.Equals(hasIds[i]))
                                    {
                                        // With no idle instance of this kind, the spawn waits
                                        // frame by frame until backToSleep returns one.
                                        while (npc_sleep[n].Count.Equals(0))
                                        {
                                            yield return 3;
                                        }
                                        npc_active[n].Add(npc_sleep[n][0]);
                                        npc_sleep[n].Remove(npc_sleep[n][0]);
                                        NpcController npcScript = npc_active[n][npc_active[n].Count - 1].GetComponent<NpcController>();
                                        // The last two arguments are the kind and the index in
                                        // npc_active, which the monster later hands back to
                                        // backToSleep. Spawning then pauses until the background
                                        // stops scrolling, plus 0.2 s more, so a batch of 3 takes
                                        // at least 0.6 s.
                                        npcScript.setNpcInfo(standPositions[batch][j] + GameSceneManager.Instance.levelDistance[0] * 11.36f, triggerPosition[batch], seq++, n, npc_active[n].Count - 1);
                                        while(GameBgLayerManager.moveSpeed != 0)
                                        {
                                            yield return 1;
                                        }
                                        yield return new WaitForSeconds(0.2f);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            BossController npcScript = bossObj.GetComponent<BossController>();
                            npcScript.setNpcInfo(standPositions[batch][j] + GameSceneManager.Instance.levelDistance[0] * 11.36f, seq++);
                        }
                        break;
                    }
                }
            }
            // Drops the hold taken at the start of the batch; only now can the wave count reach
            // zero.
            waveNpcCount--;
        }
        else
        {
            triggerCount -= 1;
        }
    }

    public void backToSleep(int npcListKind, int npcListCount)         //怪物死亡后的操作
    {
        // The instance is appended to the sleep list but left in npc_active until nextWave empties
        // those lists.
        waveNpcCount -= 1;
        npc_sleep[npcListKind].Add(npc_active[npcListKind][npcListCount]);
    }

    private void triggerListener()
    {
        if (triggerCount < triggerPosition.Count)
        {
            if (AngleManager.anglePosition.x >= triggerPosition[triggerCount])
            {
                StartCoroutine(productTriggerNpc());
            }
        }
    }



    void Update()
    {
        if (GameSceneManager.gameState != GameState.Playing)
        {
            return;
        }
        // A wave ends when every trigger position has been passed, no batch is spawning and no
        // monster is alive.
        if (triggerCount.Equals(triggerPosition.Count) && this.waveNpcCount.Equals(0))
        {
            nextWave();
        }
        if (GoNextWave != null)
        {
            GoNextWave.transform.position = new Vector3(GameSceneManager.Instance.camTransform.position.x + 2, 0, 0);
        }
        triggerListener();
        if (DH_start)
        {
            if (DH_time <= 0)
            {
                DH_start = false;
                DH_count = 0;
            }
            DH_time -= Time.deltaTime;
        }
    }

    void gameOver()     //游戏结束，判断胜负
    {
        if (GameSceneManager.Instance.angleManager.health > 0)
        {
            GameSceneManager.gameState = GameState.Win;                          //判断游戏胜败
        }
        else
        {
            GameSceneManager.gameState = GameState.Fail;                           //判断游戏胜败
        }
    }

    void nextWave()
    {
        // With a single wave this returns at once, so the Update check stays true and calls it
        // every frame. Otherwise waves cycle: with 3 waves, finishing wave 3 sets wave to 0 and
        // then 1.
        if (GameSceneManager.Instance.waveInfos.Length.Equals(1))
        {
            return;
        }
        if (wave.Equals(GameSceneManager.Instance.waveInfos.Length))
        {
            wave = 0;
        }
        wave += 1;

        seq = 0;
        // The active lists are emptied so the npc_active indices given to new monsters start from
        // 0 again.
        for (int i = 0; i < npc_active.Count; i++)
        {
            npc_active[i].RemoveRange(0, npc_active[i].Count);
        }
        GoNextWave = GamePrefabPoolManager.Instance.spawnPool.Spawn("GoNextWave").gameObject;
        GoNextWave.transform.position = new Vector3(GameSceneManager.Instance.camTransform.position.x + 2, 0, 0);

        // Both ends of the level distance advance by the new wave's MapLength before its triggers
        // are read, which is what offsets that wave's positions.
        GameSceneManager.Instance.levelDistance[0] += GameSceneManager.Instance.waveInfos[wave - 1].MapLength;
        GameSceneManager.Instance.levelDistance[1] += GameSceneManager.Instance.waveInfos[wave - 1].MapLength;
        ReadWaveNpcInfo(wave);
        StartCoroutine(productTriggerNpc());
    }

    public static void getAngleAttack(SkillInfo skill, bool faceRight, int hitCount)      //当主角攻击到类似NPC的对象时调用
    {
        NpcController tempNPC;
        Vector3 angle = AngleManager.anglePosition;
        float[] range = skill.Range;
        GameObject boss = GameObject.FindGameObjectWithTag("BOSS");
        if (boss != null)
        {
            BossController bossTemp = boss.GetComponent<BossController>();
            if (bossTemp != null)
            {
                // Range is measured from the hero along the facing direction, with 0.2 of slack.
                // Facing right with Range {0.5, 2}, a boss 1.5 ahead is hit, since 0.3 ≤ 1.5 ≤
                // 2.2; facing left, the window is mirrored to -2.2 through -0.3.
                if (faceRight)
                {
                    if (bossTemp.npcPosition.x - angle.x <= range[1] + 0.2f && bossTemp.npcPosition.x - angle.x >= range[0] - 0.2f)
                    {
                        bossTemp.beHurt(skill);
                    }
                }
                else
                {
                    if (bossTemp.npcPosition.x - angle.x <= -range[0] + 0.2f && bossTemp.npcPosition.x - angle.x >= -range[1] - 0.2f)
                    {
                        bossTemp.beHurt(skill);
                    }
                }
            }
        }
        GameObject[] npcs = GameObject.FindGameObjectsWithTag("NPC");
        for (int i = 0; i < npcs.Length; i++)
        {
            tempNPC = npcs[i].GetComponent<NpcController>();
            // Only active monsters are offered the hit. Each decides through getHurtListener using
            // AngleManager's facing and position, not the faceRight argument.
            if (tempNPC.isActive)
            {
                tempNPC.getHurtListener(skill, hitCount, AngleManager.faceRight, AngleManager.anglePosition.x);
            }
        }
    }
}
