/*
 * Counts whole seconds of play, shows them as "MM:SS" and swaps star images as the count passes
 * five time thresholds. Each call to TimeUpdate adds Time.deltaTime. Once a full second has built
 * up, refreshInfo increments the counter, passes it as task progress when the task type is 7,
 * rewrites the clock text and checks the thresholds. initLevelInfo must run first: it resets the
 * counter, allocates the threshold arrays that refreshInfo reads and resets every star sprite to
 * starSprites[0].
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TimerTip : UIBehaviour 
{
public Image[] stars;

public Text gameTimeText;

public Text starTimeText;

public Sprite[] starSprites;

private float timer=0;

private int gameTimer=0;

private int[] timeLines;

private string[] starLines;

public void TimeUpdate()
{
	doTimer();
}


public void initLevelInfo(LevelInfo levelInfo)
{
	gameTimer = 0;

	timeLines = new int[5];
	starLines = new string[5];


	for(int i=0;i<starLines.Length;i++)
	{

		stars[i].sprite = starSprites[0];

		// Thresholds are formatted as zero-padded minutes and seconds, for example 75 gives
		// "01:15" and 605 gives "10:05". refreshInfo formats the clock the same way.
		if(timeLines[i]>=60)
		{
			
			if(timeLines[i]/60>=10)
			{
				
				if(timeLines[i]%60>=10)
				{
					starLines[i] = (timeLines[i]/60)+":"+(timeLines[i]%60);
				}
				else if(timeLines[i]%60>0)
				{
					starLines[i] = (timeLines[i]/60)+":0"+(timeLines[i]%60);
				}
				else
				{
					starLines[i] = (timeLines[i]/60)+":00";
				}
			}
			else{
				
				if(timeLines[i]%60>=10)
				{
					starLines[i] = "0"+(timeLines[i]/60)+":"+(timeLines[i]%60);
				}
				else if(timeLines[i]%60>0)
				{
					starLines[i]  = "0"+(timeLines[i]/60)+":0"+(timeLines[i]%60);
				}
				else
				{
					starLines[i]  = "0"+(timeLines[i]/60)+":00";
				}
			}
		}
		else
		{
			if(timeLines[i]>=10)
			{
				starLines[i]  = "00:"+(timeLines[i]);
			}
			else if(timeLines[i]>0)
			{
				starLines[i]  = "00:0"+(timeLines[i]);
			}
			else
			{
				starLines[i]  = "00:00";
			}

		}
	}


}
	


private void doTimer()
{
	timer+=Time.deltaTime;
	if(timer>=1)
	{
		// Resetting to 0 discards any fraction above one second instead of carrying it over.
		timer = 0;
		refreshInfo();
	}
}


private void refreshInfo()
{

	gameTimer++;

	if(Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals(7))
	{
		Singleton<GameSceneManager>.Instance.updateTaskProgress(gameTimer,0);

	}

	if(gameTimer>=60)
	{
		
		if(gameTimer/60>=10)
		{
			
			if(gameTimer%60>=10)
			{
				gameTimeText.text = "游戏时间:"+(gameTimer/60)+":"+(gameTimer%60);
				
			}
			else if(gameTimer%60>0)
			{
				gameTimeText.text = "游戏时间:"+(gameTimer/60)+":0"+(gameTimer%60);
				
			}
			else
			{
				gameTimeText.text = "游戏时间:"+(gameTimer/60)+":00";
			}
		}
		else{
			
			if(gameTimer%60>=10)
			{
				gameTimeText.text = "游戏时间:0"+(gameTimer/60)+":"+(gameTimer%60);
				
			}
			else if(gameTimer%60>0)
			{	
				gameTimeText.text = "游戏时间:0"+(gameTimer/60)+":0"+(gameTimer%60);
				
			}
			else
			{
				gameTimeText.text = "游戏时间:0"+(gameTimer/60)+":00";
			}
		}
	}
	else
	{
		if(gameTimer>=10)
		{
			gameTimeText.text = "游戏时间:00:"+(gameTimer);
				
		}
		else if(gameTimer>0)
		{
			gameTimeText.text = "游戏时间:00:0"+(gameTimer);
				
		}
		else
		{
			gameTimeText.text = "游戏时间:00:00";
		}
	}


	// Each branch swaps one star to starSprites[1] while the count is in its range, and earlier
	// swaps stay. Past timeLines[4] nothing changes. For example, between timeLines[1] and
	// timeLines[2] stars[3] is swapped and the text names the three-star limit.
	if(gameTimer <timeLines[0])
	{ 
		starTimeText.text = "低于"+starLines[0] +"五星";
	}
	else if(gameTimer <timeLines[1])
	{
		stars[4].sprite = starSprites[1];
		starTimeText.text = "低于"+starLines[1] +"四星";
	}
	else if(gameTimer <timeLines[2])
	{
		stars[3].sprite = starSprites[1];
		starTimeText.text = "低于"+starLines[2] +"三星";
	}
	else if(gameTimer <timeLines[3])
	{
		stars[2].sprite = starSprites[1];
		starTimeText.text = "低于"+starLines[3] +"二星";
	}
	else if(gameTimer <timeLines[4])
	{
		stars[1].sprite = starSprites[1];
		starTimeText.text = "低于"+starLines[4] +"一星";
	}
}

}
