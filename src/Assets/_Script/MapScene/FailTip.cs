/*
 * Drives the fail result panel. initView credits the round's reward gold to AngleInfo.Angle.Gold,
 * starts the result music, and has initInfo draw the reward score and gold as rows of digit images
 * picked from numSprites. Once OpenLevelId in PlayerPrefs is 9 or more, it also shows the two
 * extra buttons and upDesc, and starts a guide tip that keeps appearing until the showFailTip key
 * exists. Each button handler writes LastScene (and, for two of them, action_type) to PlayerPrefs
 * before loading MapScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FailTip : MonoBehaviour
{
    /// <summary>
    /// Digit slots, most significant digit first; initInfo uses up to seven slots of each array,
    /// indices 0 to 6.
    /// </summary>
    public Image[] score;
    public Image[] gold;
    //包含0~9十个奖杯数据的图片
    public Sprite[] numSprites;

    //结算数据区域
    public GameObject dataPart;
    //购买幸运回合 关卡回退按钮
    public GameObject btnObj1;
    public GameObject btnObj2;
    public GameObject upDesc;

    //初始化
    public void initView()
    {
        // A missing key reads as 0, so the extra buttons stay off until level 9. This method never
        // hides them, so below 9 they keep whatever active state the scene gives them.
        if (PlayerPrefs.GetInt("OpenLevelId") >= 9)
        {
            // showFailTip is written by showGuideTip itself, so this gate lets the tip run again
            // until it has actually been shown once.
            if (!PlayerPrefs.HasKey("showFailTip"))
            {
                StartCoroutine(showGuideTip());
            }
            btnObj1.SetActive(true);
            btnObj2.SetActive(true);
            upDesc.SetActive(true);
        }

        StartCoroutine(playBgSound());

        // The gold is credited before the display is built, so a second call to initView would
        // credit the same reward again. The panel shows only the reward, not the new total.
        AngleInfo.Angle.Gold += ResultManager.resultInfo.RewardGold;

        initInfo(ResultManager.resultInfo.RewardScore,ResultManager.resultInfo.RewardGold);
        dataPart.SetActive(true);
    }

    //播放结算界面 背景声音
    private IEnumerator playBgSound()
    {
        // Plays the first cue through SoundManager, waits two seconds, forces a garbage
        // collection, then starts the second cue through AudioManager. Both cue numbers go to
        // SoundInfo.getMusicName as they are.
        SoundManager.getInstance().Play(SoundInfo.getMusicName(10));
        yield return new WaitForSeconds(2);
        System.GC.Collect();
        AudioManager.getInstance().Play(SoundInfo.getMusicName(2));
    }

    //显示失败引导提示
    private IEnumerator showGuideTip()
    {
        // The key is set only after this wait. If the object is destroyed or deactivated within
        // 1.5 s, the coroutine stops and the tip is offered again next time.
        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.SetInt("showFailTip",1);
        // Loaded from Resources and placed at the world origin with no parent; it is destroyed 2.5
        // s later, about 4 s after initView.
        GameObject tip = Instantiate(Resources.Load<GameObject>("Prefab/Pool/FailtGuideTip"),new Vector3(0,0,0),Quaternion.identity);
        yield return new WaitForSeconds(2.5f);
        Destroy(tip);
    }

    //购买幸运回合
    public void OnLotteryBtnClick()
    {
        // Both keys are written before LoadLevel, because the scene switch ends this object.
        PlayerPrefs.SetString("LastScene","FailScene");
        //标记进入地图时执行的操作  1为弹购买幸运回合界面
        PlayerPrefs.SetInt("action_type",1);
        Application.LoadLevel("MapScene");
    }

    //关卡回退按钮
    public void OnBackBtnClick()
    {
        PlayerPrefs.SetString("LastScene","FailScene");
        //标记进入地图时执行的操作  2为弹关卡回退界面
        PlayerPrefs.SetInt("action_type",2);
        Application.LoadLevel("MapScene");
    }

    //进入地图
	public void OnStartGameClick(){
	
        // Only LastScene is written here; any action_type already stored keeps its value.
        PlayerPrefs.SetString("LastScene","FailScene");
		Application.LoadLevel ("MapScene");
	}

    /// <summary>
    /// Chooses a branch by digit count n, activates the first n slots, hides the rest, and fills
    /// slot k with the k-th decimal digit from the left. Example: goldNum 345 takes the under-1000
    /// branch, which shows numSprites[3], numSprites[45 / 10 = 4] and numSprites[45 % 10 = 5] and
    /// hides slots 3 onward. numSprites must hold the ten digit sprites in order 0 to 9.
    /// </summary>
    public void initInfo(int scoreNum, int goldNum)
    {
        //先来处理数字问题
        if (goldNum < 10)
        {
            for (int i = 0; i < 1; i++)
            {
                gold[i].gameObject.SetActive(true);
            }

            for (int i = 1; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum];
        }
        else if (goldNum < 100)
        {
            for (int i = 0; i < 2; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 2; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum / 10];
            gold[1].sprite = numSprites[goldNum % 10];
        }
        else if (goldNum < 1000)
        {
            for (int i = 0; i < 3; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 3; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum / 100];
            gold[1].sprite = numSprites[(goldNum % 100) / 10];
            gold[2].sprite = numSprites[(goldNum % 100) % 10];
        }
        else if (goldNum < 10000)
        {
            for (int i = 0; i < 4; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 4; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            // Each lower digit is found by taking the remainder by the next higher power of ten
            // and dividing by its own. The extra chained % steps leave the remainder unchanged.
            // Example 4071: 4071 / 1000 = 4, 71 / 100 = 0, 71 / 10 = 7, 71 % 10 = 1.
            gold[0].sprite = numSprites[goldNum / 1000];
            gold[1].sprite = numSprites[(goldNum % 1000) / 100];
            gold[2].sprite = numSprites[(goldNum % 1000 % 100) / 10];
            gold[3].sprite = numSprites[(goldNum % 1000 % 100) % 10];
        }
        else if (goldNum < 100000)
        {
            for (int i = 0; i < 5; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 5; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum / 10000];
            gold[1].sprite = numSprites[(goldNum % 10000) / 1000];
            gold[2].sprite = numSprites[(goldNum % 10000 % 1000) / 100];
            gold[3].sprite = numSprites[(goldNum % 10000 % 1000 % 100) / 10];
            gold[4].sprite = numSprites[(goldNum % 10000 % 1000 % 100) % 10];
        }
        else if (goldNum < 1000000)
        {
            for (int i = 0; i < 6; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 6; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum / 100000];
            gold[1].sprite = numSprites[(goldNum % 100000) / 10000];
            gold[2].sprite = numSprites[(goldNum % 100000 % 10000) / 1000];
            gold[3].sprite = numSprites[(goldNum % 100000 % 10000 % 1000) / 100];
            gold[4].sprite = numSprites[(goldNum % 100000 % 10000 % 1000 % 100) / 10];
            gold[5].sprite = numSprites[(goldNum % 100000 % 10000 % 1000 % 100) % 10];
        }
        else if (goldNum < 10000000)
        {
            // A seven-digit value uses slots 0 to 6, so gold needs at least seven images. Values
            // of 10,000,000 or more match no branch and leave the gold slots as they were.
            for (int i = 0; i < 7; i++)
            {
                gold[i].gameObject.SetActive(true);
            }
            for (int i = 7; i < gold.Length; i++)
            {
                gold[i].gameObject.SetActive(false);
            }

            gold[0].sprite = numSprites[goldNum / 1000000];
            gold[1].sprite = numSprites[(goldNum % 1000000) / 100000];
            gold[2].sprite = numSprites[(goldNum % 1000000 % 100000) / 10000];
            gold[3].sprite = numSprites[(goldNum % 1000000 % 100000 % 10000) / 1000];
            gold[4].sprite = numSprites[(goldNum % 1000000 % 100000 % 10000 % 1000) / 100];
            gold[5].sprite = numSprites[(goldNum % 1000000 % 100000 % 10000 % 1000 % 100) / 10];
            gold[6].sprite = numSprites[(goldNum % 1000000 % 100000 % 10000 % 1000 % 100) % 10];
        }

        // The score row follows the same scheme independently of gold, so the two rows can show
        // different digit counts.
        if (scoreNum < 10)
        {
            for (int i = 0; i < 1; i++)
            {
                score[i].gameObject.SetActive(true);
            }

            for (int i = 1; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[scoreNum];
        }
        else if (scoreNum < 100)
        {
            for (int i = 0; i < 2; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 2; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[scoreNum / 10];
            score[1].sprite = numSprites[scoreNum % 10];
        }
        else if (scoreNum < 1000)
        {
            for (int i = 0; i < 3; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 3; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[scoreNum / 100];
            score[1].sprite = numSprites[(scoreNum % 100) / 10];
            score[2].sprite = numSprites[(scoreNum % 100) % 10];
        }
        else if (scoreNum < 10000)
        {
            for (int i = 0; i < 4; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 4; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[scoreNum / 1000];
            score[1].sprite = numSprites[(scoreNum % 1000) / 100];
            score[2].sprite = numSprites[(scoreNum % 1000 % 100) / 10];
            score[3].sprite = numSprites[(scoreNum % 1000 % 100) % 10];
        }
        else if (scoreNum < 100000)
        {
            for (int i = 0; i < 5; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 5; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[( scoreNum) / 10000];
            score[1].sprite = numSprites[(scoreNum % 10000) / 1000];
            score[2].sprite = numSprites[( scoreNum % 10000 % 1000) / 100];
            score[3].sprite = numSprites[(scoreNum % 10000 %1000 % 100) / 10];
            score[4].sprite = numSprites[( scoreNum % 10000 % 1000 % 100) % 10];
        }
        else if (scoreNum < 1000000)
        {
            for (int i = 0; i < 6; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 6; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            score[0].sprite = numSprites[scoreNum / 100000];
            score[1].sprite = numSprites[(scoreNum % 100000) / 10000];
            score[2].sprite = numSprites[(scoreNum % 100000 % 10000) / 1000];
            score[3].sprite = numSprites[(scoreNum % 100000 % 10000 % 1000) / 100];
            score[4].sprite = numSprites[(scoreNum % 100000 % 10000 % 1000 % 100) / 10];
            score[5].sprite = numSprites[(scoreNum % 100000 % 10000 % 1000 % 100) % 10];
        }
        else if (scoreNum < 10000000)
        {
            for (int i = 0; i < 7; i++)
            {
                score[i].gameObject.SetActive(true);
            }
            for (int i = 7; i < score.Length; i++)
            {
                score[i].gameObject.SetActive(false);
            }

            // Example 1234567: 1234567 / 1000000 = 1, 234567 / 100000 = 2, and so on down to
            // 1234567 % 10 = 7 in slot 6.
            score[0].sprite = numSprites[scoreNum / 1000000];
            score[1].sprite = numSprites[(scoreNum % 1000000) / 100000];
            score[2].sprite = numSprites[(scoreNum % 1000000 % 100000) / 10000];
            score[3].sprite = numSprites[(scoreNum % 1000000 % 100000 % 10000) / 1000];
            score[4].sprite = numSprites[(scoreNum % 1000000 % 100000 % 10000 % 1000) / 100];
            score[5].sprite = numSprites[(scoreNum % 1000000 % 100000 % 10000 % 1000 % 100) / 10];
            score[6].sprite = numSprites[(scoreNum % 1000000 % 100000 % 10000 % 1000 % 100) % 10];
        }
    }
}
