/*
 * Connects game code with the Android activity in both directions. Outgoing calls fetch the
 * current activity from UnityPlayer and invoke a named Java method on it for payment, quitting,
 * logging, ads and level events. Methods that take a string, such as paySuccess and payFail, read
 * messages whose fields are split on ';'. The static payState becomes PAY_REQUEST in pay, then
 * PAY_SUCCESS or PAY_FAIL when a result method runs, and payPoint records the point of that
 * result. Results persist through PlayerPrefs as a per-point payFailPoint_N flag and, on success,
 * as the reward picked by prop id.
 */
using UnityEngine;
using System;

public class GamePayImpl : MonoBehaviour, GamePay {
	/// <summary>
	/// Written only by paySuccess and payFail from the first field of their message, so it holds
	/// the point of the latest result rather than the one last passed to pay.
	/// </summary>
	public static int payPoint;//计费点
    /// <summary>
    /// When false, pay grants at once and the static bridge calls return early, except doMoreGame,
    /// which has no check; quitRequest quits locally instead.
    /// </summary>
    public static bool payInAndroid = true;
    /// <summary>
    /// Starts at PAY_END; pay and GamePayTip.initInfo set PAY_REQUEST and the result methods set
    /// PAY_SUCCESS or PAY_FAIL, and nothing shown sets it back to PAY_END.
    /// </summary>
    public static Pay_State payState = Pay_State.PAY_END;
    public void pay(int payPointNum) {
		payState = Pay_State.PAY_REQUEST;
		if (payInAndroid) {
			// Nothing here waits for the outcome: the point is sent to showPayADV as a decimal
			// string, and payState stays PAY_REQUEST until paySuccess or payFail runs.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("showPayADV", payPointNum + ""); 
		} else {
			paySuccess(payPointNum + "");
		}
    }

	/// <summary>
	/// Message format is point;propId;propNum. For example, "3;6;50" sets payPoint to 3, clears
	/// payFailPoint_3, sets PAY_SUCCESS and adds 50 diamonds through case 6.
	/// </summary>
	public void paySuccess(string msg) {
		string[] infos = msg.Split(';');
		payPoint = int.Parse (infos[0]);
		int propId = int.Parse(infos[1]);
		int propNum = int.Parse(infos[2]);
		// Clears any mark that an earlier payFail left for this same point.
		PlayerPrefs.SetInt ("payFailPoint_" + payPoint, 0);
		payState = Pay_State.PAY_SUCCESS; 
		PayInfo payInfo = PayInfo.getPayInfo (payPoint);
		// Runs after payState is already PAY_SUCCESS, so the state reads success even if granting
		// the reward throws.
		dealEventDone (propId, propNum);
	}

