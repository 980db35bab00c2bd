/*
 * Runs a player-controlled character built from DragonBones armatures, one per action and facing.
 * Only the active armature is shown, and a small state machine moves between them based on
 * touch_request and dic_request. A caller runs initInfo, starts an animation, and then calls
 * AngleUpdate each frame. That update counts down cooldowns, handles input, keeps effects on the
 * character, reacts to finished animations and applies queued damage. Animation frame labels reach
 * the static frameListener, which sends hits to NPCDispense and writes move values into
 * GameBgLayerManager. Energy, skill slots and cooldowns are passed to GameSceneManager and its top
 * bar, and several static fields are shared with other scripts.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
using Com.Viperstudio.Events;
using Event = Com.Viperstudio.Events.Event;
using System.Collections.Generic;
using DragonBones.Events;
using DragonBones.Display;

/// <summary>
/// 天使角色脚本
/// </summary>
public class AngleManager : MonoBehaviour {

    /// <summary>
    /// 默认行走间距
    /// </summary>
    public const float DEFAULT_WALK_SPACE = 3.5f;

    #region 特效游戏物体
    /// <summary>
    /// 有持续时间的特效
    /// </summary>
    public GameObject[] skillEffects;
    /// <summary>
    /// 攻击时的特效
    /// </summary>
    public GameObject[] attackEffects = new GameObject[6];
    /// <summary>
    /// 其他特效
    /// </summary>
    public GameObject[] otherEffects = new GameObject[4];
    #endregion

    #region 2技能的bool和类对象
    /// <summary>
    /// 2技能的特效Armature
    /// </summary>
    private Armature skill2armature;
    /// <summary>
    /// 2技能特效游戏物体
    /// </summary>
    private GameObject skill2;
    /// <summary>
    /// 2技能是否可以移动的开关
    /// </summary>
    public static bool skill2_2_move = false;
    /// <summary>
    /// 2技能的移动距离
    /// </summary>
    public static float skill2_2_moveDistance = 0f;
    #endregion

    #region 骨骼动画对象和名称
    /// <summary>
    /// 骨骼动画对象们
    /// </summary>
    private Armature[] armatures;
    /// <summary>
    /// 骨骼动画名称们
    /// </summary>
    private string[] armatureNames;
    /// <summary>
    /// 当前的骨骼动画名称
    /// </summary>
    private string currentArmature;
    #endregion

    #region 骨骼动画帧事件
    /// <summary>
    /// 监听骨骼动画帧事件
    /// </summary>
    EventDispatcher.EventHandler eventHandler = new EventDispatcher.EventHandler(frameListener);
    /// <summary>
    /// 监听2技能帧事件
    /// </summary>
    EventDispatcher.EventHandler skill2EventHandler = new EventDispatcher.EventHandler(skill2Listener);
    #endregion

    #region 技能、精灵的信息
    /// <summary>
    /// 精灵的所有技能信息
    /// </summary>
    public static SkillInfo[] angleSkillInfos = new SkillInfo[15];
    /// <summary>
    /// 当前能用的技能Id
    /// </summary>
    private int[] canUseSkill = new int[] { 1, 4, 7 };
    /// <summary>
    /// 精灵的血量
    /// </summary>
    public int health = 0;
    /// <summary>
    /// 精灵的能量
    /// </summary>
    public int energy = 0;
    /// <summary>
    /// 精灵受伤的伤害值（受伤时，这个值的大小为敌方的攻击力）
    /// </summary>
    private int hurtValue = 0;
    /// <summary>
    /// 精灵的伤害方式
    /// </summary>
    public static SKillType skill_type = SKillType.hit;
    /// <summary>
    /// 精灵所站的位置
    /// </summary>
    public static Vector3 anglePosition;
    #endregion

    #region 和其他控制类的交互
    #region Common
    /// <summary>
    /// 当前的特殊技能Id(基本没有什么用，都是暂时的变量,因为要传两个参数，一个新的值，一个旧的值)
    /// </summary>
    public int spcailSkillId = 0;
    #endregion

    #region UI Common
    /// <summary>
    /// 精灵是否朝右
    /// </summary>
    public static bool faceRight = true;
    /// <summary>
    /// 攻击的请求
    /// </summary>
    private int Attack_Request_Buffer = 0;
    /// <summary>
    /// 技能的命中次数
    /// </summary>
    private static int skillCount = 0;
    #endregion

    #region Control Common
    /// <summary>
    /// 按钮的请求
    /// </summary>
    public int touch_request = -1;
    /// <summary>
    /// 摇杆的请求
    /// </summary>
    public int dic_request = -1;
    #endregion
    #endregion

    #region 移动，特效，攻击方向等变量
    /// <summary>
    /// 精灵的transform组件
    /// </summary>
    private Transform angelTransform;
    /// <summary>
    /// 特效的transform组件
    /// </summary>
    private Transform effectTransform;
    /// <summary>
    /// 最后朝什么方向攻击前 技能的朝向
    /// </summary>
    private static bool skillFaceRight = true;
    /// <summary>
    /// 精灵朝右时，特效的旋转值
    /// </summary>
    private Vector3 rightAngles = new Vector3(0, 180f, 0);
    /// <summary>
    /// 旧动画的序号
    /// </summary>
    private int oldOne = -1;
    #endregion

    #region CD相关变量
    /// <summary>
    /// 攻击cd时间
    /// </summary>
    float attackCDTime = 0f;
    /// <summary>
    /// 受伤cd
    /// </summary>
    float hitCDTime = 0f;
    #endregion

    #region 技能相关变量
    /// <summary>
    /// 下一步的连击动作
    /// </summary>
    public int finalAttackId = 0;
    /// <summary>
    /// 当前的触发连击的技能Id(1,2,3,4,5,6)
    /// </summary>
    private int currentAttackId;
    /// <summary>
    /// 当前的技能Id(0-启用绝招无技能释放)
    /// </summary>
    private int currentSkillNum = 0;
    /// <summary>
    /// 是否开始cd
    /// </summary>
    bool startCD = false;
    /// <summary>
    /// 6技能开关
    /// </summary>
    public bool isAttack6 = false;
    /// <summary>
    /// 攻击时触屏
    /// </summary>
    public bool attackIsTouch = false;
    #endregion

    /// <summary>
    /// 初始化骨骼动画
    /// </summary>
    private void initArmature()
    {
        // The order of this list is the index scheme used throughout. Indexes 0–9 are left stand,
        // walk, hit, die and attack1–6; 10–19 are the same actions facing right; 20–26 are left
        // skills 1, 2, 4, 5, 7, 8, 9; 27–33 are the matching right skills. Hard-coded indexes in
        // AnimationListener, attackEnd and stateInputRequest depend on this order, so inserting a
        // name shifts all of them.
        armatureNames = new string[]{"l_stand", "l_walk", "l_hit", "l_die", "l_attack1", "l_attack2", "l_attack3", "l_attack4", "l_attack5", "l_attack6",
                                        "r_stand", "r_walk", "r_hit", "r_die", "r_attack1", "r_attack2", "r_attack3", "r_attack4", "r_attack5", "r_attack6",
                                        "l_skill1", "l_skill2", "l_skill4", "l_skill5", "l_skill7", "l_skill8", "l_skill9",
                                        "r_skill1", "r_skill2", "r_skill4", "r_skill5", "r_skill7", "r_skill8", "r_skill9" };
        // One armature per name is built up front, so switching actions only changes which display
        // is active.
        armatures = new Armature[armatureNames.Length];
        string armature_name = "tian_shi";
        string armature_skill_name = "tian_shi_skill";
        for (int i = 0; i < armatureNames.Length; i++)
        {
            //骨骼动画是否在技能的骨骼动画工厂内
            if (i < 20)
            {
                // Indexes below 20 (basic actions and attacks) are built from angle_factory with
                // the "tian_shi" data; skill armatures from index 20 on come from
                // angle_skill_factory with "tian_shi_skill".
                armatures[i] = GlobalManager.angle_factory.BuildArmature(armatureNames[i], null, armature_name, null, null);
            }
            else
            {
                armatures[i] = GlobalManager.angle_skill_factory.BuildArmature(armatureNames[i], null, armature_skill_name, null, null);
            }
            //给骨骼动画换翅膀
            wearWing(i);
            // Stand, hit and die armatures get no frame listener, so only walk, attack and skill
            // animations can fire hits, moves, screen shake or sounds through frameListener.
            if (armatureNames[i] != "l_stand" && armatureNames[i] != "r_stand" && armatureNames[i] != "l_hit" && armatureNames[i] != "r_hit" && armatureNames[i] != "l_die" && armatureNames[i] != "r_die")
            {
                //添加帧事件监听
                armatures[i].AddEventListener("animationFrameEvent", eventHandler);
            }
            // Each armature is added to the DragonBones world clock, which advances it, and is
            // then stopped and hidden until changeBehavior selects it.
            DragonBones.Animation.WorldClock.Clock.Add(armatures[i]);
            armatures[i].Animation.Stop();
            (armatures[i].Display as UnityArmatureDisplay).Display.SetActive(false);
        }
    }
    /// <summary>
    /// 切换到站立动作
    /// </summary>
    public void changeToStand()
    {
        // Picks the stand that matches faceRight and loops it; if that stand is already active,
        // changeBehavior does nothing.
        if (faceRight)
        {
            changeBehavior(oldOne, (int)AngleAction.angle_stand_r, true);
        }
        else
        {
            changeBehavior(oldOne, (int)AngleAction.angle_stand_l, true);
        }
    }
    /// <summary>
    /// 骨骼动画帧事件
    /// </summary>
    public static void frameListener(Event e)
    {
        // The direct cast relies on the handler being registered only for "animationFrameEvent".
        // The handler is created in a field initializer, and C# requires such a method to be
        // static, so it can only touch static state like skill_type, skillCount and
        // skillFaceRight.
        FrameEvent frameE = (FrameEvent)e;
        if (frameE.FrameLabel.Equals("attack_1"))
        {
            skill_type = SKillType.hit;
            // Each plain-attack label sets the damage style first, then reports one hit with a
            // fixed skill Id and hit count 0. attack_4 and attack_5 both report 200004, and
            // attack_6 to attack_8 all report 200005.
            doAttack(200001, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_2"))
        {
            skill_type = SKillType.hit;
            doAttack(200002, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_3"))
        {
            skill_type = SKillType.air;
            doAttack(200003, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_4"))
        {
            skill_type = SKillType.air;
            doAttack(200004, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_5"))
        {
            skill_type = SKillType.air;
            doAttack(200004, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_6"))
        {
            skill_type = SKillType.air;
            doAttack(200005, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_7"))
        {
            skill_type = SKillType.air;
            doAttack(200005, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_8"))
        {
            skill_type = SKillType.air;
            doAttack(200005, 0);
        }
        else if (frameE.FrameLabel.Equals("attack_9"))
        {
            skill_type = SKillType.fly;
            doAttack(200006, 0);
        }
        else if (frameE.FrameLabel.Equals("skill_1"))
        {
            // Multi-hit skills count hits in the shared static skillCount, which play() resets to
            // 0 when a skill animation starts. For skill_1, the first label gives 1 and a normal
            // hit. The second reaches 2, resets the count to 0 and switches to fly, so doAttack
            // receives 1 and then 0.
            skillCount++;
            if (skillCount < 2)
            {
                skill_type = SKillType.hit;
            }
            else
            {
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            // Random.Range with int arguments returns 0 to 9, so hitMove_x falls between 1.2 and
            // 1.65 in steps of 0.05.
            NPCDispense.hitMove_x = 1.2f + UnityEngine.Random.Range(0, 10) / 20f;
            doAttack(200011, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_2"))
        {
            // skill_2 follows the same pattern with four hits: counts 1 to 3 are normal hits, and
            // the fourth wraps to 0 and uses fly.
            skillCount++;
            if (skillCount < 4)
            {
                skill_type = SKillType.hit;
            }
            else
            {
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            NPCDispense.hitMove_x = 1.2f + UnityEngine.Random.Range(0, 10) / 20f;
            doAttack(200012, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_4"))
        {
            // skill_4 takes nine hits before the fly hit and does not assign
            // NPCDispense.hitMove_x.
            skillCount++;
            if (skillCount < 9)
            {
                skill_type = SKillType.hit;
            }
            else
            {
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            doAttack(200014, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_5"))
        {
            skillCount++;
            if (skillCount < 3)
            {
                skill_type = SKillType.hit;
            }
            else
            {
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            // Skills 5 and 7 set hitMove_x higher, to between 2 and 2.45.
            NPCDispense.hitMove_x = 2f + UnityEngine.Random.Range(0, 10) / 20f;
            doAttack(200015, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_7"))
        {
            skillCount++;
            if (skillCount < 5)
            {
                //多段
                skill_type = SKillType.hit;
            }
            else
            {
                //最后一段
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            NPCDispense.hitMove_x = 2f + UnityEngine.Random.Range(0, 10) / 20f;
            doAttack(200017, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_8"))
        {
            // skill_8: counts 1–6 are normal hits, and the seventh wraps to 0 and uses fly;
            // hitMove_x is not assigned.
            skillCount++;
            if (skillCount < 7)
            {
                //多段
                skill_type = SKillType.hit;
            }
            else
            {
                //最后一段
                skillCount = 0;
                skill_type = SKillType.fly;
            }
            doAttack(200018, skillCount);
        }
        else if (frameE.FrameLabel.Equals("skill_9"))
        {
            skill_type = SKillType.air;
            // skill_9 is a single air hit. It passes skillCount without changing it, which is 0
            // right after play() starts the skill.
            doAttack(200019, skillCount);
        }

        /******************挪动部分**********************/
        if (frameE.FrameLabel.Equals("move"))
        {
            // A plain "move" label only starts the timed move with move_style 2. It uses the
            // moveTime and moveDistance that play() preset for this animation.
            GameBgLayerManager.move_style = 2;
        }
        else if (frameE.FrameLabel.Equals("move_1"))
        {
            // Distances are negative when facing right, the same sign convention play() uses for
            // walk speed and skill move distances.
            GameBgLayerManager.moveTime = 0.2f;
            if (faceRight)
            {
                GameBgLayerManager.moveDistance = -1.85f;
            }
            else
            {
                GameBgLayerManager.moveDistance = 1.85f;
            }
            GameBgLayerManager.move_style = 2;
        }
        else if (frameE.FrameLabel.Equals("move_2"))
        {
            GameBgLayerManager.moveTime = 0.3f;
            if (faceRight)
            {
                GameBgLayerManager.moveDistance = -1.28f;
            }
            else
            {
                GameBgLayerManager.moveDistance = 1.28f;
            }
            GameBgLayerManager.move_style = 2;
        }
        else if (frameE.FrameLabel.Equals("moveEnd"))
        {
            // moveEnd zeroes both distance and speed in GameBgLayerManager.
            GameBgLayerManager.moveDistance = 0;
            GameBgLayerManager.moveSpeed = 0;
        }
        /**************震屏*******************/
        else if (frameE.FrameLabel.Equals("zhenping"))
        {
            Singleton<GameSceneManager>.Instance.canZhenDong = true;
        }
        /*************音乐播放*************/
        else if (frameE.FrameLabel.Equals("sound"))
        {
            SoundManager.getInstance().Play(SoundInfo.getMusicName((int)TheGameMusic.angle_attack_skill_sound));
        }
    }

    /// <summary>
    /// 是否穿翅膀
    /// </summary>
    /// <param name="i"></param>
    public void wearWing(int i)
    {
        // A missing "hasWing" key counts the same as 0. In that case the bones "zuochi" and
        // "youchi" are removed from every armature, and the attack 1–6 and skill 1, 4, 7, 8
        // armatures also lose "b_youchi" and "b_zuochi". The same key decides in showSkillEffect
        // whether skills cost energy.
        if (!PlayerPrefs.HasKey("hasWing") || PlayerPrefs.GetInt("hasWing").Equals(0))
        {
            armatures[i].RemoveBoneByName("zuochi");
            armatures[i].RemoveBoneByName("youchi");
            if (armatureNames[i].Equals("l_attack1") || armatureNames[i].Equals("r_attack1") || armatureNames[i].Equals("l_attack2") || armatureNames[i].Equals("r_attack2") || armatureNames[i].Equals("l_attack3") || armatureNames[i].Equals("r_attack3") || armatureNames[i].Equals("l_attack4") || armatureNames[i].Equals("r_attack4") || armatureNames[i].Equals("l_attack5") || armatureNames[i].Equals("r_attack5") || armatureNames[i].Equals("l_attack6") || armatureNames[i].Equals("r_attack6")
                || armatureNames[i].Equals("l_skill1") || armatureNames[i].Equals("r_skill1") || armatureNames[i].Equals("l_skill4") || armatureNames[i].Equals("r_skill4") || armatureNames[i].Equals("l_skill7") || armatureNames[i].Equals("r_skill7") || armatureNames[i].Equals("l_skill8") || armatureNames[i].Equals("r_skill8"))
            {
                armatures[i].RemoveBoneByName("b_youchi");
                armatures[i].RemoveBoneByName("b_zuochi");
            }
        }
    }

    /// <summary>
    /// 动作切换
    /// </summary>
    /// <param name="oldOne"></param>
    /// <param name="newOne"></param>
    /// <param name="isLoop"></param>
    private void changeBehavior(int oldOne, int newOne, bool isLoop)
    {
        // Asking for the armature that is already active does nothing, so a request repeated every
        // frame (walk, stand) does not restart it. The parameter hides the field of the same name;
        // callers pass the field.
        if (oldOne.Equals(newOne))
        {
            return;
        }
        #region 停止旧动作
        // -1 means no armature has been shown yet, as on the first call.
        if (oldOne != -1)
        {
            armatures[oldOne].Animation.Stop();
            (armatures[oldOne].Display as UnityArmatureDisplay).Display.SetActive(false);
        }
        #endregion
        (armatures[newOne].Display as UnityArmatureDisplay).Display.SetActive(true);
        // The field is updated before play(), so later calls such as changeAnimationTimeScale and
        // attackEnd act on the new armature.
        this.oldOne = newOne;
        play(newOne, isLoop);
    }

    /// <summary>
    /// 动画播放
    /// </summary>
    /// <param name="i"></param>
    /// <param name="isLoop"></param>
    private void play(int i, bool isLoop)
    {
        // isAttack6 is true only while the sixth combo attack is playing; attackEnd clears it
        // again when that attack finishes.
        if (i.Equals((int)AngleAction.angle_atk_6_l) || i.Equals((int)AngleAction.angle_atk_6_r))
        {
            isAttack6 = true;
        }
        else
        {
            isAttack6 = false;
        }
        // Restarts the animation from the beginning. The play-times argument is 0 for looping
        // actions and NaN otherwise.
        armatures[i].Animation.GotoAndPlay(armatureNames[i], -1, -1, isLoop ? 0 : float.NaN, 0, null, "sameLayerAndGroup", true, true, true);
        // angelTransform now points at the active armature's display, and AngleUpdate moves it to
        // anglePosition every frame.
        angelTransform = (armatures[i].Display as UnityArmatureDisplay).Display.transform;
        angelTransform.position = anglePosition;
        currentArmature = armatureNames[i];

        //如果是普通攻击和基础动作
        if (i < 20)
        {
            // Basic actions and attacks clear currentSkillNum, so updateEffectsPosition stops
            // making effects follow a skill.
            currentSkillNum = 0;
            // A left attack stores skillFaceRight = false for the hits that this animation will
            // send through the static doAttack. It also stops walking motion and plays the
            // matching attack effect.
            if (currentArmature.Equals("l_attack1") || currentArmature.Equals("l_attack2") || currentArmature.Equals("l_attack3") || currentArmature.Equals("l_attack4") || currentArmature.Equals("l_attack5") || currentArmature.Equals("l_attack6"))
            {
                skillFaceRight = false;
                GameBgLayerManager.moveSpeed = 0;
                showAttackEffect(currentArmature);
                //如果是6段攻击
                if (currentArmature.Equals("l_attack6") || currentArmature.Equals("r_attack6"))
                {
                    // The sixth attack presets a 0.3-unit move over 0.15 s. Only moveTime and
                    // moveDistance are set here, not move_style.
                    GameBgLayerManager.moveTime = 0.15f;
                    if (faceRight)
                    {
                        GameBgLayerManager.moveDistance = -0.3f;
                    }
                    else
                    {
                        GameBgLayerManager.moveDistance = 0.3f;
                    }
                }
            }
            else if (currentArmature.Equals("r_attack1") || currentArmature.Equals("r_attack2") || currentArmature.Equals("r_attack3") || currentArmature.Equals("r_attack4") || currentArmature.Equals("r_attack5") || currentArmature.Equals("r_attack6"))
            {
                skillFaceRight = true;
                showAttackEffect(currentArmature);
                GameBgLayerManager.moveSpeed = 0;
                //如果是6段攻击
                if (currentArmature.Equals("l_attack6") || currentArmature.Equals("r_attack6"))
                {
                    GameBgLayerManager.moveTime = 0.15f;
                    if (faceRight)
                    {
                        GameBgLayerManager.moveDistance = -0.3f;
                    }
                    else
                    {
                        GameBgLayerManager.moveDistance = 0.3f;
                    }
                }
            }
            else if (currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
            {
                // Walking uses continuous motion (move_style 1) at DEFAULT_WALK_SPACE, negative
                // when facing right, and shows the looping walk effect (other effect 1).
                GameBgLayerManager.move_style = 1;
                if (faceRight)
                {
                    GameBgLayerManager.moveSpeed = -DEFAULT_WALK_SPACE;
                }
                else
                {
                    GameBgLayerManager.moveSpeed = DEFAULT_WALK_SPACE;
                }
                showOtherEffect(1);
            }
            else if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand"))
            {
                // Stand, hit and die each stop background motion and show other effects 0, 2 and 3
                // respectively.
                GameBgLayerManager.moveSpeed = 0;
                showOtherEffect(0);
            }
            else if (currentArmature.Equals("l_hit") || currentArmature.Equals("r_hit"))
            {
                GameBgLayerManager.moveSpeed = 0;
                showOtherEffect(2);
            }
            else if (currentArmature.Equals("l_die") || currentArmature.Equals("r_die"))
            {
                GameBgLayerManager.moveSpeed = 0;
                showOtherEffect(3);
            }
        }
        else
        {
            /**************************该方向的技能***********************************/
            if (currentArmature.Equals("l_skill1") || currentArmature.Equals("l_skill2") || currentArmature.Equals("l_skill4") || currentArmature.Equals("l_skill5") || currentArmature.Equals("l_skill7") || currentArmature.Equals("l_skill8") || currentArmature.Equals("l_skill9"))
            {
                // Starting a skill stores its facing for doAttack and resets the shared hit
                // counter, so multi-hit counts start again from 0.
                skillFaceRight = false;
                skillCount = 0;
            }
            if (currentArmature.Equals("r_skill1") || currentArmature.Equals("r_skill2") || currentArmature.Equals("r_skill4") || currentArmature.Equals("r_skill5") || currentArmature.Equals("r_skill7") || currentArmature.Equals("r_skill8") || currentArmature.Equals("r_skill9"))
            {
                skillFaceRight = true;
                skillCount = 0;
            }
            /**************************技能移动预置参数***********************************/
            if (currentArmature.Equals("r_skill1") || currentArmature.Equals("l_skill1"))
            {
                // Skill move presets are stored now and used when the skill's "move" frame label
                // sets move_style 2. Skill 1 moves 7 units in 0.5 s, skill 2 9 in 0.8 s, skill 7
                // 3.5 in 0.9 s and skill 8 1.37 in 1.1 s. The sign follows faceRight.
                GameBgLayerManager.moveTime = 0.5f;
                if (faceRight)
                {
                    GameBgLayerManager.moveDistance = -7f;
                }
                else
                {
                    GameBgLayerManager.moveDistance = 7f;
                }
            }
            else if (currentArmature.Equals("r_skill2") || currentArmature.Equals("l_skill2"))
            {
                // Skill 2 also spawns a separate follow-up armature before its move values are
                // set.
                playSkill2();
                GameBgLayerManager.moveTime = 0.8f;
                if (faceRight)
                {
                    GameBgLayerManager.moveDistance = -9f;
                }
                else
                {
                    GameBgLayerManager.moveDistance = 9f;
                }
            }
            else if (currentArmature.Equals("r_skill7") || currentArmature.Equals("l_skill7"))
            {
                GameBgLayerManager.moveTime = 0.9f;
                if (faceRight)
                {
                    GameBgLayerManager.moveDistance = -DEFAULT_WALK_SPACE;
                }
                else
                {
                    GameBgLayerManager.moveDistance = DEFAULT_WALK_SPACE;
                }
            }
            else if (currentArmature.Equals("r_skill8") || currentArmature.Equals("l_skill8"))
            {
                GameBgLayerManager.moveTime = 1.1f;
                if (faceRight)
                {
                    GameBgLayerManager.moveDistance = -1.37f;
                }
                else
                {
                    GameBgLayerManager.moveDistance = 1.37f;
                }
            }
            else
            {
                // Skills 4, 5 and 9 get no move preset; only the walk speed is cleared.
                GameBgLayerManager.moveSpeed = 0;
            }
            // showSkillEffect has to run before dealSkillCD. It sets currentSkillNum, which
            // dealSkillCD uses to choose the cooldown entry and the next skill slots.
            showSkillEffect(currentArmature);
            dealSkillCD();
        }

    }

    /// <summary>
    /// 播放2技能
    /// </summary>
    private void playSkill2()
    {
        // The follow-up's facing is fixed when it is built; both branches overwrite the initial
        // name.
        string armatureName = "r_skill2_2";
        if (faceRight)
        {
            armatureName = "r_skill2_2";
        }
        else
        {
            armatureName = "l_skill2_2";
        }
        string armature_skill_name = "tian_shi_skill";
        // A new armature and GameObject are built each time skill 2 starts; skillEnd destroys the
        // display and removes the armature from the world clock.
        skill2armature = GlobalManager.angle_skill_factory.BuildArmature(armatureName, null, armature_skill_name, null, null);
        skill2 = (skill2armature.Display as UnityArmatureDisplay).Display;
        skill2.name = "angle_skill2_2";
        skill2.transform.position = anglePosition + new Vector3(0,0,1f);
        // The follow-up is placed one unit further back on z than anglePosition, advanced once,
        // added to the world clock and played from the start.
        skill2armature.AdvanceTime(1f);
        DragonBones.Animation.WorldClock.Clock.Add(skill2armature);
        skill2armature.Animation.GotoAndPlay(armatureName, -1, -1, float.NaN, 0, null, "sameLayerAndGroup", true, true, true);
        // Its frame labels go to skill2Listener, not frameListener, so they never trigger hits.
        skill2armature.AddEventListener("animationFrameEvent", skill2EventHandler);

    }
    
    /// <summary>
    /// Static for the same field-initializer reason as frameListener. A "move" label sets
    /// skill2_2_move, which skill2_2Move clears when it starts. "moveEnd" zeroes
    /// skill2_2_moveDistance, which ends that coroutine's loop.
    /// </summary>
    public static void skill2Listener(Event e)
    {
        FrameEvent evnt = (FrameEvent)e;
        if (evnt.FrameLabel.Equals("move"))
        {
            skill2_2_move = true;
        }
        else if (evnt.FrameLabel.Equals("moveEnd"))
        {
            skill2_2_moveDistance = 0;
        }
    }
    /// <summary>
    /// 技能2部分 天使移动
    /// </summary>
    /// <returns></returns>
    public IEnumerator skill2_2Move()
    {
        // Clearing the flag first means one "move" label leads to one run. The follow-up display
        // moves 6 units and then snaps back to its start.
        skill2_2_move = false;
        if (faceRight)
        {
            skill2_2_moveDistance = -6f;
        }
        else
        {
            skill2_2_moveDistance = 6f;
        }
        float tempDistance = 0;

        //速度等于多少路/秒
        float moveSpeed = skill2_2_moveDistance / 0.8f;
        // The loop ends when the remaining distance is exactly 0 (for example when "moveEnd" sets
        // it), when noMoveState is raised, or when the speed is 0. Facing right gives a distance
        // of -6 and a speed of -7.5 per second. At 60 fps the step is -0.125, clamped to -0.05, so
        // about 120 frames are needed.
        while (moveSpeed != 0 && skill2_2_moveDistance != 0 && !GameBgLayerManager.noMoveState)
        {
            tempDistance = Time.deltaTime * moveSpeed;
            if (tempDistance > 0.05f)
            {
                tempDistance = 0.05f;
            }
            else if (tempDistance < -0.05f)
            {
                tempDistance = -0.05f;
            }
            // Subtracting the step moves the display opposite to the distance's sign, so a
            // negative distance while facing right moves it toward +x.
            skill2.transform.position -= new Vector3(tempDistance, 0, 0);
            skill2_2_moveDistance -= tempDistance;
            yield return 0;
        }
        // After the loop the display goes back to anglePosition, one unit further back on z.
        skill2.transform.position = anglePosition + new Vector3(0,0,1f);
    }
    /// <summary>
    /// 重置天使所有状态
    /// </summary>
    private void resetInfo()
    {
        // Places the character at (0, -2, 1) facing right, with no queued damage, no pending skill
        // 2 movement and plain hit damage; initInfo then replaces angleSkillInfos.
        anglePosition = new Vector3(0f, -2f, 1f);
        faceRight = true;
        //受伤清0
        hurtValue = 0;
        //技能2-2的开关关掉
        skill2_2_move = false;
        skill2_2_moveDistance = 0f;
        //技能信息清空
        angleSkillInfos = new SkillInfo[13];
        //伤害类型归普通伤害
        skill_type = SKillType.hit;
    }
    /// <summary>
    /// 初始化天使信息（第一次进入场景、死亡后复活）
    /// </summary>
    public void initInfo()
    {
        // Order matters: state is reset, health and energy are loaded, and all armatures are built
        // and hidden before the skill table is sorted. No animation is started here, so
        // changeToStand or angelRevive must run before AngleUpdate, which reads currentArmature
        // and angelTransform.
        resetInfo();
        initAngelInfo();
        initArmature();
        //技能排序
        ReadConfigureInfo.angleSkills.Sort(SortCompare);
        // ReadConfigureInfo.angleSkills is sorted in place by ascending Id and then copied. The
        // index lookups in dealSkillCD, showSkillEffect and showAttackEffect rely on this order.
        angleSkillInfos = ReadConfigureInfo.angleSkills.ToArray();
    }
    /// <summary>
    /// 天使复活
    /// </summary>
    public void angelRevive()
    {
        // Revive restores health, energy and the attack cooldown, updates the health bar, and then
        // shows stand using the armatures built earlier.
        initAngelInfo();
        Singleton<GameSceneManager>.Instance.topManager.setAngleHealth(health);
        doStand();
    }
    /// <summary>
    /// 天使的初始化信息
    /// </summary>
    private void initAngelInfo()
    {
        attackCDTime = 0f;
        // Maximum health and energy come from AngleInfo.Angle. AngleUpdate compares health with
        // that maximum for the low-health warning, and showAttackEffect caps energy at the maximum
        // energy.
        health = AngleInfo.Angle.Health;
        energy = AngleInfo.Angle.Energy;
    }
    /// <summary>
    /// 特效跟随
    /// </summary>
    private void updateEffectsPosition()
    {
        #region 特效跟随技能
        // With no active skill nothing follows the character, so attack effects stay where
        // PlayOnce placed them.
        if (currentSkillNum.Equals(0))
        {
            return;
        }
        // Skill 4 uses offsets that depend on facing: (0, 0.9) when facing right and (-3, 0) when
        // facing left. These match the start positions chosen in showSkillEffect, but with a z
        // offset of -1.
        if (currentSkillNum.Equals(4))
        {
            //靠近敌人的技能特效 
            if (faceRight)
            {
                effectTransform.localPosition = anglePosition + new Vector3(0,0.9f,-1f);
            }
            else
            {
                effectTransform.localPosition = anglePosition + new Vector3(-3f, 0, -1f);
            }
        }else if (currentSkillNum.Equals(2))
        {
            //2技能的特效中其中一层的那个光芒效果
            skillEffects[5].transform.localPosition = anglePosition + new Vector3(0, 0.9f, -1f);
            // Skill 2 has two effect objects; skillEffects[5] is kept on the character alongside
            // the main one.
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -1f);
        }
        else if (currentSkillNum.Equals(1))
        {
            // The remaining skills keep their effect 0.9 above the character with a z offset of
            // -3.
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(3))
        {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(5))
        {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(6)) {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(7))
        {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(8))
        {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        else if (currentSkillNum.Equals(9))
        {
            effectTransform.localPosition = anglePosition + new Vector3(0, 0.9f, -3f);
        }
        #endregion
    }
    /// <summary>
    /// 处理技能CD
    /// </summary>
    private void dealSkillCD()
    {
        #region 设置技能CD和相应的技能开启
        // After a skill, one slot may be upgraded if OpenLevelId reaches the Level of the upgraded
        // skill's entry. Skill 1 checks entry 9 (skill 5) and swaps slot 2 to 5. Skill 4 checks
        // entry 11 (skill 8) and swaps slot 3 to 8. Skill 7 checks entry 7 (skill 2) and swaps
        // slot 1 to 2. A missing OpenLevelId reads as 0.
        if (currentSkillNum.Equals(1))
        {
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[9].Level)
            {
                Singleton<GameSceneManager>.Instance.setSkillUp(2);
                canUseSkill = new int[] { 1, 5, 7 };                
            }
        }
        else if (currentSkillNum.Equals(4))
        {
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[11].Level)
            {
                Singleton<GameSceneManager>.Instance.setSkillUp(3);
                canUseSkill = new int[] { 1, 4, 8 };                
            }
        }
        else if (currentSkillNum.Equals(7))
        {
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[7].Level)
            {
                Singleton<GameSceneManager>.Instance.setSkillUp(1);
                canUseSkill = new int[] { 2, 4, 7 };                
            }
        }
        else if (currentSkillNum.Equals(2))
        {
            // Using an upgraded skill (2, 5 or 8) resets the slots to {1, 4, 7}. If entry 12
            // (skill 9) is unlocked, it also arms the special skill by setting spcailSkillId to 9.
            canUseSkill = new int[] { 1, 4, 7 };
            Singleton<GameSceneManager>.Instance.setSkillUp(-1);
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[12].Level)
            {
                spcailSkillId = 9;
                Singleton<GameSceneManager>.Instance.setBigSkillOpen(true);
            }
        }
        else if (currentSkillNum.Equals(5))
        {
            canUseSkill = new int[] { 1, 4, 7 };
            Singleton<GameSceneManager>.Instance.setSkillUp(-1);
            Debug.Log("angleSkillInfos[9+5].Level=" + angleSkillInfos[12].Level);
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[12].Level)
            {
                spcailSkillId = 9;
                Singleton<GameSceneManager>.Instance.setBigSkillOpen(true);
            }
        }
        else if (currentSkillNum.Equals(8))
        {
            canUseSkill = new int[] { 1, 4, 7 };
            Singleton<GameSceneManager>.Instance.setSkillUp(-1);
            if (PlayerPrefs.GetInt("OpenLevelId") >= angleSkillInfos[12].Level)
            {
                spcailSkillId = 9;
                Singleton<GameSceneManager>.Instance.setBigSkillOpen(true);
            }
        }
        // The scene receives the three slot skills, the special skill Id (9 or 0) and the current
        // energy.
        Singleton<GameSceneManager>.Instance.setCurrentSkillIds(new int[] { canUseSkill[0],canUseSkill[1],canUseSkill[2],spcailSkillId },energy);
        // Skill number to sorted entry: skills 1 and 2 add 5 (entries 6, 7), skills 4 and 5 add 4
        // (8, 9), and skills 7, 8 and 9 add 3 (10, 11, 12). For example, skill 4 reads entry 8.
        // showSkillEffect uses the same mapping for energy cost.
        if (currentSkillNum < 3)
        {
            GameSceneManager.CDTime = angleSkillInfos[currentSkillNum + 5].CDTime;
        }
        else if (currentSkillNum < 6)
        {
            GameSceneManager.CDTime = angleSkillInfos[currentSkillNum + 4].CDTime;
        }
        else
        {
            GameSceneManager.CDTime = angleSkillInfos[currentSkillNum + 3].CDTime;
        }
        // This runs from play() as the skill animation starts, so the cooldown flag and
        // dealSkillEnd are reached at the start of the skill.
        GameSceneManager.startSkillCD = true;
        Singleton<GameSceneManager>.Instance.dealSkillEnd();
        #endregion
    }
    /// <summary>
    /// angelSkillInfos信息中的排序
    /// </summary>
    private int SortCompare(SkillInfo info1, SkillInfo info2)
    {
        // Sorts by ascending Id. Equal Ids compare as 0, and List.Sort is not stable, so their
        // relative order is not fixed.
        int result = 0;
        if (info1.Id > info2.Id)
            result = 1;
        else if (info1.Id < info2.Id)
            result = -1;
        else
            result = 0;
        return result;
    }

    /// <summary>
    /// Needs to be called every frame after an animation has been started. At zero health it asks
    /// for death every frame, but that request is accepted only from stand, walk, hit or attack, so
    /// once the die armature is playing the repeated request is ignored.
    /// </summary>
    public void AngleUpdate()
    {
        if (health <= 0)
        {
            stateInputRequest(6);
        }
        #region 天使位置 CD时间 血量的计算,以及血量是否危险
        //天使真正的位置
        angelTransform.position = anglePosition;
        //如果采用CD
        if (startCD)
        {
            // The attack cooldown counts down only while startCD is true, and the flag clears once
            // the time reaches 0 or below.
            if (attackCDTime > 0)
            {
                attackCDTime -= Time.deltaTime;
            }
            else
            {
                startCD = false;
            }
        }
        //受伤CD计算
        if (hitCDTime > 0)
        {
            // An accepted hit reaction sets hitCDTime to 2 s. While it is above 0, new hit
            // animations are skipped, but damage still applies.
            hitCDTime -= Time.deltaTime;
        }

        #endregion
        //天使状态
        stateInputListener();
        //天使特效位置
        updateEffectsPosition();
        //动作完成监听
        AnimationListener();
        //收到伤害的处理
        getHurtListener();

        //检测血量是否危险
        if (health < AngleInfo.Angle.Health / 10)
        {
            // Integer division: with a maximum health of 1000 the warning shows below 100, and
            // with a maximum below 10 the threshold is 0 and the warning never shows.
            GameSceneManager.waringTime = true;
        }
        else
        {
            GameSceneManager.waringTime = false;
        }
        
        //如果是在走，则特效的坐标比较固定
        if (currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
        {
            // While walking, the effect last played (the walk effect from PlayOther) is pinned to
            // the character with a z offset of -1. This runs after updateEffectsPosition.
            effectTransform.localPosition = anglePosition + new Vector3(0,0,-1f);
        }
    }
    /// <summary>
    /// 接收对方伤害
    /// </summary>
    private void getHurtListener()
    {
        // Damage queued by setHurtValue is applied once per frame. Two hits of 30 and 20 in the
        // same frame become a single getHurt(50) with one hit reaction.
        if (hurtValue > 0)
        {
            getHurt(hurtValue);
            hurtValue = 0;
        }
    }
    /// <summary>
    /// 受伤值
    /// </summary>
    /// <param name="value"></param>
    public void setHurtValue(int value)
    {
        // Adds rather than replaces, so hits from several attackers in the same frame are summed
        // until getHurtListener applies them.
        hurtValue += value;
    }
    /// <summary>
    /// 接受伤害
    /// </summary>
    /// <param name="hurtValue"></param>
    public void getHurt(int hurtValue)
    {
        // The hit reaction is requested before health drops. It is refused during attacks, skills,
        // death, another hit or the hit cooldown, but health is still reduced, clamped at 0, and
        // death follows through AngleUpdate.
        stateInputRequest(5);
        health -= hurtValue;
        if (health < 0)
            health = 0;
        Singleton<GameSceneManager>.Instance.topManager.setAngleHealth(health);
    }
    /// <summary>
    /// 攻击
    /// </summary>
    /// <param name="skillId"></param>
    public static void doAttack(int skillId,int hitCount)
    {
        // Searches the sorted skill table in order for the matching Id. Only the first match
        // fires, with one sound and one NPCDispense call using the facing stored when the
        // animation started; an Id not in the table does nothing.
        for (int i = 0; i < angleSkillInfos.Length; i++)
        {
            if (skillId.Equals(angleSkillInfos[i].Id))
            {
                SoundManager.getInstance().Play(SoundInfo.getMusicName((int)TheGameMusic.angle_attack2_skill_sound));
                NPCDispense.getAngleAttack(angleSkillInfos[i], skillFaceRight,hitCount);
                break;
            }
        }
    }
    /// <summary>
    /// 显示技能特效
    /// </summary>
    /// <param name="armatureName"></param>
    private void showSkillEffect(string armatureName)
    {
        #region 技能
        // Maps the armature name to currentSkillNum; a name with no branch leaves the previous
        // value.
        if (armatureName.Equals("r_skill1") || armatureName.Equals("l_skill1"))
        {
            currentSkillNum = 1;
        }
        else if (armatureName.Equals("r_skill2") || armatureName.Equals("l_skill2"))
        {
            currentSkillNum = 2;
        }
        else if (armatureName.Equals("r_skill3") || armatureName.Equals("l_skill3"))
        {
            currentSkillNum = 3;
        }
        else if (armatureName.Equals("r_skill4") || armatureName.Equals("l_skill4"))
        {
            currentSkillNum = 4;
        }
        else if (armatureName.Equals("r_skill5") || armatureName.Equals("l_skill5"))
        {
            currentSkillNum = 5;
        }
        else if (armatureName.Equals("r_skill6") || armatureName.Equals("l_skill6"))
        {
            currentSkillNum = 6;
        }
        else if (armatureName.Equals("r_skill7") || armatureName.Equals("l_skill7"))
        {
            currentSkillNum = 7;
        }
        else if (armatureName.Equals("r_skill8") || armatureName.Equals("l_skill8"))
        {
            currentSkillNum = 8;
        }
        else if (armatureName.Equals("r_skill9") || armatureName.Equals("l_skill9"))
        {
            currentSkillNum = 9;
        }
        // Energy is taken only when the wing setting is off or missing, using the same entry
        // mapping as dealSkillCD (skill 7 reads entry 10). The result is clamped at 0 and shown on
        // the top bar.
        if (!PlayerPrefs.HasKey("hasWing") || PlayerPrefs.GetInt("hasWing").Equals(0))
        {
            #region 精灵从能量池里扣除技能对应的能量点
            if (currentSkillNum < 3)
            {
                energy -= angleSkillInfos[currentSkillNum + 5].ConsumeEnergy;
            }
            else if (currentSkillNum < 6)
            {
                energy -= angleSkillInfos[currentSkillNum + 4].ConsumeEnergy;
            }
            else
            {
                energy -= angleSkillInfos[currentSkillNum + 3].ConsumeEnergy;
            }
            if (energy < 0)
                energy = 0;
            Singleton<GameSceneManager>.Instance.topManager.setAngleEnergy(energy);
            #endregion
        }
        //靠近的技能4方向不一样
        if (currentSkillNum.Equals(4))
        {
            // Skill 4's effect depends on facing: effect 1 sits 0.9 above the character when
            // facing right, and effect 2 sits three units to the left when facing left.
            if (faceRight)
            {
                skillEffects[1].SetActive(true);
                PlaySkillOnce(1, anglePosition + new Vector3(0, 0.9f, 0));
            }
            else
            {
                skillEffects[2].SetActive(true);
                PlaySkillOnce(2, anglePosition + new Vector3(-3f, 0, 0));
            }
        }
        else
        {
            // Other skills pass the skill number minus one to switchSkillEffectId, so skill 1 maps
            // to 0, 2 to 7, 5 to 4, 7 to 3, 8 to 8 and 9 to 9.
            skillEffects[switchSkillEffectId((currentSkillNum - 1))].SetActive(true);
            PlaySkillOnce(switchSkillEffectId((currentSkillNum - 1)), anglePosition + new Vector3(0f, 0.9f, 0));
            if (currentSkillNum.Equals(2))
            {
                // Skill 2 also plays skillEffects[5] once; skillEnd hides it again.
                ParticleSystem[] particleArmature = skillEffects[5].GetComponentsInChildren<ParticleSystem>(true);
                for (int j = 0; j < particleArmature.Length; j++)
                {
                    particleArmature[j].loop = false;
                    particleArmature[j].Play();
                }
                Animation[] animationArmature = skillEffects[5].GetComponentsInChildren<Animation>(true);
                for (int j = 0; j < animationArmature.Length; j++)
                {
                    animationArmature[j].wrapMode = WrapMode.Once;
                    animationArmature[j].Play();
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 显示其他特效
    /// </summary>
    /// <param name="seq"></param>
    private void showOtherEffect(int seq)
    {
        // Places the chosen effect on the character with a z offset of -1, then PlayOther shows it
        // and hides the rest.
        otherEffects[seq].transform.localPosition = anglePosition + new Vector3(0,0,-1f);
        PlayOther(seq, anglePosition + new Vector3(0, 0, -1f));
    }
    /// <summary>
    /// 确定使用哪个技能特效
    /// </summary>
    private int switchSkillEffectId(int id)
    {
        // The argument is the skill number minus one; any value without a case maps to effect 0.
        switch (id)
        {
            case 0:
                return 0;
            case 1:
                return 7;
            case 3:
                return 1;
            case 4:
                return 4;
            case 6:
                return 3;
            case 7:
                return 8;
            case 8:
                return 9;
            case 9:
                return 2;
            case 10:
                return 5;
            case 11:
                return 6;
            default:
                return 0;
        }
    }
    /// <summary>
    /// 显示攻击特效
    /// </summary>
    /// <param name="armatureName"></param>
    private void showAttackEffect(string armatureName)
    {
        // Each attack plays the attack effect at index attack number minus one, with y fixed at
        // -2. Right-facing effects are shifted 0.2 left, and attacks 4 and 5 sit 1.8 units to the
        // left for l_ and to the right for r_. currentAttackId stores the attack number for the
        // combo and energy.
        if (armatureName.Equals("l_attack1"))
        {
            currentAttackId = 1;
            PlayOnce(0, new Vector3(anglePosition.x, -2, -1f));
        }
        else if (armatureName.Equals("l_attack2"))
        {
            currentAttackId = 2;
            PlayOnce(1, new Vector3(anglePosition.x, -2, -1f));
        }
        else if (armatureName.Equals("l_attack3"))
        {
            currentAttackId = 3;
            PlayOnce(2, new Vector3(anglePosition.x, -2, -1f));
        }
        else if (armatureName.Equals("l_attack4"))
        {
            currentAttackId = 4;
            PlayOnce(3, new Vector3(anglePosition.x - 1.8f, -2, -1f));
        }
        else if (armatureName.Equals("l_attack5"))
        {
            currentAttackId = 5;
            PlayOnce(4, new Vector3(anglePosition.x - 1.8f, -2, -1f));
        }
        else if (armatureName.Equals("l_attack6"))
        {
            currentAttackId = 6;
            PlayOnce(5, new Vector3(anglePosition.x, -2, -1f));
        }
        else if (armatureName.Equals("r_attack1"))
        {
            currentAttackId = 1;
            PlayOnce(0, new Vector3(anglePosition.x - 0.2f, -2, -1f));
        }
        else if (armatureName.Equals("r_attack2"))
        {
            currentAttackId = 2;
            PlayOnce(1, new Vector3(anglePosition.x - 0.2f, -2, -1f));
        }
        else if (armatureName.Equals("r_attack3"))
        {
            currentAttackId = 3;
            PlayOnce(2, new Vector3(anglePosition.x - 0.2f, -2, -1f));
        }
        else if (armatureName.Equals("r_attack4"))
        {
            currentAttackId = 4;
            PlayOnce(3, new Vector3(anglePosition.x + 1.8f, -2, -1f));
        }
        else if (armatureName.Equals("r_attack5"))
        {
            currentAttackId = 5;
            PlayOnce(4, new Vector3(anglePosition.x + 1.8f, -2, -1f));
        }
        else if (armatureName.Equals("r_attack6"))
        {
            currentAttackId = 6;
            PlayOnce(5, new Vector3(anglePosition.x - 0.2f, -2, -1f));
        }
        //能量值在精灵池里
        energy += angleSkillInfos[currentAttackId - 1].ProduceEnergy;
        // Energy gained is the ProduceEnergy of sorted entry currentAttackId minus one (attack 1
        // reads entry 0), capped at the maximum energy. If no name matched, currentAttackId keeps
        // its previous value.
        if (energy > AngleInfo.Angle.Energy)
        {
            energy = AngleInfo.Angle.Energy;
        }
        Singleton<GameSceneManager>.Instance.topManager.setAngleEnergy(energy);
        // Sends the same slot list as dealSkillCD, now with the updated energy.
        Singleton<GameSceneManager>.Instance.setCurrentSkillIds(new int[] { canUseSkill[0],canUseSkill[1],canUseSkill[2],spcailSkillId },energy);
    }
    /// <summary>
    /// 动画播放
    /// </summary>
    /// <param name="i"></param>
    /// <param name="startPos"></param>
    public void PlayOnce(int i, Vector3 startPos)
    {
        #region
        // Hides every other effect (stand, walk, hit, die) so that only the attack effect is
        // visible.
        for (int j = 0; j < otherEffects.Length; j++)
        {
            otherEffects[j].SetActive(false);
        }
        // Inactive children are included. Particles are set not to loop and legacy Animation
        // components are set to WrapMode.Once, so the effect plays a single time.
        ParticleSystem[] particleArmature = attackEffects[i].GetComponentsInChildren<ParticleSystem>(true);
        for (int j = 0; j < particleArmature.Length; j++)
        {
            particleArmature[j].loop = false;
            particleArmature[j].Play();
        }
        Animation[] animationArmature = attackEffects[i].GetComponentsInChildren<Animation>(true);
        for (int j = 0; j < animationArmature.Length; j++)
        {
            animationArmature[j].wrapMode = WrapMode.Once;
            animationArmature[j].Play();
        }
        // effectTransform now follows this effect, so updateEffectsPosition and the walking pin in
        // AngleUpdate move it until another effect is played. Attack effects get the 180° Y
        // rotation when facing right.
        effectTransform = attackEffects[i].transform;
        if (faceRight)
        {
            effectTransform.localEulerAngles = rightAngles;
        }
        else
        {
            effectTransform.localEulerAngles = Vector3.zero;
        }
        effectTransform.localPosition = startPos;
        #endregion
    }
    /// <summary>
    /// 动画播放
    /// </summary>
    /// <param name="i"></param>
    /// <param name="startPos"></param>
    public void PlaySkillOnce(int i, Vector3 startPos)
    {
        for (int j = 0; j < otherEffects.Length; j++)
        {
            otherEffects[j].SetActive(false);
        }
        ParticleSystem[] particleArmature = skillEffects[i].GetComponentsInChildren<ParticleSystem>(true);
        for (int j = 0; j < particleArmature.Length; j++)
        {
            particleArmature[j].loop = false;
            particleArmature[j].Play();
        }
        Animation[] animationArmature = skillEffects[i].GetComponentsInChildren<Animation>(true);
        for (int j = 0; j < animationArmature.Length; j++)
        {
            animationArmature[j].wrapMode = WrapMode.Once;
            animationArmature[j].Play();
        }
        effectTransform = skillEffects[i].transform;
        // Skill effects are mirrored when facing left, the opposite case from PlayOnce. Effect 2,
        // used by skill 4 when facing left, is never rotated.
        if (!faceRight && !i.Equals(2))
        {
            effectTransform.localEulerAngles = rightAngles;
        }
        else
        {
            effectTransform.localEulerAngles = Vector3.zero;
        }
        effectTransform.localPosition = startPos;
    }
    /// <summary>
    /// 其他特效动画播放
    /// </summary>
    /// <param name="i"></param>
    /// <param name="startPos"></param>
    public void PlayOther(int i, Vector3 startPos)
    {
        // Exactly one other effect stays active and the rest are hidden.
        for (int j = 0; j < otherEffects.Length; j++)
        {
            if (j != i)
            {
                otherEffects[j].SetActive(false);
            }else
            {
                otherEffects[j].SetActive(true);
            }
        }
        // Effects 2 and 3 (hit, die) play once; 0 and 1 (stand, walk) loop.
        if (i > 1)
        {
            ParticleSystem[] particleArmature = otherEffects[i].GetComponentsInChildren<ParticleSystem>(true);
            for (int j = 0; j < particleArmature.Length; j++)
            {
                particleArmature[j].loop = false;
                particleArmature[j].Play();
            }
            Animation[] animationArmature = otherEffects[i].GetComponentsInChildren<Animation>(true);
            for (int j = 0; j < animationArmature.Length; j++)
            {
                animationArmature[j].wrapMode = WrapMode.Once;
                animationArmature[j].Play();
            }
        }
        else
        {
            ParticleSystem[] particleArmature = otherEffects[i].GetComponentsInChildren<ParticleSystem>(true);
            for (int j = 0; j < particleArmature.Length; j++)
            {
                particleArmature[j].loop = true;
                particleArmature[j].Play();
            }
            Animation[] animationArmature = otherEffects[i].GetComponentsInChildren<Animation>(true);
            for (int j = 0; j < animationArmature.Length; j++)
            {
                animationArmature[j].wrapMode = WrapMode.Loop;
                animationArmature[j].Play();
            }
        }
        
        // Other effects are mirrored when facing left, like skill effects.
        effectTransform = otherEffects[i].transform;
        if (!faceRight)
        {
            effectTransform.localEulerAngles = rightAngles;
        }
        else
        {
            effectTransform.localEulerAngles = Vector3.zero;
        }
        effectTransform.localPosition = startPos;
    }
    /// <summary>
    /// 改变当前动画的播放速度
    /// </summary>
    /// <param name="timeScale"></param>
    public void changeAnimationTimeScale(float timeScale)
    {
        // Needs an armature to have been shown; while oldOne is still -1 the index is out of
        // range.
        armatures[oldOne].Animation.TimeScale = timeScale;
    }
    /// <summary>
    /// 一次攻击结束后判断有无其他攻击请求
    /// </summary>
    private void attackEnd()
    {
        // Runs when attacks 1–6 finish. A buffer of 0 means return to stand, and 1–6 names the
        // next attack.
        Attack_Request_Buffer = 0;
        #region checkAttack
        if (currentArmature.Equals("l_attack1") || currentArmature.Equals("r_attack1"))
        {
            // A buffered tap in click_num moves the combo one step and is used up; attackIsTouch
            // also moves it on but clears all buffered taps. For example, after attack 1 with
            // click_num 2, attack 2 starts and click_num becomes 1.
            if (GameButtonController.click_num > 0)
            {
                GameButtonController.click_num--;
                Attack_Request_Buffer = 2;
            }
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 2;
            }
        }
        else if (currentArmature.Equals("l_attack2") || currentArmature.Equals("r_attack2"))
        {
            if (GameButtonController.click_num > 0)
            {
                GameButtonController.click_num--;
                Attack_Request_Buffer = 3;
            }
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 3;
            }
        }
        else if (currentArmature.Equals("l_attack3") || currentArmature.Equals("r_attack3"))
        {
            if (GameButtonController.click_num > 0)
            {
                GameButtonController.click_num--;
                Attack_Request_Buffer = 4;
            }
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 4;
            }
        }
        else if (currentArmature.Equals("l_attack4") || currentArmature.Equals("r_attack4"))
        {
            if (GameButtonController.click_num > 0)
            {
                GameButtonController.click_num--;
                Attack_Request_Buffer = 5;
            }
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 5;
            }
        }
        else if (currentArmature.Equals("l_attack5") || currentArmature.Equals("r_attack5"))
        {
            if (GameButtonController.click_num > 0)
            {
                GameButtonController.click_num--;
                Attack_Request_Buffer = 6;
            }
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 6;
            }
        }
        else if (currentArmature.Equals("l_attack6") || currentArmature.Equals("r_attack6"))
        {
            // The sixth attack ends the combo: buffered taps are cleared, and only attackIsTouch
            // starts again at attack 1.
            isAttack6 = false;
            GameButtonController.click_num = 0;
            //连续攻击
            if (attackIsTouch)
            {
                GameButtonController.click_num = 0;
                Attack_Request_Buffer = 1;
            }
            //如果在移动范围内，则小小地往前挪挪(0.6)
            if (anglePosition.x > -DEFAULT_WALK_SPACE && anglePosition.x < DEFAULT_WALK_SPACE)
            {
                // Inside the walk range of ±3.5, the character is moved 0.6 units forward in the
                // facing direction.
                if (faceRight)
                {
                    anglePosition += new Vector3(0.6f, 0, 0);
                }
                else
                {
                    anglePosition -= new Vector3(0.6f, 0, 0);
                }
            }
            
        }
        #endregion
        // finalAttackId is cleared once the attack it names has finished.
        if (currentAttackId.Equals(finalAttackId))
        {
            finalAttackId = 0;
        }

        #region 找方向
        // The joystick can turn the character between combo steps, before the next attack is
        // chosen.
        if (dic_request.Equals(1))
        {
            faceRight = true;
        }
        else if (dic_request.Equals(2))
        {
            faceRight = false;
        }
        #endregion
        if (Attack_Request_Buffer != 0)
        {
            // Attack 6 is chosen by AngleAction value, and the others by index arithmetic. Facing
            // right uses 13 + n (attack 2 gives 15, r_attack2), and facing left uses 3 + n (attack
            // 2 gives 5, l_attack2).
            if (Attack_Request_Buffer.Equals(6))
            {
                if (faceRight)
                {
                    changeBehavior(oldOne, (int)AngleAction.angle_atk_6_r, false);
                }
                else
                {
                    changeBehavior(oldOne, (int)AngleAction.angle_atk_6_l, false);                
                }
            }
            else
            {
                if (faceRight)
                {
                    changeBehavior(oldOne, (13 + Attack_Request_Buffer), false);
                }
                else
                {
                    changeBehavior(oldOne, (3 + Attack_Request_Buffer), false);
                }
            }
        }
        else
        {
            doStand();
        }
    }

    /// <summary>
    /// Removes the skill 2 follow-up if one was built. It then advances a CooperateSkill task when
    /// 200010 + the skill number (for example 200014 for skill 4) is among its object Ids. Finally
    /// it clears currentSkillNum and shows death or stand depending on health.
    /// </summary>
    public void skillEnd()
    {
        if (skill2armature != null)
        {
            skillEffects[5].SetActive(false);    
            // The display is destroyed and the armature is taken off the world clock so it no
            // longer advances.
            Destroy((skill2armature.Display as UnityArmatureDisplay).Display);
            DragonBones.Animation.WorldClock.Clock.Remove(skill2armature);
        }

        //任务更换
        if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals((int)TaskTipType.CooperateSkill))
        {
            for (int i = 0; i < Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs.Length; i++)
            {
                // Only the first matching task object is advanced, by 1.
                if (Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs[i].Equals(currentSkillNum + 200010))
                {
                    Singleton<GameSceneManager>.Instance.updateTaskProgress(1, i);
                    break;
                }
            }
        }
        currentSkillNum = 0;
        //播放技能后看血量如何来显示什么状态
        if (health <= 0)
        {
            doDie();
        }
        else
        {
            doStand();
        }
    }

    /// <summary>
    /// 监听动画各种播放完状态
    /// </summary>
    private void AnimationListener()
    {
        #region 受伤、攻击、死亡状态播放完后的状态变换
        // Each attack name is paired with its armature index (left 4–9, right 14–19). IsComplete
        // is checked every frame, so attackEnd runs on the first update after the attack finishes.
        if (currentArmature.Equals("l_attack1") && armatures[4].Animation.IsComplete ||
            currentArmature.Equals("l_attack2") && armatures[5].Animation.IsComplete ||
            currentArmature.Equals("l_attack3") && armatures[6].Animation.IsComplete ||
            currentArmature.Equals("l_attack4") && armatures[7].Animation.IsComplete ||
            currentArmature.Equals("l_attack5") && armatures[8].Animation.IsComplete ||
            currentArmature.Equals("r_attack1") && armatures[14].Animation.IsComplete ||
            currentArmature.Equals("r_attack2") && armatures[15].Animation.IsComplete ||
            currentArmature.Equals("r_attack3") && armatures[16].Animation.IsComplete ||
            currentArmature.Equals("r_attack4") && armatures[17].Animation.IsComplete ||
            currentArmature.Equals("r_attack5") && armatures[18].Animation.IsComplete ||
            currentArmature.Equals("l_attack6") && armatures[9].Animation.IsComplete ||
            currentArmature.Equals("r_attack6") && armatures[19].Animation.IsComplete)
        {
            // Clears currentSkillNum, and death takes priority over continuing the combo.
            currentSkillNum = 0;
            if (health <= 0)
            {
                stateInputRequest(6);
            }
            else
            {
                attackEnd();
            }
        }
        else if (currentArmature.Equals("l_die") && armatures[3].Animation.IsComplete || currentArmature.Equals("r_die") && armatures[13].Animation.IsComplete)
        {
            // Sets the game state to Fail each update after the death animation has completed; the
            // die armature stays visible.
            GameSceneManager.gameState = GameState.Fail;
            Attack_Request_Buffer = 0;
        }
        else if (currentArmature.Equals("l_hit") && armatures[2].Animation.IsComplete || currentArmature.Equals("r_hit") && armatures[12].Animation.IsComplete)
        {
            // After a hit, the character dies if health is 0 and otherwise stands; any buffered
            // attack is dropped.
            if (health <= 0)
            {
                stateInputRequest(6);
            }
            else
            {
                doStand();
            }
            Attack_Request_Buffer = 0;
        }

        #endregion
    }
    /// <summary>
    /// 天使站立动作
    /// </summary>
    private void doStand()
    {
        if (faceRight)
        {
            changeBehavior(oldOne, (int)AngleAction.angle_stand_r, true);
        }
        else
        {
            changeBehavior(oldOne, (int)AngleAction.angle_stand_l, true);
        }
    }
    /// <summary>
    /// 天使死亡动作
    /// </summary>
    private void doDie()
    {
        // Death plays once, and AnimationListener fails the game when it completes. It is reached
        // through request 6 or skillEnd.
        if (faceRight)
        {
            changeBehavior(oldOne, (int)AngleAction.angle_die_r, false);
        }
        else
        {
            changeBehavior(oldOne, (int)AngleAction.angle_die_l, false);
        }
    }

    /// <summary>
    /// Gate for action requests. The codes are 0 stand, 1 walk left, 8 walk right, 7 first attack,
    /// 2/3/4 the three skill slots, 9 special skill, 5 hit and 6 die. Which codes are allowed
    /// depends on the current armature, and skills, death or any other state refuse every request.
    /// </summary>
    private void stateInputRequest(int stateRequest)
    {


        #region 平状态受阻
        //站立状态输入
        if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand"))
        {
            // From stand, codes 1–9 are accepted, and a 7 also uses up one buffered tap.
            if (stateRequest != 1 &&
                stateRequest != 2 &&
                stateRequest != 3 &&
                stateRequest != 4 &&
                stateRequest != 5 &&
                stateRequest != 6 &&
                stateRequest != 7 &&
                stateRequest != 8 &&
                stateRequest != 9)
                return;
            if (stateRequest.Equals(7)) {
                GameButtonController.click_num--;
            }
        }
            //行走状态输入
        else if (currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk"))
        {
            // Walking accepts every code from 0 to 9.
            if (stateRequest != 0 &&
                stateRequest != 1 &&
                stateRequest != 2 &&
                stateRequest != 3 &&
                stateRequest != 4 &&
                stateRequest != 5 &&
                stateRequest != 6 &&
                stateRequest != 7 &&
                stateRequest != 8 &&
                stateRequest != 9)
                return;
            if (stateRequest.Equals(7))
            {
                GameButtonController.click_num--;
            }
        }
            //受伤状态输入
        else if (currentArmature.Equals("l_hit") || currentArmature.Equals("r_hit"))
        {
            // While a hit reaction is playing, another hit (5) is refused, so a hit cannot restart
            // itself.
            if (stateRequest != 0 &&
                stateRequest != 1 &&
                stateRequest != 2 &&
                stateRequest != 3 &&
                stateRequest != 4 &&
                stateRequest != 6 &&
                stateRequest != 7 &&
                stateRequest != 8 &&
                stateRequest != 9)
                return;
            if (stateRequest.Equals(7))
            {
                GameButtonController.click_num--;
            }
        }
            //攻击状态输入
        else if (currentArmature.Equals("l_attack1") || currentArmature.Equals("r_attack1"))
        {
            // During an attack only the skill slots, death and the special skill can interrupt it.
            // Walking, stand, new hits and a new first attack are refused until attackEnd.
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else if (currentArmature.Equals("l_attack2") || currentArmature.Equals("r_attack2"))
        {
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else if (currentArmature.Equals("l_attack3") || currentArmature.Equals("r_attack3"))
        {
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else if (currentArmature.Equals("l_attack4") || currentArmature.Equals("r_attack4"))
        {
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else if (currentArmature.Equals("l_attack5") || currentArmature.Equals("r_attack5"))
        {
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else if (currentArmature.Equals("l_attack6") || currentArmature.Equals("r_attack6"))
        {
            if (stateRequest != 2 &&
            stateRequest != 3 &&
            stateRequest != 4 &&
            stateRequest != 6 &&
            stateRequest != 9)
                return;
        }
        else
        {
            // Skill armatures, death and anything not listed above refuse all requests.
            return;
        }
        #endregion

        #region 状态转换
        if (stateRequest.Equals(0))
        {
            doStand();
        }
        else if (stateRequest.Equals(1))
        {
            changeBehavior(oldOne, (int)AngleAction.angle_Walk_l, true);
        }
        else if (stateRequest.Equals(8))
        {
            changeBehavior(oldOne, (int)AngleAction.angle_Walk_r, true);
        }
        else if (stateRequest.Equals(7))
        {
            if (faceRight)
            {
                changeBehavior(oldOne, (int)AngleAction.angle_atk_1_r, false);
            }
            else
            {
                changeBehavior(oldOne, (int)AngleAction.angle_atk_1_l, false);
            }
        }
        else if (stateRequest.Equals(5))
        {
            // The hurt sound plays for every accepted hit request, even while the hit cooldown
            // blocks the animation.
            SoundManager.getInstance().Play(SoundInfo.getMusicName((int)TheGameMusic.angle_be_hurt_sound));
            if (hitCDTime > 0)
            {
                return;
            }
            hitCDTime = 2f;
            if (faceRight)
            {
                changeBehavior(oldOne, (int)AngleAction.angle_hit_r, false);
            }
            else
            {
                changeBehavior(oldOne, (int)AngleAction.angle_hit_l, false);
            }
        }
        else if (stateRequest.Equals(6))
        {
            doDie();
        }
        else if (stateRequest.Equals(2))
        {
            if (faceRight)
            {
                // Slot 1 maps the skill number to an armature index: facing right is 26 + n and
                // facing left is 19 + n. So skill 1 gives 27 (r_skill1) or 20 (l_skill1), and
                // skill 2 gives 28 or 21.
                changeBehavior(oldOne, canUseSkill[0] + 26, false);
            }
            else
            {
                changeBehavior(oldOne, canUseSkill[0] + 19, false);
            }
        }
        else if (stateRequest.Equals(3))
        {
            if (faceRight)
            {
                // Slot 2: facing right is 25 + n and facing left is 18 + n, so skill 4 gives 29 or
                // 22 and skill 5 gives 30 or 23.
                changeBehavior(oldOne, canUseSkill[1] + 25, false);

            }
            else
            {
                changeBehavior(oldOne, canUseSkill[1] + 18, false);

            }
        }
        else if (stateRequest.Equals(4))
        {
            if (faceRight)
            {
                // Slot 3: facing right is 24 + n and facing left is 17 + n, so skill 7 gives 31 or
                // 24 and skill 8 gives 32 or 25.
                changeBehavior(oldOne, canUseSkill[2] + 24, false);

            }
            else
            {
                changeBehavior(oldOne, canUseSkill[2] + 17, false);
            }
        }
        else if (stateRequest.Equals(9))
        {
            // The special skill plays only when dealSkillCD has armed it with spcailSkillId 9, at
            // index 33 (r_skill9) or 26 (l_skill9). The request disarms it either way.
            if (spcailSkillId.Equals(9))
            {
                if (faceRight)
                {
                    changeBehavior(oldOne, 33, false);
                }
                else
                {
                    changeBehavior(oldOne, 26, false);
                }
                Singleton<GameSceneManager>.Instance.setBigSkillOpen(false);
            }
            spcailSkillId = 0;
        }
        #endregion
    }

    /// <summary>
    /// touch_request is not cleared here, so a request stays active until whatever set it resets
    /// it. changeBehavior's same-index check keeps a held request from restarting its animation.
    /// </summary>
    private void stateInputListener()
    {
        //攻击CD中屏蔽攻击请求
        if (attackCDTime > 0f && touch_request.Equals(7))
        {
            // A first-attack request is dropped while the attack cooldown is above 0.
            touch_request = -1;
        }

        #region 外在状态的转移
        if (touch_request != -1)
        {
            stateInputRequest(touch_request);
        }
        // dic_request is 1 for right, 2 for left and -1 when released. While walking, the opposite
        // direction switches facing and walk armature, and release returns to stand in the current
        // facing. The same direction only sets faceRight again.
        if (currentArmature.Equals("r_walk"))
        {
            if (dic_request.Equals(1))
            {
                faceRight = true;
            }
            else if (dic_request.Equals(2))
            {
                faceRight = false;
                stateInputRequest(1);
            }
            else if (dic_request.Equals(-1))
            {
                changeBehavior(oldOne, (int)AngleAction.angle_stand_r, true);
            }
        }
        else if (currentArmature.Equals("l_walk"))
        {
            if (dic_request.Equals(1))
            {
                faceRight = true;
                stateInputRequest(8);
            }
            else if (dic_request.Equals(2))
            {
                faceRight = false;
            }
            else if (dic_request.Equals(-1))
            {
                changeBehavior(oldOne, (int)AngleAction.angle_stand_l, true);
            }
        }
        else if (currentArmature.Equals("r_stand") || currentArmature.Equals("l_stand"))
        {
            // From stand, a held direction sets the facing and starts the matching walk; with no
            // direction the character keeps standing.
            if (dic_request.Equals(1))
            {
                faceRight = true;
                stateInputRequest(8);
            }
            else if (dic_request.Equals(2))
            {
                faceRight = false;
                stateInputRequest(1);
            }
        }
        #endregion

    }


}
