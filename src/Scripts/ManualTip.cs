/*
 * Sells stamina for diamonds in a popup with two options: one point for 2 diamonds or five points
 * for 10, chosen through choice_type by BtnManual1Click and BtnManual5Click. initInfo must run
 * first. It fills the price and balance texts and may start a coroutine that redraws the
 * regeneration countdown each second from MapManager.manualElapsed and PlayerPrefs flags.
 * BtnBuyClick takes diamonds from AngleInfo.Angle, raises MapTopInfo.updateInfo, and shows a
 * reward tip and a delayed description, or opens payment when the balance is short. BtnCloseClick
 * clears the shared tip state and returns the popup to the pool.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ManualTip : MonoBehaviour 
{
	public Text dimaonsCount;		//体力需要多少钻石
	public Text currentDiamons;     //当前拥有多少钻石
	public Text timer;	
	private int choice_type;
	public Image choiceImg;
	/// <summary>
	/// Set by initInfo; only the value 1 makes the popup raise MapTopInfo.onTipState on opening and
	/// clear it again in BtnCloseClick.
	/// </summary>
	private int openStyle;
	
	public void initInfo(int openStyle)
	{
		this.openStyle = openStyle;
		if(openStyle.Equals(1))
		{
			MapTopInfo.onTipState=true;
		}
		
		// choice_type is read here, not set, so the price and its colour follow whichever option
		// was last chosen on this component; a fresh component has 0, the one-point option. Red
		// marks a balance below the price.
		if(AngleInfo.Angle.Diamonds < (choice_type > 0 ? 10 : 2))
			dimaonsCount.color = ColorUtil._red;
		else 
			dimaonsCount.color = ColorUtil._white;
		if(choice_type > 0)
			dimaonsCount.text = "10";
		else
		dimaonsCount.text = "2";
		currentDiamons.text = AngleInfo.Angle.Diamonds + "";
		if(PlayerPrefs.GetInt("startRevivorManual") > 0)
			StartCoroutine(updateManual());
		else if (PlayerPrefs.GetInt("AngelManual") < 5)
			StartCoroutine(updateManual());
		else initManualInfo();

	}
	//更新体力时间
	IEnumerator updateManual()
	{
		// Repeats once a second only while the PlayerPrefs regeneration flag stays above zero; a
		// purchase that zeroes the flag ends the loop at its next check.
		while( PlayerPrefs.GetInt("startRevivorManual") > 0)
		{
			// The countdown spans 600 seconds. For example, 135 elapsed seconds leaves 465, which
			// updateManualTime shows as 07:45 (465/60 = 7, 465%60 = 45).
			if(MapManager.manualElapsed <= 10 * 60)
			{
				if(PlayerPrefs.GetInt("AngelManual") < 5)
				{
					updateManualTime( 10*60  - MapManager.manualElapsed);
				}
				else initManualInfo();
			}
			else
			{
				initManualInfo();
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	private void updateManualTime(int time)
	{
		// Builds mm:ss with zero padding. Callers pass 0 to 600: 600 takes the ten-minute branch
		// and shows 10:00, and 9 shows 00:09.
		if(time >= 60)
		{
			if( time/60  < 10 )
			{
				if(time % 60 < 10)
					timer.text = "剩余时间 0" + (time/60)+ ":0"+(time%60);
				else timer.text = "剩余时间 0" + (time/60)+ ":"+(time%60);
			}
			else 
			{
				if(time % 60 < 10)
					timer.text = "剩余时间 " + (time/60)+ ":0"+(time%60);
				else timer.text = "剩余时间 " + (time/60)+ ":"+(time%60);
			}
		}
		else 
		{
			if(time % 60 < 10)
				timer.text = "剩余时间 00:0" + time % 60;
			else timer.text = "剩余时间 00:" + time % 60;
		}
	}
	private void initManualInfo()
	{
		// Clears the countdown only once stamina is 5 or more; below that the timer text is left
		// as it was.
		if(AngleInfo.Angle.Manual >= 5)
		{
			timer.text = "";
		}
	}
	private IEnumerator showDesc()
	{
		// The 0.3 s wait makes the description appear after the reward tip created in BtnBuyClick.
		yield return new WaitForSeconds(0.3f);
		// The prefab is registered with the pool before spawning. The text names 5 or 1 stamina
		// points, depending on the option selected when the wait ends.
		Singleton<MapPrefabPoolManager>.Instance.addPool("GetDropDesc");
		GameObject dropDesc =Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("GetDropDesc").gameObject;
		dropDesc.transform.parent = this.transform.parent;	
		dropDesc.GetComponent<RectTransform>().localPosition = Vector3.zero;
		dropDesc.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		dropDesc.GetComponent<GetDropDesc>().initInfo(choice_type > 0 ? "获得体力5点":"获得体力1点");
	}
	public void BtnBuyClick()
	{
		if(choice_type > 0)
		{
			if(AngleInfo.Angle.Diamonds >= 10)
			{
				// The five-point purchase always stops regeneration by zeroing the PlayerPrefs
				// flag and clearing the timer, whatever the resulting stamina.
				AngleInfo.Angle.Manual += 5;
				PlayerPrefs.SetInt("startRevivorManual",0);
				timer.text = "";
				AngleInfo.Angle.Diamonds -= 10;
				MapTopInfo.updateInfo = true;
				if(AngleInfo.Angle.Diamonds < 10)
					dimaonsCount.color = ColorUtil._red;
				else 
					dimaonsCount.color = ColorUtil._white;
				currentDiamons.text = AngleInfo.Angle.Diamonds + "";
				// The reward tip is instantiated directly, not taken from the pool, then parented
				// beside this popup and reset to unit scale and centre. The argument 9 here and 8
				// in the one-point branch select the tip for each purchase.
				GameObject rewardTip =  UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Pool/SignReward"), Vector3.zero, Quaternion.identity );
				rewardTip.transform.parent = this.transform.parent;
				rewardTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				rewardTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
				rewardTip.GetComponent<SignRewardTip>().initInfo(9);
				StartCoroutine(showDesc());
				
			}
			else // 弹出钻石不足
			{
				// Not enough diamonds: opens payment with code 7, and neither stamina nor diamonds
				// change.
				GameManager.getPayInstance().pay(7);
				
			}
		}
			
		else 
		{
			
			if(AngleInfo.Angle.Diamonds >= 2)
			{
				AngleInfo.Angle.Manual ++;
					// A single point stops regeneration only when it brings stamina to 5 or more.
					if(AngleInfo.Angle.Manual >= 5)
					{
						
						PlayerPrefs.SetInt("startRevivorManual",0);
						timer.text = "";
					}
				AngleInfo.Angle.Diamonds -= 2;
				MapTopInfo.updateInfo = true;
				if(AngleInfo.Angle.Diamonds < 2)
					dimaonsCount.color = ColorUtil._red;
				else 
					dimaonsCount.color = ColorUtil._white;
				currentDiamons.text = AngleInfo.Angle.Diamonds + "";
				GameObject rewardTip =  UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Pool/SignReward"), Vector3.zero, Quaternion.identity );
				rewardTip.transform.parent = this.transform.parent;
				rewardTip.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				rewardTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
				rewardTip.GetComponent<SignRewardTip>().initInfo(8);
				StartCoroutine(showDesc());
				//获得体力1点
			}
			else // 弹出钻石不足
			{
				GameManager.getPayInstance().pay(7);
				
			}
		}
	}
	
	public void BtnCloseClick()
	{
		// Mirrors initInfo, so only a popup that raised the shared tip state clears it.
		if(openStyle.Equals(1))
		{
			MapTopInfo.onTipState = false;
		}
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// Returns this popup to the shared spawn pool rather than destroying it.
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
	}

	public void BtnManual1Click()
	{
		// Choosing an option changes only the price text, its colour and the highlight position;
		// the purchase itself happens in BtnBuyClick.
		choice_type = 0;
		dimaonsCount.text = "2";
		if(AngleInfo.Angle.Diamonds < 2)
			dimaonsCount.color = ColorUtil._red;
		else 
			dimaonsCount.color = ColorUtil._white;
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// Moves the highlight under the one-point option; BtnManual5Click uses x = 172 for the
		// other option.
		choiceImg.GetComponent<RectTransform>().localPosition = new Vector3(-110,4,0);
	}

	public void BtnManual5Click()
	{
		choice_type = 1;
		dimaonsCount.text = "10";
		if(AngleInfo.Angle.Diamonds < 10)
			dimaonsCount.color = ColorUtil._red;
		else
			dimaonsCount.color = ColorUtil._white;
        SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		choiceImg.GetComponent<RectTransform>().localPosition = new Vector3(172,4,0);
	}
}
