/*
 * Sets up one level marker on a map from its level data and the saved progress in PlayerPrefs.
 * initInfo sets the step sprite, picks an icon or an NPC from the level's task, places the two
 * upper small steps and lays out two or three digit sprites. It then compares levelId with
 * "OpenLevelId" and "LastScene" to choose among three outcomes: the three small steps show at
 * once, are revealed one by one by passAnim, or stay hidden while openThisLevel runs.
 * openThisLevel spawns a pooled tag and passes its position to MapManager through static fields.
 * The step offsets read this object's local y, so the object must already be placed when initInfo
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
public class SmallLevelPrefab : MonoBehaviour
{
    public SpriteRenderer bigStep, levelIcon, diZuo, currentTag;

    /// <summary>
    /// Indices 0 to 2 are used throughout, so at least three steps must be assigned.
    /// </summary>
    public GameObject[] smallSteps;

    /// <summary>
    /// Index 2 is shown or hidden depending on how many digit sprites initInfo receives.
    /// </summary>
    public SpriteRenderer[] levelNums;

    public GameObject levelNumObj;

    /// <summary>
    /// Compared with the saved OpenLevelId: lower means passed, equal means newly unlocked, higher
    /// means locked.
    /// </summary>
    int levelId;

    TaskInfo taskInfo;

    Armature armature;

    GameObject npcObject;

    private DragonBones.Factorys.UnityFactory factory;

    public void initInfo(Sprite big, Sprite[] nums, LevelInfo levelInfo)
    {
        levelId = levelInfo.Id;
        bigStep.sprite = big;
        taskInfo = ReadConfigureInfo.ReadTaskInfo(levelInfo.TaskId);//根据关卡获取任务
        // A locked level skips all task-type handling and only shows the closed icon.
        if (levelId > PlayerPrefs.GetInt("OpenLevelId"))
        {
            //未通关并不可以进入
            levelIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/level_close").sprite;
        }
        else
        {
            if (taskInfo.Type.Equals(1))
            {
                //邂逅弟子
                levelIcon.gameObject.SetActive(false);
                // Type 1 hides the icon and shows a walking NPC, using the first object id as the
                // NPC id.
                playBehavior(taskInfo.ObjectIDs[0]);
            }
            else if (taskInfo.Type.Equals(3))
            {
                //获取道具
                levelIcon.gameObject.SetActive(true);
                // Type 3 builds the icon path from the DropModle field of the first object's prop
                // info.
                levelIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/diao_luo/" + ReadConfigureInfo.getPropInfo(taskInfo.ObjectIDs[0]).DropModle).sprite;
            }
            else
            {
                levelIcon.gameObject.SetActive(true);
                //关卡7要显示境界道具
                if (levelId.Equals(7))
                {
                    // Level 7 is the only case that uses the task's own IconPath, and it also
                    // moves the icon.
                    levelIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/" + taskInfo.IconPath).sprite;
                    levelIcon.transform.localPosition = new Vector3(0.2f, 0.707f, 0);
                }
                else
                    levelIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/level_task_" + taskInfo.Type).sprite;
            }

        }
        // Below y = -1 the steps rise above the marker; otherwise they sit lower. For y = -2, step
        // 1 goes to -0.9 and step 2 to -0.6. For y = 0, they go to 0.3 and 0.1. Step 0 is never
        // moved.
        if (this.transform.localPosition.y < -1)
        {
            smallSteps[1].transform.localPosition = new Vector3(smallSteps[1].transform.localPosition.x, this.transform.localPosition.y + 0.7f + 0.4f, smallSteps[1].transform.localPosition.z);
            smallSteps[2].transform.localPosition = new Vector3(smallSteps[2].transform.localPosition.x, this.transform.localPosition.y + 1 + 0.4f, smallSteps[2].transform.localPosition.z);
        }
        else
        {
            smallSteps[1].transform.localPosition = new Vector3(smallSteps[1].transform.localPosition.x, this.transform.localPosition.y - 0.1f + 0.4f, smallSteps[1].transform.localPosition.z);
            smallSteps[2].transform.localPosition = new Vector3(smallSteps[2].transform.localPosition.x, this.transform.localPosition.y - 0.3f + 0.4f, smallSteps[2].transform.localPosition.z);
        }
        levelNums[0].sprite = nums[0];
        levelNums[1].sprite = nums[1];
        // Three digits shift the number group left (x -0.051 instead of 0.02) to make room for the
        // third sprite.
        if (nums.Length > 2)
        {
            levelNumObj.transform.localPosition = new Vector3(-0.051f, -0.04f, -1);
            levelNums[2].gameObject.SetActive(true);
            levelNums[2].sprite = nums[2];
        }
        else
        {
            levelNumObj.transform.localPosition = new Vector3(0.02f, -0.04f, -1);
            levelNums[2].gameObject.SetActive(false);
        }

        if (levelId < PlayerPrefs.GetInt("OpenLevelId"))
        {
            // This is the most recently passed level. Coming from WinScene, its steps start hidden
            // and passAnim reveals them; otherwise they appear immediately.
            if (levelId == PlayerPrefs.GetInt("OpenLevelId") - 1)
            {
                //最后通关的关卡
                if (PlayerPrefs.GetString("LastScene") != "WinScene")
                {
                    for (int i = 0; i < 3; i++)
                    {
                        smallSteps[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        smallSteps[i].SetActive(false);
                    }
                    //播放通关动画
                    StartCoroutine(passAnim());
                }
            }
        }
        else if (levelId == PlayerPrefs.GetInt("OpenLevelId"))
        {
            //刚解锁的关卡
            for (int i = 0; i < 3; i++)
            {
                smallSteps[i].SetActive(false);
            }
            // The newly unlocked level keeps its steps hidden and runs the tag sequence instead.
            StartCoroutine(openThisLevel());
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                smallSteps[i].SetActive(false);
            }
        }

    }

    public void playBehavior(int id)
    {
        // ReadNpcInfo is called twice for the same id, once for the factory and once for the
        // armature name.
        factory = GlobalManager.getNpcFactory(ReadConfigureInfo.ReadNpcInfo(id).ResPath);
        armature = factory.BuildArmature("r_walk", null, ReadConfigureInfo.ReadNpcInfo(id).ResPath, null, null);
        npcObject = (armature.Display as DragonBones.Display.UnityArmatureDisplay).Display;
        npcObject.transform.parent = this.transform;
        npcObject.transform.localPosition = new Vector3(0, 0.5f, 0);
        npcObject.transform.localScale = new Vector3(0.7f,0.7f,1);
        // Copying the layer puts the NPC on the same layer as the marker.
        npcObject.layer = this.gameObject.layer;

        armature.AdvanceTime(1f);
        // Once added to the world clock, the armature is advanced by the clock rather than by this
        // script.
        DragonBones.Animation.WorldClock.Clock.Add(armature);
        armature.Animation.GotoAndPlay("r_walk", -1f, -1f, 0f, 0u, null, "sameLayerAndGroup", true, true, true);
    }
    /// <summary>
    /// Timeline: the "guoguan" effect appears on the icon at 0.6 s, then steps 0, 1 and 2 each
    /// activate with an openSmallStep child at 1.0, 1.4 and 1.8 s.
    /// </summary>
    IEnumerator passAnim()
    {
        yield return new WaitForSeconds(0.6f);
        GameObject guoguan = Instantiate(Resources.Load<GameObject>("Prefab/guoguan"), Vector3.zero, Quaternion.identity);
        guoguan.transform.parent = levelIcon.transform;
        guoguan.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.4f);

        smallSteps[0].SetActive(true);
        GameObject stepAnim0 = Instantiate(Resources.Load<GameObject>("Prefab/openSmallStep"), Vector3.zero, Quaternion.identity);
        stepAnim0.transform.parent = smallSteps[0].transform;
        stepAnim0.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.4f);
        smallSteps[1].SetActive(true);
        GameObject stepAnim1 = Instantiate(Resources.Load<GameObject>("Prefab/openSmallStep"), Vector3.zero, Quaternion.identity);
        stepAnim1.transform.parent = smallSteps[1].transform;
        stepAnim1.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.4f);
        smallSteps[2].SetActive(true);
        GameObject stepAnim2 = Instantiate(Resources.Load<GameObject>("Prefab/openSmallStep"), Vector3.zero, Quaternion.identity);
        stepAnim2.transform.parent = smallSteps[2].transform;
        stepAnim2.transform.localPosition = Vector3.zero;
    }


    IEnumerator openThisLevel()
    {
        Debug.Log("openThisLevel");
        if (PlayerPrefs.GetString("LastScene").Equals("WinScene"))//上个关卡胜利
        {
            // The 2 s wait after a win is longer than passAnim's 1.8 s sequence.
            yield return new WaitForSeconds(2f);
            GameObject guoguan = Instantiate(Resources.Load<GameObject>("Prefab/guoguan"), Vector3.zero, Quaternion.identity);
            guoguan.transform.parent = levelIcon.transform;
            guoguan.transform.localPosition = Vector3.zero;
        }
        yield return new WaitForSeconds(0.5f);
        // addPool is called before Spawn so the "MapCurentTag" pool exists when it is first used.
        Singleton<MapPrefabPoolManager>.Instance.addPool("MapCurentTag");
        GameObject tag = (Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("MapCurentTag")).gameObject;
        tag.transform.parent = transform;
        tag.transform.localScale = new Vector3(1, 1, 1);
        tag.transform.localPosition = new Vector3(0.1f, 1.8f, -1);
        // In a Unity coroutine, yielding an int waits one frame; the value 3 itself has no effect.
        yield return 3;
        // MapManager receives a point 0.6 above the tag at z -2, and startMove is set only after
        // that position is stored.
        MapManager.currentLevelPos = new Vector3(tag.transform.position.x, tag.transform.position.y + 0.6f, -2);
        MapManager.startMove = true;
    }
}
