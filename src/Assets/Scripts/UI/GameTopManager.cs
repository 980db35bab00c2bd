/*
 * Drives the in-game top bar: the character's name, level digits, health and energy bars, the
 * optional gold counter, score digits, the pause button and a seven-segment boss health bar. Start
 * reads the character's stats from AngleInfo.Angle and caches the health and energy totals that
 * setAngleHealth and setAngleEnergy divide by. Numbers are drawn as sprite images, with each
 * decimal digit used as an index into a sprite array, so levelNumSprites, scoreSprites and
 * bloodNumSprites each need at least ten entries. The boss section stays hidden until setBossInfo
 * runs, and setBossBaseInfo must be called first to store the total health that setBossInfo splits
 * into seven segments.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameTopManager : UIBehaviour {
    /// <summary>
    /// Five level-digit slots: setAngleLevel uses slot 1 alone for one digit, slots 3 and 4 for two
    /// digits, and slots 0 to 2 for three digits.
    /// </summary>
    public Image[] angleLevels;
    /// <summary>
    /// Shifted along x by setAngleHealth, from 0 at empty to 242 at full health.
    /// </summary>
    public Image   redMask;
    /// <summary>
    /// Shifted along x by setAngleEnergy, from 0 at empty to 221 at full energy.
    /// </summary>
    public Image   blueMask;
    public Text    angleName;
    public Sprite[] levelNumSprites;

    public GameObject bossPart;
    public Image[]    bossLevels;
    public Image      bossIcon;
    public Text       bossName;
    /// <summary>
    /// Shows how many boss segments remain: setBossInfo sets bloodNumSprites[k] for k from 0 to 7,
    /// and setBossBaseInfo also uses indices 0 to 9 of the same array as level digits.
    /// </summary>
    public Image      bloodNum;
    public Sprite[]   bloodNumSprites;
    /// <summary>
    /// Seven segment images; each health band in setBossInfo activates two neighbouring images and
    /// moves the higher-indexed one right by the fill of the current segment.
    /// </summary>
    public Image[]    bloodImgs;
    /// <summary>
    /// Seven digit slots, filled from the left by initScoreNums.
    /// </summary>
    public Image[]    ScoreNums;
    /// <summary>
    /// Digit sprites indexed by value 0 to 9, shared by the score and gold counters.
    /// </summary>
    public Sprite[]   scoreSprites;



    /// <summary>
    /// setBossInfo rounds this to a multiple of 7 in place each time it runs.
    /// </summary>
    private int bossTotalBlood;//保存Boss的总血量
    private int bossCurrentBlood;//保存Boss的当前血量

    /// <summary>
    /// Cached in Start and used as the divisor for the bar offsets; the division is in float, so a
    /// total of 0 produces NaN rather than an exception.
    /// </summary>
    private int totalHealth;
    private int totalEnergy;

    public GameObject goldPart;
    /// <summary>
    /// Six digit slots, filled from the left by initGoldNums.
    /// </summary>
    public Image[] goldNums;


    public Text healthInfo;
    public Text blueInfo;

    // Use this for initialization
    void Start () {
        // Unity calls Start once before the first frame, so the name, level and bars are set from
        // the character's stats before play begins.
        angleName.text = AngleInfo.Angle.Name;

        //boss内容先隐藏
        bossPart.SetActive(false);
        //设置角色等级
        setAngleLevel(AngleInfo.Angle.Rank);

        // These totals must be stored before the two setters below run, because the setters clamp
        // to them and divide by them.
        totalHealth = AngleInfo.Angle.Health;
        totalEnergy = AngleInfo.Angle.Energy;


        setAngleHealth(AngleInfo.Angle.Health);
        setAngleEnergy(AngleInfo.Angle.Energy);

        // The gold counter is shown only when the IsGoldLevel preference is above 0; a missing key
        // reads as 0 and hides it.
        if(PlayerPrefs.GetInt("IsGoldLevel")>0)
        {
            goldPart.SetActive(true);
        }
        else
        {
            goldPart.SetActive(false);
        }



    }


    /// <summary>
    /// 点击暂停按钮
    /// </summary>
    public void btnPauseClick()
    {
        // Clicks are ignored unless the game is in the Playing state.
        if(GameSceneManager.gameState!=GameState.Playing)
        {
            return;
        }

        // The pauseTime flag blocks a second panel from spawning while one is already open; it is
        // set before spawning so that a repeated click returns here.
        if (Singleton<GameSceneManager>.Instance.pauseTime)
            return;

        Singleton<GameSceneManager>.Instance.pauseTime=true;

        // The pool entry is registered before Spawn so the spawn call can find the PausePanel
        // prefab.
        Singleton<GamePrefabPoolManager>.Instance.addPool("PausePanel");
        GameObject pausePanel = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn("PausePanel").gameObject;
        
        // Parents the panel next to the top bar. Assigning transform.parent keeps the world
        // transform, so the local position and scale are then reset to centre the panel at normal
        // size before init runs.
        pausePanel.transform.parent = this.transform.parent;
        //默认位置
        pausePanel.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
        //默认缩放
        pausePanel.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        //执行初始化
        pausePanel.GetComponent<PausePanel>().init();
    }




    /// <summary>
    ///设置分数
    /// </summary>
    /// <param name="value"></param>
    public void initScoreNums(int value)
    {
        // Chooses a branch by digit count, activates that many leading slots, and takes each digit
        // with integer division and modulo. For example, 4072 falls in the under-10000 branch:
        // 4072/1000=4, 4072%1000/100=0, 4072%100/10=7 and 4072%10=2, giving sprites 4, 0, 7 and 2.
        // Slots are only ever activated here, never hidden. Values of 10,000,000 or more match no
        // branch and change nothing. A negative value enters this first branch and indexes the
        // array with a negative number, which throws IndexOutOfRangeException.
        if (value < 10)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value];
        }
        else if (value < 100)
        {

            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value/10];
            ScoreNums[1].sprite = scoreSprites[value%10];
        }
        else if (value < 1000)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[2].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value / 100];
            ScoreNums[1].sprite = scoreSprites[value % 100 / 10];
            // value % 100 % 10 equals value % 10, so this slot holds the last digit; for 305 the
            // slots read 3, 0 and 5.
            ScoreNums[2].sprite = scoreSprites[value % 100 % 10];
        }
        else if (value < 10000)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[2].gameObject.SetActive(true);
            ScoreNums[3].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value / 1000];
            ScoreNums[1].sprite = scoreSprites[value % 1000 / 100];
            ScoreNums[2].sprite = scoreSprites[value % 1000 % 100 / 10];
            ScoreNums[3].sprite = scoreSprites[value % 1000 % 100 % 10];
        }
        else if (value < 100000)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[2].gameObject.SetActive(true);
            ScoreNums[3].gameObject.SetActive(true);
            ScoreNums[4].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value / 10000];
            ScoreNums[1].sprite = scoreSprites[value % 10000 / 1000];
            ScoreNums[2].sprite = scoreSprites[value % 10000 % 1000 / 100];
            ScoreNums[3].sprite = scoreSprites[value % 10000 % 1000 % 100 / 10];
            ScoreNums[4].sprite = scoreSprites[value % 10000 % 1000 % 100 % 10];
        }
        else if (value < 1000000)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[2].gameObject.SetActive(true);
            ScoreNums[3].gameObject.SetActive(true);
            ScoreNums[4].gameObject.SetActive(true);
            ScoreNums[5].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value / 100000];
            ScoreNums[1].sprite = scoreSprites[value % 100000 / 10000];
            ScoreNums[2].sprite = scoreSprites[value % 100000 % 10000 / 1000];
            ScoreNums[3].sprite = scoreSprites[value % 100000 % 10000 % 1000 / 100];
            ScoreNums[4].sprite = scoreSprites[value % 100000 % 10000 % 1000 % 100 / 10];
            ScoreNums[5].sprite = scoreSprites[value % 100000 % 10000 % 1000 % 100 % 10];
        }

        else if (value < 10000000)
        {
            ScoreNums[0].gameObject.SetActive(true);
            ScoreNums[1].gameObject.SetActive(true);
            ScoreNums[2].gameObject.SetActive(true);
            ScoreNums[3].gameObject.SetActive(true);
            ScoreNums[4].gameObject.SetActive(true);
            ScoreNums[5].gameObject.SetActive(true);
            ScoreNums[6].gameObject.SetActive(true);
            ScoreNums[0].sprite = scoreSprites[value / 1000000];
            ScoreNums[1].sprite = scoreSprites[value % 1000000 / 100000];
            ScoreNums[2].sprite = scoreSprites[value % 1000000 % 100000 / 10000];
            ScoreNums[3].sprite = scoreSprites[value % 1000000 % 100000 % 10000 / 1000];
            ScoreNums[4].sprite = scoreSprites[value % 1000000 % 100000 % 10000 % 1000 / 100];
            ScoreNums[5].sprite = scoreSprites[value % 1000000 % 100000 % 10000 % 1000 % 100 / 10];
            ScoreNums[6].sprite = scoreSprites[value % 1000000 % 100000 % 10000 % 1000 % 100 % 10];
        }
    }

    /// <summary>
    ///设置金币
    /// </summary>
    /// <param name="value"></param>
    public void initGoldNums(int value)
    {
        // Uses the same digit scheme as initScoreNums, with six slots and the same scoreSprites.
        // For example, 56 gives 56/10=5 and 56%10=6. Values of 1,000,000 or more change nothing,
        // and slots are never hidden here.
        if (value < 10)
        {
            goldNums[0].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value];
        }
        else if (value < 100)
        {

            goldNums[0].gameObject.SetActive(true);
            goldNums[1].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value / 10];
            goldNums[1].sprite = scoreSprites[value % 10];
        }
        else if (value < 1000)
        {
            goldNums[0].gameObject.SetActive(true);
            goldNums[1].gameObject.SetActive(true);
            goldNums[2].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value / 100];
            goldNums[1].sprite = scoreSprites[value % 100 / 10];
            goldNums[2].sprite = scoreSprites[value % 100 % 10];
        }
        else if (value < 10000)
        {
            goldNums[0].gameObject.SetActive(true);
            goldNums[1].gameObject.SetActive(true);
            goldNums[2].gameObject.SetActive(true);
            goldNums[3].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value / 1000];
            goldNums[1].sprite = scoreSprites[value % 1000 / 100];
            goldNums[2].sprite = scoreSprites[value % 1000 % 100 / 10];
            goldNums[3].sprite = scoreSprites[value % 1000 % 100 % 10];
        }
        else if (value < 100000)
        {
            goldNums[0].gameObject.SetActive(true);
            goldNums[1].gameObject.SetActive(true);
            goldNums[2].gameObject.SetActive(true);
            goldNums[3].gameObject.SetActive(true);
            goldNums[4].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value / 10000];
            goldNums[1].sprite = scoreSprites[value % 10000 / 1000];
            goldNums[2].sprite = scoreSprites[value % 10000 % 1000 / 100];
            goldNums[3].sprite = scoreSprites[value % 10000 % 1000 % 100 / 10];
            goldNums[4].sprite = scoreSprites[value % 10000 % 1000 % 100 % 10];
        }
        else if (value < 1000000)
        {
            goldNums[0].gameObject.SetActive(true);
            goldNums[1].gameObject.SetActive(true);
            goldNums[2].gameObject.SetActive(true);
            goldNums[3].gameObject.SetActive(true);
            goldNums[4].gameObject.SetActive(true);
            goldNums[5].gameObject.SetActive(true);
            goldNums[0].sprite = scoreSprites[value / 100000];
            goldNums[1].sprite = scoreSprites[value % 100000 / 10000];
            goldNums[2].sprite = scoreSprites[value % 100000 % 10000 / 1000];
            goldNums[3].sprite = scoreSprites[value % 100000 % 10000 % 1000 / 100];
            goldNums[4].sprite = scoreSprites[value % 100000 % 10000 % 1000 % 100 / 10];
            goldNums[5].sprite = scoreSprites[value % 100000 % 10000 % 1000 % 100 % 10];
        }
    }

    /// <summary>
    /// 设置boss血量
    /// </summary>
    /// <param name="currentHealth"></param>
    public void setBossInfo(int currentHealth)
    {
        // Showing the boss section here is what first reveals it, because Start hides it.
        bossPart.SetActive(true);
        // Negative health is clamped to 0, so it reaches the final branch and shows an empty bar.
        if(currentHealth<0)
        {
            currentHealth = 0;
        }

        // Rounds the stored total to the nearest multiple of 7 so that it splits into seven equal
        // segments: remainders 4 to 6 round up and 1 to 3 round down. For example, 100 has
        // remainder 2 and becomes 98, while 103 has remainder 5 and becomes 105. Totals from 1 to
        // 3 round down to 0.
        if(bossTotalBlood%7!=0)
        {
            //大于3.5格+1
            if(bossTotalBlood%7>3)
            {
                bossTotalBlood= (bossTotalBlood/7 + 1)*7;
            }
            else
            {
                bossTotalBlood = (bossTotalBlood / 7) * 7;
            }
            
        }


        // Health held by one segment; for a total of 98 this is 14.
        float oneBlood = (float)(bossTotalBlood / 7.0d);
     
        // Bands are tested from the top down, so the first match wins. A health in the range from
        // k to k+1 segments shows bloodNumSprites[k+1]. For example, with a segment of 14 and a
        // health of 90, the test 90 >= 84 selects this band, giving width = (90-84)*361/14 ≈
        // 154.7. A health above the total also lands here, and its width then exceeds 361.
        if(currentHealth>= (oneBlood* 6))
        {
            bloodNum.sprite = bloodNumSprites[7];//两个格子
            bloodImgs[0].gameObject.SetActive(true);
            bloodImgs[1].gameObject.SetActive(true);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(false);

            // 361 is the x offset that represents one full segment; the remainder inside the
            // current band is scaled into this range.
            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 6)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(width, 0,0);
        }
        else if(currentHealth >= (oneBlood * 5))
        {
            bloodNum.sprite = bloodNumSprites[6];//两个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(true);
            bloodImgs[2].gameObject.SetActive(true);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(false);

            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 5)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else if (currentHealth >= (oneBlood * 4))
        {
            bloodNum.sprite = bloodNumSprites[5];//两个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(true);
            bloodImgs[3].gameObject.SetActive(true);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(false);

            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 4)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[3].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else if (currentHealth >= (oneBlood * 3))
        {
            bloodNum.sprite = bloodNumSprites[4];//两个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(true);
            bloodImgs[4].gameObject.SetActive(true);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(false);

            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 3)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[3].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[4].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else if (currentHealth >= (oneBlood * 2))
        {
            bloodNum.sprite = bloodNumSprites[3];//两个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(true);
            bloodImgs[5].gameObject.SetActive(true);
            bloodImgs[6].gameObject.SetActive(false);

            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 2)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[3].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[4].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[5].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else if (currentHealth >= (oneBlood * 1))
        {
            bloodNum.sprite = bloodNumSprites[2];//两个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(true);
            bloodImgs[6].gameObject.SetActive(true);

            float maxWidth = (361);
            float width = (currentHealth - (oneBlood * 1)) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[3].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[4].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[5].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[6].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else if (currentHealth > 0)
        {
            bloodNum.sprite = bloodNumSprites[1];//1个格子
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(true);

            float maxWidth = (361);
            float width = (currentHealth ) * maxWidth / oneBlood;
            bloodImgs[1].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[2].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[3].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[4].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[5].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bloodImgs[6].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

            bloodImgs[6].GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
        }
        else
        {
            // Zero health hides all segments and shows the count sprite for 0.
            bloodImgs[0].gameObject.SetActive(false);
            bloodImgs[1].gameObject.SetActive(false);
            bloodImgs[2].gameObject.SetActive(false);
            bloodImgs[3].gameObject.SetActive(false);
            bloodImgs[4].gameObject.SetActive(false);
            bloodImgs[5].gameObject.SetActive(false);
            bloodImgs[6].gameObject.SetActive(false);
            bloodNum.sprite = bloodNumSprites[0];
        }


    }

    /// <summary>
    /// 设置BOSS的基础信息
    /// </summary>
    /// <param name="npc"></param>
    public void setBossBaseInfo(NPCPropertyInfo npc)
    {

        // Resets the count display to full, and stores the raw total health; setBossInfo rounds it
        // later.
        bloodNum.sprite = bloodNumSprites[7];
        bossTotalBlood = npc.Health;

        int level = npc.Level;
        bossName.text = npc.Name;
        // Loads a SpriteRenderer prefab from Resources and takes its sprite, so a prefab named
        // boss_icon_ followed by IconPath must exist at this path; otherwise Load returns null and
        // reading .sprite throws.
        bossIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/boss_icon_" + npc.IconPath).sprite;

        // The boss level uses the bloodNumSprites array as digits, with one, two or three slots,
        // and unused slots are hidden. For example, level 25 shows 2 and 5 in slots 0 and 1.
        if (level < 10)
        {
            bossLevels[0].gameObject.SetActive(true);
            bossLevels[1].gameObject.SetActive(false);
            bossLevels[2].gameObject.SetActive(false);
            bossLevels[0].sprite = bloodNumSprites[level];
        }
        else if (level < 100)
        {
            bossLevels[0].gameObject.SetActive(true);
            bossLevels[1].gameObject.SetActive(true);
            bossLevels[2].gameObject.SetActive(false);
            bossLevels[0].sprite = bloodNumSprites[level / 10];
            bossLevels[1].sprite = bloodNumSprites[level % 10];
        }
        else if (level < 1000)
        {
            bossLevels[0].gameObject.SetActive(true);
            bossLevels[1].gameObject.SetActive(true);
            bossLevels[2].gameObject.SetActive(true);
            bossLevels[0].sprite = bloodNumSprites[level / 100];
            bossLevels[1].sprite = bloodNumSprites[level % 100 / 10];
            bossLevels[2].sprite = bloodNumSprites[level % 100 % 10];
        }
        else
        {
            bossLevels[0].gameObject.SetActive(true);
            bossLevels[1].gameObject.SetActive(true);
            bossLevels[2].gameObject.SetActive(true);
            bossLevels[0].sprite = bloodNumSprites[9];
            bossLevels[1].sprite = bloodNumSprites[9];
            bossLevels[2].sprite = bloodNumSprites[9];
        }

    }

    /// <summary>
    /// 设置角色血量
    /// </summary>
    /// <param name="currentValue"></param>
    public void setAngleHealth(int currentValue)
    {
        // Clamps the value to the range 0 to totalHealth, so both the bar offset and the text stay
        // within range.
        if (currentValue < 0)
        {
            currentValue = 0;
        }
        if (currentValue > totalHealth)
        {
            currentValue = totalHealth;
        }

        // The offset scales linearly up to 242. For example, 250 out of 500 moves the mask to x =
        // 121.
        float maxWidth = (242);
        float width = currentValue * maxWidth / totalHealth;
        redMask.GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);

        // The text shows the clamped current value over the cached total.
        healthInfo.text = currentValue + "/" + totalHealth;
    }

    /// <summary>
    /// 设置角色能量
    /// </summary>
    /// <param name="currentValue"></param>
    public void setAngleEnergy(int currentValue)
    {
        // When the hasWing preference equals 1, the text reads MAX and the mask is not moved, so
        // it keeps its last position.
        if (PlayerPrefs.GetInt("hasWing").Equals(1))
        {
            blueInfo.text = "MAX";
        }
        else
        {
            if (currentValue < 0)
            {
                currentValue = 0;
            }
            if (currentValue > totalEnergy)
            {
                currentValue = totalEnergy;
            }

            // The offset scales linearly up to 221. For example, 30 out of 120 gives x = 55.25.
            float maxWidth = (221);
            float width = currentValue * maxWidth / totalEnergy;
            blueMask.GetComponent<RectTransform>().localPosition = new Vector3(width, 0, 0);
            blueInfo.text = currentValue + "/" + totalEnergy;
        }
        
    }


    /// <summary>
    /// 设置角色等级
    /// </summary>
    public void setAngleLevel(int level)
    {
        // Each branch sets every slot's visibility explicitly, so a level that shrinks or grows in
        // digit count shows no leftover digits. For example, level 47 shows 4 and 7 in slots 3 and
        // 4, and level 7 shows only slot 1.
        if (level < 10)
        {
            angleLevels[0].gameObject.SetActive(false);
            angleLevels[1].gameObject.SetActive(true);
            angleLevels[2].gameObject.SetActive(false);
            angleLevels[3].gameObject.SetActive(false);
            angleLevels[4].gameObject.SetActive(false);
            angleLevels[1].sprite = levelNumSprites[level];
        }
        else if (level < 100)
        {
            angleLevels[0].gameObject.SetActive(false);
            angleLevels[1].gameObject.SetActive(false);
            angleLevels[2].gameObject.SetActive(false);
            angleLevels[3].gameObject.SetActive(true);
            angleLevels[4].gameObject.SetActive(true);
            angleLevels[3].sprite = levelNumSprites[level / 10];
            angleLevels[4].sprite = levelNumSprites[level % 10];
        }
        else if (level < 1000)
        {
            angleLevels[0].gameObject.SetActive(true);
            angleLevels[1].gameObject.SetActive(true);
            angleLevels[2].gameObject.SetActive(true);
            angleLevels[3].gameObject.SetActive(false);
            angleLevels[4].gameObject.SetActive(false);
            angleLevels[0].sprite = levelNumSprites[level / 100];
            angleLevels[1].sprite = levelNumSprites[level % 100 / 10];
            angleLevels[2].sprite = levelNumSprites[level % 100 % 10];
        }
        else
        {
            angleLevels[0].gameObject.SetActive(true);
            angleLevels[1].gameObject.SetActive(true);
            angleLevels[2].gameObject.SetActive(true);
            angleLevels[3].gameObject.SetActive(false);
            angleLevels[4].gameObject.SetActive(false);
            angleLevels[0].sprite = levelNumSprites[9];
            angleLevels[1].sprite = levelNumSprites[9];
            angleLevels[2].sprite = levelNumSprites[9];
        }

    }

  
}
