/*
 * Drives a DragonBones-animated boss: it builds one armature per facing and action, shows one at a
 * time, and runs a small state machine that walks toward the player, alternates normal attacks and
 * skills by health phase, reacts to hits, dies and spawns drops. initNpcInfo must run first to
 * load config, armatures and the two reusable effect objects, then setNpcInfo places and activates
 * the boss. Each frame Update checks whether the current one-shot animation has finished, picks
 * behaviour from the horizontal distance to the player, applies damage flagged by animation frame
 * events, and moves the boss while it walks. Every state change goes through switchState, which
 * filters requests by the current animation before a do* method picks the left or right armature.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
using DragonBones.Display;
using System.Collections.Generic;
using Com.Viperstudio.Events;
using DragonBones.Events;

public class BossController : MonoBehaviour
{

    /// <summary>
    /// Facing used to choose between the left armatures (indices 0-5) and the right ones (6-11);
    /// npcBehaviorControl resets it every frame from the player's side.
    /// </summary>
    private bool faceRight = true;

    /// <summary>
    /// Signed horizontal speed: negative moves left, positive right, zero while standing,
    /// attacking, hit or dying. Update scales it by deltaTime and 40 each frame.
    /// </summary>
    private float walkSpeed;

    private int health;

    /// <summary>
    /// Base attack interval; together with the current skill's CDTime it sets how long
    /// npcBehaviorControl waits between strikes.
    /// </summary>
    private float atkTime;

    private NPCPropertyInfo thisNpc;

    /// <summary>
    /// Authoritative boss position. Update, setNpcInfo, play and doHit copy it onto this transform
    /// and onto the shown armature's display, so moving only one of those would be overwritten.
    /// </summary>
    public Vector3 npcPosition;

    /// <summary>
    /// Parallel to armatureNames: index i holds the armature built for armatureNames[i], and the
    /// do* methods address them by these fixed indices.
    /// </summary>
    private Armature[] armatures;

    private string[] armatureNames;

    /// <summary>
    /// Name of the clip now playing; most decisions in this class compare it by string rather than
    /// by index.
    /// </summary>
    private string currentArmature;

    /// <summary>
    /// True between setNpcInfo and npcDeath; while false Update does nothing and beHurt ignores
    /// hits, and it also stops npcDeath from running twice.
    /// </summary>
    private bool isActive = false;

    /// <summary>
    /// Two reused effect instances: index 0 for the normal attack, index 1 for the skill.
    /// PlaySkillOnce restarts and moves the same object rather than spawning a new one.
    /// </summary>
    private GameObject[] effects;

    /// <summary>
    /// Starts as the configured health; getHealthLevel rounds it to a multiple of 7 to get the
    /// phase thresholds.
    /// </summary>
    private int totalHealth;

    private BossAiInfo bossAiInfo;

    /// <summary>
    /// Index of the armature currently shown, or -1 before the first play so changeBehavior has
    /// nothing to hide.
    /// </summary>
    private int oldOne = -1;

    /// <summary>
    /// Built in a field initializer, which works because listener is static; it is attached only to
    /// the attack and skill armatures in initArmature.
    /// </summary>
    EventDispatcher.EventHandler eventHandler = new EventDispatcher.EventHandler(listener);

    /// <summary>
    /// Pending damage request written by the static frame-event listener, so it is shared by every
    /// BossController. 0 means nothing pending; attackAngleListener consumes any other value and
    /// resets it to 0.
    /// </summary>
    private static int attack_Type = 0;

    /// <summary>
    /// Static flag raised by a "change" frame label; Update clears it and fires a second skill
    /// effect.
    /// </summary>
    private static bool changeEffect = false;

    private Transform npcTransform;

    /// <summary>
    /// Per-phase quota from bossAiInfo: [0] normal attacks, then [1] skills, before the cycle
    /// restarts.
    /// </summary>
    private int[] attackTimes = new int[] { 0, 0 };

    /// <summary>
    /// Running counts matched against attackTimes: [0] is raised by doAttack, [1] by doSkill, and
    /// switchToHit resets both when a cycle ends.
    /// </summary>
    private int[] countTimes = new int[] { 0, 0 };

    private int skillCount;

    private GameObject dropObj;

    private List<int> dropIds;

    private List<int> propNums;

    //攻击间隔判断
    private float lastAttackTime = 0f;

    /// <summary>
    /// Stays false until the first attack or skill, so the first time the player comes in range the
    /// boss strikes at once, without waiting out lastAttackTime.
    /// </summary>
    private bool hasHit = false;

    /// <summary>
    /// Horizontal reach: within this distance of the player the boss attacks, beyond it the boss
    /// walks. Some resource paths override it in initNpcInfo.
    /// </summary>
    private float offDistance = 3.3f;

    private Transform effectTransform;

    /// <summary>
    /// A 180-degree turn about Y that PlaySkillOnce uses to mirror an effect when the boss faces
    /// right.
    /// </summary>
    private Vector3 rightEulerAngles = new Vector3(0, 180, 0);

    /// <summary>
    /// Skill chosen by the latest doAttack or doSkill. Its CDTime sets the attack delay and its
    /// HurtRatio the damage dealt to the player, so it must be set before either is used; hasHit
    /// guarantees that.
    /// </summary>
    SkillInfo skillInfo;

    /// <summary>
    /// Skill the player last hit the boss with; beHurt stores it so showHit can read its HurtRatio.
    /// </summary>
    SkillInfo attackSkill;

    private GameObject shanBiObj;

    //暴击显示
    private GameObject baojiNpc;

    //伤害数字显示
    private GameObject hurtNpc;

    private HurtNum hitScript;

    public BossController()
    {

    }

    /// <summary>
    /// Must be called before setNpcInfo, because that method and everything after it read thisNpc,
    /// the armatures and the effects set up here.
    /// </summary>
    public void initNpcInfo(NPCPropertyInfo npcInfo, DragonBones.Factorys.UnityFactory unityFactory)
    {
        thisNpc = npcInfo;
        atkTime = thisNpc.AtkTime;
        health = thisNpc.Health;
        totalHealth = thisNpc.Health;
        // Needs thisNpc assigned first, since the armatures are built from thisNpc.ResPath.
        initArmature(unityFactory);

        // The distance overrides below are keyed on the resource path; any other path keeps the
        // field default of 3.3.
        effects = new GameObject[2];
        if (npcInfo.ResPath.Equals("boss_30001"))
        {
            offDistance = 4.0f;
        }
        else if (npcInfo.ResPath.Equals("boss_30005"))
        {
            offDistance = 5.0f;
        }
        else if (npcInfo.ResPath.Equals("boss_30007"))
        {
            offDistance = 4.5f;
        }
        else if (npcInfo.ResPath.Equals("boss_30009"))
        {
            offDistance = 4.9f;
        }
        else if (npcInfo.ResPath.Equals("boss_30010"))
        {
            offDistance = 4.7f;
        }

        bossAiInfo = ReadConfigureInfo.getBossAiInfo(npcInfo.Id);
        // Effect prefabs load from a folder named after the resource path, so each boss needs its
        // own l_attack and skill prefabs there.
        effects[0] = Instantiate(Resources.Load<GameObject>("Effect/Prefab/" + npcInfo.ResPath + "/l_attack"), Vector3.zero, Quaternion.identity);
        effects[0].transform.position = new Vector3(transform.position.x, 10f, -5f);
        // This one resource path uses an effect named l_skill1 for its skill; every other boss
        // loads l_skill.
        if (npcInfo.ResPath.Equals("boss_30010"))
        {
            effects[1] = Instantiate(Resources.Load<GameObject>("Effect/Prefab/" + npcInfo.ResPath + "/l_skill1"), Vector3.zero, Quaternion.identity);
        }
        else
        {
            effects[1] = Instantiate(Resources.Load<GameObject>("Effect/Prefab/" + npcInfo.ResPath + "/l_skill"), Vector3.zero, Quaternion.identity);
        }

        effects[1].transform.position = new Vector3(transform.position.x, 10f, -5f);

        // Plays each effect once at height 10 right after creation, through the same path a real
        // attack uses.
        PlaySkillOnce(0, new Vector3(npcPosition.x, 10f, -5f));
        PlaySkillOnce(1, new Vector3(npcPosition.x, 10f, -5f));

    }

    /// <summary>
    /// Activates the boss near the given x. Example: camera x 10, positionX 12, seq 2 gives 12,
    /// raised to the minimum 16, and the boss stands at x 18.
    /// </summary>
    public void setNpcInfo(float positionX, int seq)
    {
        isActive = true;
        // Clears any damage request left in the shared static by an earlier frame event.
        attack_Type = 0;
        atkTime = thisNpc.AtkTime;
        health = thisNpc.Health;

        if (positionX < Singleton<GameSceneManager>.Instance.camTransform.position.x + 6)
        {
            positionX = Singleton<GameSceneManager>.Instance.camTransform.position.x + 6;
        }

        npcPosition = new Vector3(positionX + seq, -2f, 20f);
        transform.position = npcPosition;
        // The boss starts out heading left, toward lower x.
        walkSpeed = -thisNpc.WalkSpeed / 100f;

        // Shows the left stand clip (index 0) as a loop; on a first activation oldOne is -1 and
        // nothing is hidden.
        changeBehavior(oldOne, 0, true);

        Singleton<GameSceneManager>.Instance.topManager.setBossBaseInfo(thisNpc);

        SoundManager.getInstance().Play(SoundInfo.getMusicName(7));
    }

    /// <summary>
    /// Builds all twelve armatures up front, registers them with the world clock, stops them and
    /// hides their displays, so that switching action is only a matter of hiding one display and
    /// showing another.
    /// </summary>
    private void initArmature(DragonBones.Factorys.UnityFactory unityFactory)
    {
        armatureNames = new string[] { "l_stand", "l_walk", "l_attack", "l_skill", "l_hit", "l_die", "r_stand", "r_walk", "r_attack", "r_skill", "r_hit", "r_die" };

        armatures = new Armature[armatureNames.Length];
        for (int i = 0; i < armatureNames.Length; i++)
        {
            armatures[i] = unityFactory.BuildArmature(armatureNames[i], null, thisNpc.ResPath);
            // Only the attack and skill clips carry frame events that trigger damage or the extra
            // effect, so only those armatures get the listener.
            if (armatureNames[i].Equals("r_attack") || armatureNames[i].Equals("l_attack") || armatureNames[i].Equals("r_skill") || armatureNames[i].Equals("l_skill") || armatureNames[i].Equals("r_skill2") || armatureNames[i].Equals("l_skill2"))
            {
                armatures[i].AddEventListener("animationFrameEvent", eventHandler);
            }
            DragonBones.Animation.WorldClock.Clock.Add(armatures[i]);
            armatures[i].Animation.Stop();
            (armatures[i].Display as UnityArmatureDisplay).Display.SetActive(false);
            (armatures[i].Display as UnityArmatureDisplay).Display.name = armatureNames[i];
        }
    }

    /// <summary>
    /// Turns frame-event labels into the shared attack_Type or changeEffect flags; the actual work
    /// happens in the next Update, on the main loop. A label that matches none of these leaves both
    /// flags as they were.
    /// </summary>
    public static void listener(Com.Viperstudio.Events.Event e)
    {
        FrameEvent evt = (FrameEvent)e;
        if (evt.FrameLabel.Equals("l_attack") || evt.FrameLabel.Equals("r_attack"))
        {
            attack_Type = 1;
        }
        else if (evt.FrameLabel.Equals("l_skill") || evt.FrameLabel.Equals("r_skill"))
        {
            attack_Type = 2;
        }
        else if (evt.FrameLabel.Equals("l_skill2") || evt.FrameLabel.Equals("r_skill2"))
        {
            attack_Type = 3;
        }
        else if (evt.FrameLabel.Equals("change"))
        {
            changeEffect = true;
        }
    }

    /// <summary>
    /// Hides the previously shown display before playing the new one, so only one armature is
    /// visible. The oldOne parameter shadows the field, and the field is then set to the new index.
    /// </summary>
    private void changeBehavior(int oldOne, int newOne, bool isLoop)
    {
        if (oldOne != -1)
        {
            (armatures[oldOne].Display as UnityArmatureDisplay).Display.SetActive(false);
        }
        this.oldOne = newOne;
        play(newOne, isLoop);
    }

    /// <summary>
    /// Sets facing from the clip name and fires the matching effect. It must come before the
    /// display is shown, because PlaySkillOnce reads faceRight to mirror the effect.
    /// </summary>
    private void play(int i, bool isLoop)
    {

        currentArmature = armatureNames[i];

        if (currentArmature.Equals("l_stand") || currentArmature.Equals("l_walk"))
        {
            faceRight = false;

        }
        else if (currentArmature.Equals("r_stand") || currentArmature.Equals("r_walk"))
        {
            faceRight = true;

        }
        else if (currentArmature.Equals("r_attack"))
        {
            faceRight = true;
            showAttackEffect();
        }
        else if (currentArmature.Equals("l_attack"))
        {
            faceRight = false;
            showAttackEffect();
        }
        else if (currentArmature.Equals("r_skill"))
        {
            faceRight = true;
            showSkillEffect();
        }
        else if (currentArmature.Equals("l_skill"))
        {
            faceRight = false;
            showSkillEffect();
        }

        (armatures[i].Display as UnityArmatureDisplay).Display.SetActive(true);
        // Looping clips are given 0 as the final argument and one-shot clips NaN; one-shot clips
        // finish, and that lets AnimationListener see IsComplete and move the state machine on.
        armatures[i].Animation.GotoAndPlay(armatureNames[i],
                        -1f, -1f, isLoop ? 0 : float.NaN);
        // Keeps a handle on the shown display so the walking code in Update can move it without
        // looking it up again.
        npcTransform = (armatures[i].Display as UnityArmatureDisplay).Display.transform;
        npcTransform.position = npcPosition;

    }

    /// <summary>
    /// 转变为站立
    /// </summary>
    private void changeToStand()
    {
        if (faceRight)
        {
            changeBehavior(oldOne, 6, true);
        }

        else
        {
            changeBehavior(oldOne, 0, true);
        }
    }

    /// <summary>
    /// The order matters: the end-of-clip handling and the distance logic can change
    /// currentArmature before the walk check reads it in the same frame.
    /// </summary>
    void Update()
    {
        if (GameSceneManager.gameState != GameState.Playing || !isActive)
        {
            return;
        }

        // Once the player's health reaches 0, the boss only tries to return to standing and skips
        // all further behaviour.
        if (Singleton<GameSceneManager>.Instance.angleManager.health <= 0)
        {
            switchState(0);
            return;
        }

        if (Singleton<GameSceneManager>.Instance.pauseTime)
        {
            return;
        }

        //监听动作播完事件
        AnimationListener();

        //监听当前距离和检测碰撞，实现和地图的交互
        npcBehaviorControl();

        //监听读帧事件
        attackAngleListener();

        //控制npc行走速度
        if (currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
        {
            // Example: WalkSpeed 5 gives walkSpeed 0.05, which moves 0.05 × 40 = 2 units per
            // second at any frame rate.
            npcPosition += new Vector3(walkSpeed * Time.deltaTime * 40, 0f, 0f);
            transform.position = npcPosition;
            npcTransform.position = npcPosition;
        }

        if (changeEffect)
        {
            changeEffect = false;

            // A "change" frame during a skill fires the skill effect again 12.22 units ahead of
            // the boss, with faceRight briefly flipped so the copy is mirrored, then put back.
            if (currentArmature.Equals("l_skill"))
            {
                faceRight = true;
                PlaySkillOnce(1, new Vector3(npcPosition.x - 12.22f, npcPosition.y, -5f));
                faceRight = false;
            }
            else if (currentArmature.Equals("r_skill"))
            {
                faceRight = false;
                PlaySkillOnce(1, new Vector3(npcPosition.x + 12.22f, npcPosition.y, -5f));
                faceRight = true;
            }
        }
    }

    /// <summary>
    /// Applies only to the armature now shown; oldOne must no longer be -1, so call it after
    /// setNpcInfo.
    /// </summary>
    public void changeAnimationTimeScale(float timeScale)
    {
        armatures[oldOne].Animation.TimeScale = timeScale;
    }

    /// <summary>
    /// Waits one frame, then checks that the same clip is still complete before acting. One-shot
    /// attacks and skills return to standing, a finished die clip runs npcDeath, and a finished hit
    /// either kills the boss or lets it counter.
    /// </summary>
    IEnumerator dealAnimationEnd()
    {

        yield return 1;

        if (currentArmature.Equals("l_attack"))
        {
            if (armatures[2].Animation.IsComplete)
            {
                switchState(0);
            }
        }
        else if (currentArmature.Equals("r_attack"))
        {
            if (armatures[8].Animation.IsComplete)
            {
                switchState(0);
            }
        }
        else if (currentArmature.Equals("l_skill"))
        {
            if (armatures[3].Animation.IsComplete)
            {
                switchState(0);
            }
        }
        else if (currentArmature.Equals("r_skill"))
        {
            if (armatures[9].Animation.IsComplete)
            {
                switchState(0);
            }
        }
        else if (currentArmature.Equals("l_die"))
        {
            if (armatures[5].Animation.IsComplete)
            {
                npcDeath();
            }
        }
        else if (currentArmature.Equals("r_die"))
        {
            if (armatures[11].Animation.IsComplete)
            {
                npcDeath();
            }
        }
        else if (currentArmature.Equals("l_hit"))
        {
            if (armatures[4].Animation.IsComplete)
            {
                // Health can reach 0 during a hit without beHurt choosing die; this check catches
                // that case once the hit clip ends.
                if (health <= 0)
                {
                    doDie();
                }
                else if (getOffDistance() >= 0 && getOffDistance() <= offDistance)
                {
                    switchState(3);
                    countTimes[1] -= 1;
                }
                else if (getOffDistance() < 0 && getOffDistance() >= -offDistance)
                {
                    switchState(3);
                    countTimes[1] -= 1;
                }
                else
                {
                    switchState(0);
                }
            }
        }
        else if (currentArmature.Equals("r_hit"))
        {
            if (armatures[10].Animation.IsComplete)
            {
                if (health <= 0)
                {
                    doDie();
                }
                else if (getOffDistance() >= 0 && getOffDistance() <= offDistance)
                {
                    switchState(3);
                    countTimes[1] -= 1;
                }
                else if (getOffDistance() < 0 && getOffDistance() >= -offDistance)
                {
                    switchState(3);
                    countTimes[1] -= 1;
                }
                else
                {
                    switchState(0);
                }
            }
        }
    }


    /// <summary>
    /// Starts the end-of-clip check on each frame where the shown armature reports complete;
    /// dealAnimationEnd decides what that means for the current clip.
    /// </summary>
    private void AnimationListener()
    {

        if (armatures[oldOne].Animation.IsComplete)
        {
            StartCoroutine(dealAnimationEnd());
        }

    }

    //NPC死亡
    private void npcDeath()
    {
        if (!isActive)
        {
            return;
        }
        isActive = false;
        Singleton<GameSceneManager>.Instance.addScore(1000);
        if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals(1))
        {

            // Only the first matching target id is credited, at its own index.
            for (int i = 0; i < Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs.Length; i++)
            {
                if (Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs[i].Equals(thisNpc.Id))
                {
                    Singleton<GameSceneManager>.Instance.updateTaskProgress(1, i);
                    break;
                }
            }

        }
        else if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals(6))
        {

            Singleton<GameSceneManager>.Instance.updateTaskProgress(1000, 0);

        }

        if (thisNpc.DropId != 0)
        {
            dropIds = new List<int>();
            propNums = new List<int>();
            setDropPropInfo(thisNpc.DropId, dropIds, propNums);
            // Of everything setDropPropInfo rolled, only the first id becomes a visible drop, and
            // only if it is not 0.
            if (dropIds.Count > 0 && dropIds[0] != 0)
            {
                dropObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("DropObj").gameObject;
                dropObj.transform.position = new Vector3(npcPosition.x, npcPosition.y, -2f);
                dropObj.GetComponent<DropObjController>().initInfo(dropIds[0]);
            }
        }
    }

    /// <summary>
    /// Fills propIds and propNums in step. Probabilities are out of 10000. Normal drops are rolled
    /// one at a time, each with its own roll, and the first success stops the loop. Each mutex
    /// group then gets one roll against cumulative odds: for a group of 2000 and 3000, a roll of
    /// 1500 picks the first entry, 4000 the second, and 6000 nothing.
    /// </summary>
    private void setDropPropInfo(int id, List<int> propIds, List<int> propNums)
    {
        DropPropInfo dropPropInfo = ReadConfigureInfo.ReadDropInfo(id);
        for (int i = 0; i < dropPropInfo.NormalDrops.Length; i++)
        {
            int roll = Random.Range(0, 10000);
            if (roll < dropPropInfo.NormalDrops[i].DropProbability)
            {
                propIds.Add(dropPropInfo.NormalDrops[i].Id);
                propNums.Add(dropPropInfo.NormalDrops[i].DropNum);
                break;
            }
        }
        for (int j = 0; j < dropPropInfo.MutexPorps.Count; j++)
        {
            int roll = Random.Range(0, 10000);
            int probabilityAdd = 0;
            for (int i = 0; i < dropPropInfo.MutexPorps[j].Length; i++)
            {
                probabilityAdd += dropPropInfo.MutexPorps[j][i].DropProbability;
                if (roll < probabilityAdd)
                {
                    propIds.Add(dropPropInfo.MutexPorps[j][i].Id);
                    propNums.Add(dropPropInfo.MutexPorps[j][i].DropNum);
                    break;
                }
            }

        }
    }

    /// <summary>
    /// getOffDistance is positive when the boss is to the right of the player, so the boss faces
    /// left. Out of reach and idle or walking, it requests state 6 to walk toward the player; in
    /// reach, it strikes after a timer of atkTime plus the current skill's CDTime.
    /// </summary>
    private void npcBehaviorControl()
    {

        if (getOffDistance() >= 0)
        {
            faceRight = false;
            if (getOffDistance() > offDistance)
            {
                if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand")
                || currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
                {
                    switchState(6);
                }
            }
            else
            {
                if (!hasHit)
                {
                    //你要是再走过来的时候就打你
                    switchToHit();
                }
                else
                {
                    if (lastAttackTime < atkTime + skillInfo.CDTime)
                    {
                        // The timer advances only while the player stays in reach; it is not reset
                        // when the player leaves.
                        lastAttackTime += Time.deltaTime;
                    }
                    else
                    {
                        lastAttackTime = 0f;
                        switchToHit();
                    }
                }
            }
        }
        else if (getOffDistance() < 0)
        {

            faceRight = true;
            if (getOffDistance() < -offDistance)
            {
                if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand")
                || currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
                {
                    switchState(6);
                }
            }
            else
            {
                if (!hasHit)
                {
                    //你要是再走过来的时候就打你
                    switchToHit();
                }
                else
                {
                    if (lastAttackTime < atkTime + skillInfo.CDTime)
                    {
                        lastAttackTime += Time.deltaTime;
                    }
                    else
                    {
                        lastAttackTime = 0f;
                        switchToHit();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the attack and skill quotas from the boss phase. Example: totalHealth 100 has
    /// remainder 2, so it rounds down to 98; the thresholds become 84, 56 and 28, so health 60 uses
    /// Step2 and health 20 uses Step4.
    /// </summary>
    private void getHealthLevel()
    {
        if (totalHealth % 7 != 0)
        {
            if (totalHealth % 7 > 3)
            {
                totalHealth = (totalHealth / 7 + 1) * 7;
            }
            else
            {
                totalHealth = (totalHealth / 7) * 7;
            }
        }

        // Division by 7.0 keeps the thresholds fractional even though totalHealth is an int.
        if (health >= (float)(totalHealth / 7.0) * 6f)
        {
            attackTimes[0] = bossAiInfo.Step1[0];
            attackTimes[1] = bossAiInfo.Step1[1];
        }
        else if (health >= (float)(totalHealth / 7.0) * 4f)
        {
            attackTimes[0] = bossAiInfo.Step2[0];
            attackTimes[1] = bossAiInfo.Step2[1];
        }
        else if (health >= (float)(totalHealth / 7.0) * 2f)
        {
            attackTimes[0] = bossAiInfo.Step3[0];
            attackTimes[1] = bossAiInfo.Step3[1];
        }
        else
        {
            attackTimes[0] = bossAiInfo.Step4[0];
            attackTimes[1] = bossAiInfo.Step4[1];
        }
    }

    /// <summary>
    /// Runs attackTimes[0] normal attacks, then attackTimes[1] skills, then starts again. Example:
    /// quotas {2,1} give attack, attack, skill, and the skill's own increment makes the counts
    /// equal, so they reset at once.
    /// </summary>
    private void switchToHit()
    {
        getHealthLevel();
        if (countTimes[0] < attackTimes[0])
        {
            switchState(2);
        }
        else
        {
            if (countTimes[1] < attackTimes[1])
            {
                switchState(3);
                // doSkill has already raised countTimes[1] when switchState accepts the request;
                // if the request was refused the count is unchanged and no reset happens.
                if (countTimes[1] == attackTimes[1])
                {
                    countTimes[0] = 0;
                    countTimes[1] = 0;
                }
            }
            else
            {
                //本阶段没有技能或次数已超出: 重新计数
                countTimes[0] = 0;
                countTimes[1] = 0;
            }
        }
    }

    /// <summary>
    /// Signed x gap to the player: positive when the boss is on the right, negative when it is on
    /// the left.
    /// </summary>
    private float getOffDistance()
    {
        return npcPosition.x - AngleManager.anglePosition.x;
    }

    private void showAttackEffect()
    {

        // This one boss offsets its attack effect 0.73 units toward the side it faces and places
        // it at z 3; the others centre it on the boss at z -5.
        if (thisNpc.ResPath.Equals("boss_30007"))
        {
            if (faceRight)
            {
                PlaySkillOnce(0, new Vector3(transform.position.x + 0.73f, npcPosition.y, 3));
            }
            else
            {
                PlaySkillOnce(0, new Vector3(transform.position.x - 0.73f, npcPosition.y, 3));
            }

        }
        else
        {
            PlaySkillOnce(0, new Vector3(transform.position.x, npcPosition.y, -5f));
        }

    }

    /// <summary>
    /// Restarts every particle system and legacy Animation under the chosen effect, including
    /// inactive children, as a single non-looping play, then mirrors and moves the effect.
    /// faceRight must already be set, because it decides the rotation.
    /// </summary>
    public void PlaySkillOnce(int i, Vector3 startPos)
    {
        ParticleSystem[] particleSystems = effects[i].GetComponentsInChildren<ParticleSystem>(true);
        for (int j = 0; j < particleSystems.Length; j++)
        {
            particleSystems[j].loop = false;
            particleSystems[j].Play();
        }
        Animation[] animations = effects[i].GetComponentsInChildren<Animation>(true);
        for (int j = 0; j < animations.Length; j++)
        {
            animations[j].wrapMode = WrapMode.Once;
            animations[j].Play();
        }
        effectTransform = effects[i].transform;
        if (faceRight)
        {
            effectTransform.localEulerAngles = rightEulerAngles;
        }
        else
        {
            effectTransform.localEulerAngles = Vector3.zero;
        }
        effectTransform.position = startPos;
    }

    /// <summary>
    /// Plays the boss's own skill sound, chosen by resource path, then fires the skill effect at
    /// the boss.
    /// </summary>
    private void showSkillEffect()
    {

        if (thisNpc.ResPath.Equals("boss_30001"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(33));
        }
        else if (thisNpc.ResPath.Equals("boss_30005"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(34));
        }
        else if (thisNpc.ResPath.Equals("boss_30007"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(35));
        }
        else if (thisNpc.ResPath.Equals("boss_30009"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(36));
        }
        else if (thisNpc.ResPath.Equals("boss_30010"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(37));
        }

        PlaySkillOnce(1, new Vector3(npcPosition.x, npcPosition.y, -5f));
    }

    //伤害角色
    private void attackAngleListener()
    {
        if (attack_Type.Equals(0))
        {
            return;
        }
        else
        {
            attack_Type = 0;
            int chance = Random.Range(1, 100);

            //情况A，角色侧身躲闪
            if (chance < (AngleInfo.Angle.Sidestep / 100))
            {

                shanBiObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("ShanBiPre").gameObject;
                shanBiObj.transform.position = new Vector3(AngleManager.anglePosition.x, -0.6f, 0f);

            }
            else//情况B，角色受到打击
            {
                int damage = 0;
                int roll = Random.Range(9, 12);
                // Example: AttackLevel 50 and player ProtectLevel 25 give 50 − 10 = 40; with
                // HurtRatio 1.5 and roll 10, damage is 60, or 36 when the player's Effective
                // reaches the level's FightValue. If the attack level does not pass the threshold,
                // the player takes 1.
                if (thisNpc.AttackLevel > AngleInfo.Angle.ProtectLevel / 2.5f + 1)
                {
                    if (AngleInfo.Angle.Effective >= Singleton<GameSceneManager>.Instance.currentLevelInfo.FightValue)
                    {
                        damage = (int)((thisNpc.AttackLevel - AngleInfo.Angle.ProtectLevel / 2.5f) * skillInfo.HurtRatio * roll / 10 * 0.6f);
                    }
                    else
                    {
                        damage = (int)((thisNpc.AttackLevel - AngleInfo.Angle.ProtectLevel / 2.5f) * skillInfo.HurtRatio * roll / 10);
                    }

                }
                else //保护等级越高，受到的伤害越少
                {
                    damage = 1;
                }
                roll = Random.Range(0, 100);
                // Crit is scaled down by 100 and compared with a roll of 0 to 99; a crit doubles
                // the damage before it is applied.
                if (roll < (thisNpc.Crit / 100)) //怪物进行暴击判定
                {
                    damage *= 2;
                    Singleton<GameSceneManager>.Instance.angleManager.setHurtValue(damage);
                }
                else
                {
                    Singleton<GameSceneManager>.Instance.angleManager.setHurtValue(damage);

                }
            }
        }
    }

    //被攻击
    public void beHurt(SkillInfo skill)
    {
        if (!isActive)
        {
            return;
        }
        if (thisNpc.ResPath.Equals("boss_30001") || thisNpc.ResPath.Equals("boss_30005"))
        {
            if (currentArmature.Equals("l_skill") || currentArmature.Equals("r_skill"))
            {
                return;
            }
        }

        attackSkill = skill;
        //表示躲闪 在此创建躲闪平台
        int chance = Random.Range(0, 100);

        if (chance < (thisNpc.Sidestep / 100))
        {
            shanBiObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("ShanBiPre").gameObject;
            shanBiObj.transform.position = new Vector3(npcPosition.x, -0.6f, 0f);
        }
        else//表示受到真正伤害
        {
            showHit();
            // showHit has already lowered health, so this check sees the damage from the current
            // hit.
            if (health <= 0)
            {
                switchState(5);
            }
            else
            {
                if (thisNpc.ResPath.Equals("boss_30001"))
                {
                    SoundManager.getInstance().Play(SoundInfo.getMusicName(28));
                }
                else if (thisNpc.ResPath.Equals("boss_30005"))
                {
                    SoundManager.getInstance().Play(SoundInfo.getMusicName(29));
                }
                else if (thisNpc.ResPath.Equals("boss_30007"))
                {
                    SoundManager.getInstance().Play(SoundInfo.getMusicName(30));
                }
                else if (thisNpc.ResPath.Equals("boss_30009"))
                {
                    SoundManager.getInstance().Play(SoundInfo.getMusicName(31));
                }
                else if (thisNpc.ResPath.Equals("boss_30010"))
                {
                    SoundManager.getInstance().Play(SoundInfo.getMusicName(32));
                }
                switchState(4);
            }
        }
    }

    /// <summary>
    /// Counts the hit toward the shared combo, computes the damage, subtracts it from health with
    /// the matching popup or gold drops, clamps health at 0 and updates the boss health bar.
    /// </summary>
    private void showHit()
    {
        //NPC连击记录
        if (NPCDispense.DH_start)
        {
            NPCDispense.DH_count++;
        }
        else
        {
            NPCDispense.DH_start = true;
            NPCDispense.DH_time = NPCDispense.DURATION_TIME;
            NPCDispense.DH_count = 1;
        }

        int damage = 0; //计算伤害值
        // Same formula as the boss's attack but mirrored, with one difference: the player deals
        // full damage when Effective is at or above FightValue, and 60% below it.
        if (AngleInfo.Angle.AttackLevel > (thisNpc.ProtectLevel / 2.5f + 1))
        {
            int roll = Random.Range(9, 12); //随机浮动系数
            if (AngleInfo.Angle.Effective >= Singleton<GameSceneManager>.Instance.currentLevelInfo.FightValue)
            {
                damage = (int)((AngleInfo.Angle.AttackLevel - thisNpc.ProtectLevel / 2.5f) * attackSkill.HurtRatio * roll / 10);
            }
            else
            {
                damage = (int)((AngleInfo.Angle.AttackLevel - thisNpc.ProtectLevel / 2.5f) * attackSkill.HurtRatio * roll / 10 * 0.6f);
            }

        }
        else
        {
            damage = 1; //最低伤害
        }
        // In gold levels there are no crits or popups; instead 1 to 2 gold pieces drop per point
        // of damage. Example: damage 3 with goldFalls 2 spawns 6 pieces, with even-indexed pieces
        // passed true and odd ones false.
        if (PlayerPrefs.HasKey("IsGoldLevel") && PlayerPrefs.GetInt("IsGoldLevel") > 0)
        {
            health -= damage;
            int goldFalls = Random.Range(1, 3);
            for (int j = 0; j < goldFalls * damage; j++)
            {

                Singleton<GamePrefabPoolManager>.Instance.addPool("BossDropGold");
                GameObject dropGold = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("BossDropGold").gameObject;
                dropGold.transform.position = new Vector3(npcPosition.x, -1, 21);
                dropGold.GetComponent<BossDropGold>().initInfo(j % 2 > 0 ? false : true);
            }
        }
        else
        {
            int roll = Random.Range(0, 100); //是否进行暴击

            // Crits double the damage, advance type-9 tasks and show the crit number; normal hits
            // advance type-8 tasks and show the plain number.
            if (roll < (AngleInfo.Angle.Crit / 100))
            {
                damage *= 2;
                health -= damage;
                if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals(9))
                {

                    Singleton<GameSceneManager>.Instance.updateTaskProgress(1, 0);

                }
                baojiNpc = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("BaojiPre").gameObject;
                baojiNpc.transform.position = new Vector3(npcPosition.x, -0.6f, -2f);

                baojiNpc.GetComponent<BaojiNumPre>().drawNum(damage, -0.6f, Singleton<GameSceneManager>.Instance.npcDispense.critNums);
            }
            else
            {
                health -= damage;
                if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals(8))
                {

                    Singleton<GameSceneManager>.Instance.updateTaskProgress(1, 0);

                }

                hurtNpc = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("HurtNumPre").gameObject;
                hurtNpc.transform.position = new Vector3(npcPosition.x, 0f, -2f);
                hitScript = hurtNpc.GetComponent<HurtNum>();
                hitScript.drawNum(damage, 0f, Singleton<GameSceneManager>.Instance.npcDispense.hurtNums);
            }
        }

        // Clamped so the health bar never receives a negative value.
        if (health < 0)
        {
            health = 0;
        }

        Singleton<GameSceneManager>.Instance.topManager.setBossInfo(health);
    }

    /// <summary>
    /// Loads the second configured skill (SkillIds[1]) as the active one, counts it toward the
    /// phase quota, stops moving and plays the one-shot skill clip for the current facing.
    /// </summary>
    private void doSkill()
    {
        hasHit = true;
        skillInfo = ReadConfigureInfo.ReadSkillInfo(thisNpc.SkillIds[1]);
        countTimes[1] += 1;
        walkSpeed = 0f;
        if (!faceRight)
        {
            changeBehavior(oldOne, 3, false);
        }
        else
        {
            changeBehavior(oldOne, 9, false);
        }
    }

    /// <summary>
    /// Loads SkillIds[0] as the active skill, plays the boss's attack sound, counts the attack,
    /// stops moving and plays the one-shot attack clip for the current facing.
    /// </summary>
    private void doAttack()
    {

        hasHit = true;
        skillInfo = ReadConfigureInfo.ReadSkillInfo(thisNpc.SkillIds[0]);

        if (thisNpc.ResPath.Equals("boss_30001"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(23));
        }
        else if (thisNpc.ResPath.Equals("boss_30005"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(24));
        }
        else if (thisNpc.ResPath.Equals("boss_30007"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(25));
        }
        else if (thisNpc.ResPath.Equals("boss_30009"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(26));
        }
        else if (thisNpc.ResPath.Equals("boss_30010"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName(27));
        }

        countTimes[0] += 1;
        walkSpeed = 0f;
        if (!faceRight)
        {
            changeBehavior(oldOne, 2, false);
        }
        else
        {
            changeBehavior(oldOne, 8, false);
        }
    }

    /// <summary>
    /// Knocks the boss 0.08 units in the direction the player faces, then plays the one-shot hit
    /// clip; npcPosition reaches the display through play.
    /// </summary>
    private void doHit()
    {
        walkSpeed = 0f;
        if (AngleManager.faceRight)
        {
            npcPosition += new Vector3(0.08f, 0f, 0f);
        }
        else
        {
            npcPosition -= new Vector3(0.08f, 0f, 0f);
        }
        if (!faceRight)
        {
            changeBehavior(oldOne, 4, false);
        }
        else
        {
            changeBehavior(oldOne, 10, false);
        }

    }

    /// <summary>
    /// Plays the one-shot die clip; once it completes, dealAnimationEnd calls npcDeath.
    /// </summary>
    private void doDie()
    {
        walkSpeed = 0f;
        if (!faceRight)
        {
            changeBehavior(oldOne, 5, false);
        }
        else
        {
            changeBehavior(oldOne, 11, false);
        }
    }

    /// <summary>
    /// Sets the speed sign from facing, positive to the right, and loops the matching walk clip.
    /// </summary>
    private void doWalk()
    {
        if (faceRight)
        {
            walkSpeed = thisNpc.WalkSpeed / 100f;
            changeBehavior(oldOne, 7, true);
        }
        else
        {
            walkSpeed = -thisNpc.WalkSpeed / 100f;
            changeBehavior(oldOne, 1, true);
        }
    }

    private void doStand()
    {
        walkSpeed = 0f;

        if (faceRight)
        {
            changeBehavior(oldOne, 6, true);
        }

        else
        {
            changeBehavior(oldOne, 0, true);
        }
    }

    /// <summary>
    /// Walks toward the current facing, but does nothing if that walk clip is already playing, so
    /// the loop is not restarted every frame.
    /// </summary>
    private void changeDirection()
    {
        if (!faceRight)
        {
            if (currentArmature != "l_walk")
            {
                walkSpeed = -thisNpc.WalkSpeed / 100f;
                changeBehavior(oldOne, 1, true);
            }
        }
        else
        {
            if (currentArmature != "r_walk")
            {
                walkSpeed = thisNpc.WalkSpeed / 100f;
                changeBehavior(oldOne, 7, true);
            }
        }
    }

    /// <summary>
    /// State codes: 0 stand, 1 walk, 2 attack, 3 skill, 4 hit, 5 die, 6 turn-and-walk. Attack and
    /// skill clips can only go to stand, walk or die; any clip not listed, such as die, refuses
    /// every request, so a dying boss cannot be interrupted.
    /// </summary>
    private void switchState(int requestState)
    {
        if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand"))
        {
            if (requestState != 1 && requestState != 2 && requestState != 3 && requestState != 4 && requestState != 5 && requestState != 6)
            {
                return;
            }
        }
        else if (currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
        {
            if (requestState != 0 && requestState != 2 && requestState != 3 && requestState != 4 && requestState != 5 && requestState != 6)
            {
                return;
            }
        }
        else if (currentArmature.Equals("l_attack") || currentArmature.Equals("r_attack"))
        {
            if (requestState != 0 && requestState != 1 && requestState != 5)
            {
                return;
            }
        }
        else if (currentArmature.Equals("l_skill") || currentArmature.Equals("r_skill"))
        {
            if (requestState != 0 && requestState != 1 && requestState != 5)
            {
                return;
            }
        }
        else if (currentArmature.Equals("l_hit") || currentArmature.Equals("r_hit"))
        {
            if (requestState != 0 && requestState != 1 && requestState != 3 && requestState != 4 && requestState != 5)
            {
                return;
            }
        }
        else
        {
            return;
        }
        if (requestState.Equals(0))
        {
            doStand();
        }
        else if (requestState.Equals(1))
        {
            doWalk();
        }
        else if (requestState.Equals(2))
        {
            doAttack();
        }
        else if (requestState.Equals(3))
        {
            doSkill();
        }
        else if (requestState.Equals(4))
        {
            doHit();
        }
        else if (requestState.Equals(5))
        {
            doDie();
        }
        else if (requestState.Equals(6))
        {
            changeDirection();
        }

    }
}