	/// <summary>
	/// Prop ids outside 1 to 6 grant nothing; propNum is read only by cases 3 and 6.
	/// </summary>
	private void dealEventDone(int propId, int propNum) {
		switch (propId) {
		case 1:
			PlayerPrefs.SetInt("hasWing", 1);
			// Copies into an array one longer and puts 310001 last, e.g. [a, b] becomes [a, b,
			// 310001]; running this case again appends another copy.
			int [] wears = new int[GamePropManager.Instance.WearDecorationIds.Length + 1];
			for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
				wears[i] = GamePropManager.Instance.WearDecorationIds[i];
			}
			wears[GamePropManager.Instance.WearDecorationIds.Length] = 310001;
			GamePropManager.Instance.WearDecorationIds = wears;
			GamePropManager.Instance.refrashAnglePreprotyInfos();
			break;
		case 2:
			PlayerPrefs.SetInt("BugSuitSuccess", 1);
			break;
		case 3:
			//增加10000金币
			AngleInfo.Angle.Gold += 10000;
			// propNum replaces the stored level count here rather than adding to it.
			PlayerPrefs.SetInt("GoldLevelTimes", propNum);//重置关卡次数
			PlayerPrefs.SetInt("IsGoldLevel", 1);
			PlayerPrefs.SetInt("HasBuyGold", 1);
			break;
		case 4:
			PlayerPrefs.SetInt("AngleResourse", 3);
			GlobalManager.loadAngle();
			//将一些数据置零
			NPCPropertyInfo angleInfo = ReadConfigureInfo.ReadNpcInfo(100002);
			PrefsUtil.SetArrayInt("SkillIds", angleInfo.SkillIds);
			PlayerPrefs.SetInt("BaseSidestep", angleInfo.Sidestep);
			PlayerPrefs.SetInt("BaseCrit", angleInfo.Crit);
			PlayerPrefs.SetInt("Energy", angleInfo.Energy);
			PlayerPrefs.SetInt("BaseHealth", angleInfo.Health);
			PlayerPrefs.SetInt("BaseProtectLevel", angleInfo.ProtectLevel);
			PlayerPrefs.SetInt("BaseAttackLevel", angleInfo.AttackLevel);
			PlayerPrefs.SetFloat("AtkTime", angleInfo.AtkTime);
			PlayerPrefs.SetFloat("HurtRatio", 0f);
			PlayerPrefs.SetFloat("WalkSpeed", angleInfo.WalkSpeed);//移动速度
			GamePropManager.Instance.refrashAnglePreprotyInfos ();
			break;
		case 5:
			// Does what cases 1 and 2 do and also clears the fail flags of points 1 and 2.
			PlayerPrefs.SetInt("BugSuitSuccess", 1);
			PlayerPrefs.SetInt("payFailPoint_1", 0);
			PlayerPrefs.SetInt("payFailPoint_2", 0);
			PlayerPrefs.SetInt("hasWing", 1);
			int [] wears23 = new int[GamePropManager.Instance.WearDecorationIds.Length + 1];
			for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
				wears23[i] = GamePropManager.Instance.WearDecorationIds[i];
			}
			wears23[GamePropManager.Instance.WearDecorationIds.Length] = 310001;
			GamePropManager.Instance.WearDecorationIds = wears23;
			GamePropManager.Instance.refrashAnglePreprotyInfos();
			break;
		case 6:
			//增加喜钻
			AngleInfo.Angle.Diamonds += propNum;
			// Raised here and not cleared anywhere in this class.
			MapTopInfo.updateInfo = true;
			break;
		}
	}

	/// <summary>
	/// Reads only the first field, so "4" and "4;1;1" both mark point 4. The flag set to 1 below is
	/// cleared by a later paySuccess for the same point.
	/// </summary>
	public void payFail(string msg) {
		string[] infos = msg.Split(';');
		payPoint = int.Parse(infos[0]);
		printLog ("Unity payFail " + payPoint);
        payState = Pay_State.PAY_FAIL;
		PlayerPrefs.SetInt ("payFailPoint_" + payPoint, 1);
	}

	public void setVoiceSwitch(string open) {
		printLog ("Unity setVoiceSwitch " + open);
		// Any value other than exactly "true", case included, stores 0.
		if (open == "true") {
			PlayerPrefs.SetInt ("OpenSound", 1);
		} else {
			PlayerPrefs.SetInt ("OpenSound", 0);
		}
	}

	public void SetCardType(string type) {
		PlayerPrefs.SetInt ("CardType", int.Parse (type));
	}

	/// <summary>
	/// Reads BgVoice and SoundVoice, not the OpenSound key that setVoiceSwitch writes. A missing
	/// key reads as 0 and so disables and stops that channel.
	/// </summary>
	private void initVoiceSet() {
		if (PlayerPrefs.GetInt ("BgVoice") == 1) {
			if (AudioManager.getInstance () != null) {
				AudioManager.getInstance ().setAllowPlay (true);
				AudioManager.getInstance ().Play (SoundInfo.getMusicName (1));
			}
		} else {
			if (AudioManager.getInstance () != null) {
				AudioManager.getInstance ().setAllowPlay (false);
				AudioManager.getInstance ().Stop ();
			}
		}
		if (PlayerPrefs.GetInt ("SoundVoice") == 1) {
			if (SoundManager.getInstance () != null) {
				SoundManager.getInstance ().setAllowPlay (true);
			}
		} else {
			if (SoundManager.getInstance () != null) {
				SoundManager.getInstance ().setAllowPlay (false);
				SoundManager.getInstance ().Clean ();
			}
		}
	}

	/// <summary>
	/// Expects name;version, and ProjectName is stored before the second field is read.
	/// </summary>
	public void setProjectInfo(string info) {
		string[] preNames = info.Split (';');
		PlayerPrefs.SetString ("ProjectName", preNames[0]);
		PlayerPrefs.SetString ("Version", preNames [1]);
	}

	/// <summary>
	/// Off Android it stores QuitTime as day, hour and minute (the 5th at 14:30 gives "051430") and
	/// quits. On Android it only asks the activity; QuitGame with "true" is the path that quits.
	/// </summary>
	public static void quitRequest() {
		if (!payInAndroid) {
			PlayerPrefs.SetString ("QuitTime", DateTime.Now.ToString ("ddHHmm"));
			Application.Quit ();
			return;
		}
		if (payInAndroid) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("quitGameRequest"); 
		}
	}

	public void QuitGame(string quit) {
		// Any other answer leaves the game running and QuitTime unchanged.
		if (quit == "true") {
			PlayerPrefs.SetString ("QuitTime", DateTime.Now.ToString ("ddHHmm"));
			Application.Quit();
		}
	}

	public static void printLog(string msg) {
		// Off Android the message is dropped, not written to Unity's log.
		if (!payInAndroid) {
			return;
		}
		if (payInAndroid) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("printLog", msg); 
		}
	}

	public static void showADV() {
		if (!payInAndroid) {
			return;
		}
		if (payInAndroid) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("showADV"); 
		}
	}

	public static void initADV() {
		if (!payInAndroid) {
			return;
		}
		if (payInAndroid) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("initADV"); 
		}
	}

	/// <summary>
	/// Sends two labels to markUserCostom: level 7 gives "enter_7" and "enter_level7". Pass and
	/// fail put a leading underscore on the first label, as in "_pass_7".
	/// </summary>
	public static void enterLevel(int levelId) {
		if (!payInAndroid) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("markUserCostom", "enter_" + levelId, "enter_level" + levelId); 
	}

	public static void passLevel(int levelId) {
		if (!payInAndroid) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("markUserCostom", "_pass_" + levelId, "pass_level" + levelId); 
	}

	public static void failLevel(int levelId) {
		if (!payInAndroid) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("markUserCostom", "_fail_" + levelId, "fail_level" + levelId); 
	}

	public static void doMoreGame() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("doMoreGame"); 
	}
}
