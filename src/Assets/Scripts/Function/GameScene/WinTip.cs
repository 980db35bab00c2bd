/*
 * Shows the win result panel and its rewards. initView reads ResultManager.resultInfo, adds the
 * rewarded manual and gold to AngleInfo.Angle, draws gold and score as one sprite per digit, and
 * starts two coroutines. loadResource spawns pooled effects and flies each rewarded prop icon into
 * a row. It then sends props that are no better than the worn decoration in their slot to the
 * backpack, and shows the rest in a RewardTipManager popup. resultOver, set only at the end of
 * that path, gates BtnGameClick, which returns to MapScene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
//绘制奖励
public class WinTip:MonoBehaviour {
	
	/// <summary>
	/// Digit images, most significant digit first; the largest branch in initDataInfo needs seven,
	/// and score and gold each need that many.
	/// </summary>
	public Image[] score;																//分
	public Image[] gold;																//金币
	/// <summary>
	/// Indexed by digit value, so entry k must be the sprite for digit k; manual also indexes it
	/// directly with RewardManual.
	/// </summary>
	public Sprite[] numSprites;															//数字
	public Image manual;		 														//奖励的耐久度

	private WinTip winTip;
	public  GameObject winPart;															//胜利部分
	public GameObject manualPart;														//体力部分

	private bool isGoldLevel;

	private ResultInfo result;

	/// <summary>
	/// Built in loadResource from the rewarded props that were not put straight into the backpack;
	/// showRewardTipManager reads it.
	/// </summary>
	private List<PropInfo> showProps;

	/// <summary>
	/// initView resets it to false; it turns true either in showRewardTipManager or at once when
	/// the result has no props.
	/// </summary>
	private bool resultOver; // 提示弹框消失后，才可以点击

	public void initView() {
		StartCoroutine (playBgSound ());
		// Clears the static flag so BtnGameClick is not held back by a tip state left over from
		// earlier.
		RewardTipManager.RewardOnTip = false;
		resultOver = false;
		result = ResultManager.resultInfo;
		winTip = gameObject.GetComponent<WinTip> ();
		//统计耐久度
		AngleInfo.Angle.Manual += result.RewardManual;

		// The AngleInfo.Angle.Manual check runs after the reward is added, so a reward that brings
		// the total to 5 or more also resets the startRevivorManual preference to 0.
		if (AngleInfo.Angle.Manual >= 5) {
			PlayerPrefs.SetInt ("startRevivorManual", 0);
		}
		//统计金币
		AngleInfo.Angle.Gold += result.RewardGold;

		// RewardManual is used as the sprite index, so it must be a single value from 0 to
		// numSprites.Length - 1.
		manual.sprite = numSprites [result.RewardManual];
		initDataInfo ();
		winPart.SetActive (true);
		// With no manual reward the manual part is hidden, so only gold and score show.
		if (result.RewardManual.Equals (0)) {
			manualPart.SetActive (false);
		} else {
			manualPart.SetActive(true);
		}
		// Started last, after the digits are drawn, so the effects and prop animation play over a
		// filled panel.
		StartCoroutine (loadResource ());
	}

	/// <summary>
	/// Plays SoundInfo music 9 through SoundManager, waits 8 seconds, forces a garbage collection,
	/// then plays music 2 through AudioManager.
	/// </summary>
	IEnumerator playBgSound() {
		SoundManager.getInstance ().Play (SoundInfo.getMusicName(9));
		yield return new WaitForSeconds (8f);
		GC.Collect();
		AudioManager.getInstance ().Play (SoundInfo.getMusicName(2));
	}

	/// <summary>
	/// 初始化金币
	/// </summary>
	void initDataInfo () {
		
		//金币
		int score1 = result.RewardScore;
		int gold1 = result.RewardGold;
		// The number of digits comes from the value's size. The first n images are shown and the
		// rest hidden, and image k gets digit (value / 10^(n-1-k)) % 10. For example, gold 345
		// takes the < 1000 branch: gold[0] = 3, gold[1] = 345 % 100 / 10 = 4, gold[2] = 5, and
		// gold[3] onward are hidden. Values of 10,000,000 or more match no branch and leave the
		// images as they were. A negative value would be used as a sprite index, so the value is
		// assumed to be non-negative.
		if (gold1 < 10) {
			for (int i = 0; i < 1; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 1; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1];
		} else if (gold1 < 100) {
			for (int i = 0; i < 2; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 2; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 10];
			gold [1].sprite = numSprites [gold1 % 10];
		} else if (gold1 < 1000) {
			for (int i = 0; i < 3; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 3; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 100];
			gold [1].sprite = numSprites [gold1 % 100 / 10];
			gold [2].sprite = numSprites [gold1 % 100 % 10];
		} else if (gold1 < 10000) {
			for (int i = 0; i < 4; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 4; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 1000];
			gold [1].sprite = numSprites [gold1 % 1000 / 100];
			gold [2].sprite = numSprites [gold1 % 1000 % 100 / 10];
			gold [3].sprite = numSprites [gold1 % 1000 % 100 % 10];
		} else if (gold1 < 100000) {
			for (int i = 0; i < 5; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 5; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 10000];
			gold [1].sprite = numSprites [gold1 % 10000 / 1000];
			gold [2].sprite = numSprites [gold1 % 10000 % 1000 / 100];
			gold [3].sprite = numSprites [gold1 % 10000 % 1000 % 100 / 10];
			gold [4].sprite = numSprites [gold1 % 10000 % 1000 % 100 % 10];
		} else if (gold1 < 1000000) {
			for (int i = 0; i < 6; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 6; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 100000];
			gold [1].sprite = numSprites [gold1 % 100000 / 10000];
			gold [2].sprite = numSprites [gold1 % 100000 % 10000 / 1000];
			gold [3].sprite = numSprites [gold1 % 100000 % 10000 % 1000 / 100];
			gold [4].sprite = numSprites [gold1 % 100000 % 10000 % 1000 % 100 / 10];
			gold [5].sprite = numSprites [gold1 % 100000 % 10000 % 1000 % 100 % 10];
		} else if (gold1 < 10000000) {
			for (int i = 0; i < 7; i++) {
				gold [i].gameObject.SetActive (true);
			}
			for (int i = 7; i < gold.Length; i++) {
				gold [i].gameObject.SetActive (false);
			}
			gold [0].sprite = numSprites [gold1 / 1000000];
			gold [1].sprite = numSprites [gold1 % 1000000 / 100000];
			gold [2].sprite = numSprites [gold1 % 1000000 % 100000 / 10000];
			gold [3].sprite = numSprites [gold1 % 1000000 % 100000 % 10000 / 1000];
			gold [4].sprite = numSprites [gold1 % 1000000 % 100000 % 10000 % 1000 / 100];
			gold [5].sprite = numSprites [gold1 % 1000000 % 100000 % 10000 % 1000 % 100 / 10];
			gold [6].sprite = numSprites [gold1 % 1000000 % 100000 % 10000 % 1000 % 100 % 10];
		} 
		//分数
		if (score1 < 10) {
			for (int i = 0; i < 1; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 1; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1];
		} else if (score1 < 100) {
			for (int i = 0; i < 2; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 2; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 10];
			score [1].sprite = numSprites [score1 % 10];
		} else if (score1 < 1000) {
			for (int i = 0; i < 3; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 3; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 100];
			score [1].sprite = numSprites [score1 % 100 / 10];
			score [2].sprite = numSprites [score1 % 100 % 10];
		} else if (score1 < 10000) {
			for (int i = 0; i < 4; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 4; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 1000];
			score [1].sprite = numSprites [score1 % 1000 / 100];
			score [2].sprite = numSprites [score1 % 1000 % 100 / 10];
			score [3].sprite = numSprites [score1 % 1000 % 100 % 10];
		} else if (score1 < 100000) {
			for (int i = 0; i < 5; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 5; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 10000];
			score [1].sprite = numSprites [score1 % 10000 / 1000];
			score [2].sprite = numSprites [score1 % 10000 % 1000 / 100];
			score [3].sprite = numSprites [score1 % 10000 % 1000 % 100 / 10];
			score [4].sprite = numSprites [score1 % 10000 % 1000 % 100 % 10];
		} else if (score1 < 1000000) {
			for (int i = 0; i < 6; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 6; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 100000];
			score [1].sprite = numSprites [score1 % 100000 / 10000];
			score [2].sprite = numSprites [score1 % 100000 % 10000 / 1000];
			score [3].sprite = numSprites [score1 % 100000 % 10000 % 1000 / 100];
			score [4].sprite = numSprites [score1 % 100000 % 10000 % 1000 % 100 / 10];
			score [5].sprite = numSprites [score1 % 100000 % 10000 % 1000 % 100 % 10];
		} else if (score1 < 10000000) {
			for (int i = 0; i < 7; i++) {
				score [i].gameObject.SetActive (true);
			}
			for (int i = 7; i < score.Length; i++) {
				score [i].gameObject.SetActive (false);
			}
			score [0].sprite = numSprites [score1 / 1000000];
			score [1].sprite = numSprites [score1 % 1000000 / 100000];
			score [2].sprite = numSprites [score1 % 1000000 % 100000 / 10000];
			score [3].sprite = numSprites [score1 % 1000000 % 100000 % 10000 / 1000];
			score [4].sprite = numSprites [score1 % 1000000 % 100000 % 10000 % 1000 / 100];
			score [5].sprite = numSprites [score1 % 1000000 % 100000 % 10000 % 1000 % 100 / 10];
			score [6].sprite = numSprites [score1 % 1000000 % 100000 % 10000 % 1000 % 100 % 10];
		}
	}

	/// <summary>
	/// 请求资源（开盒子的效果）
	/// </summary>
	/// <returns></returns>
	IEnumerator loadResource() {
		// Waits 0.8 seconds after initView before any effect appears.
		yield return new WaitForSeconds(0.8f);
		//显示黑太阳效果
		MapPrefabPoolManager.Instance.addPool("ResultLight");
		MapPrefabPoolManager.Instance.addPool("result_dun");
		MapPrefabPoolManager.Instance.addPool("result_arrow");
		// Waits one frame after registering the pools before spawning from them.
		yield return 0;
		GameObject dun = MapPrefabPoolManager.Instance.spawnPool.Spawn("result_dun").gameObject;
		// Each effect is parented to this object's grandparent, not to this panel, and placed at
		// fixed local coordinates.
		dun.transform.parent = transform.parent.parent;
		dun.transform.localScale = new Vector3 (1f, 1f, 1f);
		dun.transform.localPosition =new Vector3(0.04f, 1.86f, 0f);
		GameObject arrow = MapPrefabPoolManager.Instance.spawnPool.Spawn("result_arrow").gameObject;
		arrow.transform.parent = transform.parent.parent;
		arrow.transform.localScale = new Vector3(1f, 1f, 1f);
		arrow.transform.localPosition = new Vector3(0.01f, 4.3f, 0f);
		// The light effect appears 0.3 seconds after the dun and arrow.
		yield return new WaitForSeconds(0.3f);
		GameObject light = MapPrefabPoolManager.Instance.spawnPool.Spawn("ResultLight").gameObject;
		light.transform.parent = transform.parent.parent;
		light.transform.localScale = new Vector3(1f, 1f, 1f);
		light.transform.localPosition = new Vector3(0f, 1.53f, 0f);

		// 道具飞入页面
		List<PropInfo> resultProps = new List<PropInfo>();
		// Props are animated only when the result has prop ids; otherwise the screen is marked
		// done and showADV is called immediately.
		if(result.PropIds != null && result.PropIds.Length > 0) {
			float val = 0f;
			float time = 0.5f;
			// rate is 1 / time, so adding deltaTime * rate each frame takes val from 0 to 1 in
			// about time seconds.
			double rate = 1d / time;
			yield return new WaitForSeconds(1.0f);
			MapPrefabPoolManager.Instance.addPool ("PropGUIPrefab");
			int count = 0;
			for (int i = 0; i < result.PropIds.Length; i++){
				// PropNums[i] is the copy count for PropIds[i], and each copy gets its own icon
				// and its own resultProps entry.
				for (int j = 0; j < result.PropNums[i]; j++) {
					GameObject prop = MapPrefabPoolManager.Instance.spawnPool.Spawn ("PropGUIPrefab").gameObject;
					prop.transform.parent = transform;
					prop.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
					prop.GetComponent<RectTransform> ().localPosition = new Vector3 (0f, -140f, 0f);
					prop.GetComponent<PropGUIView> ().initInfo (ReadConfigureInfo.getPropInfo (result.PropIds[i]));
					resultProps.Add (ReadConfigureInfo.getPropInfo (result.PropIds[i]));
					val = 0;
					time = 0.3f;
					rate = 1d / time;
					// Icons fly one after another, because the coroutine yields inside this loop
					// until the current one arrives. The target slot x is -188 + count * 94,
					// giving -188, -94, 0, 94, 188 for counts 0 to 4, at y -216. Movement is eased
					// by Tween.easeOutBack.
					while (val < 1f) {
						val += (float)(Time.deltaTime * rate);
						prop.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (new Vector3 (0f, -140f, 0f), new Vector3 (-188f + count * 94f, -216f, 0f),Tween.easeOutBack(0,1,val));
						yield return 0;
					}
					// Snaps to the exact slot because val can end above 1. The post-increment
					// moves the next icon one slot to the right.
					prop.GetComponent<RectTransform> ().localPosition = new Vector3 (-188f + (count++) * 94, -216f, 0f);
				}
			}
			// Holds the worn Worth for each DecorationID from 1 to 6 at index DecorationID - 1. A
			// slot with nothing worn stays 0.
			int[] wearWorths=new int[6];
			showProps = new List<PropInfo> ();
			for(int m=0;m<GamePropManager.Instance.WearDecorationIds.Length;m++)
			{
				PropInfo wearOne = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.WearDecorationIds[m]);
				// Worn items with DecorationID 7 have no slot in wearWorths and are skipped.
				if(wearOne.DecorationID != 7)
					wearWorths [wearOne.DecorationID - 1] = wearOne.Worth;
			}
			for(int n=0;n<resultProps.Count;n++)
			{
				// A reward whose Worth is at most the worn item's Worth in the same slot goes to
				// the backpack. A reward with DecorationID 7, or one with higher Worth, is shown.
				// For example, with a worn slot-2 item worth 50, a slot-2 reward worth 40 goes to
				// the backpack and one worth 60 is shown.
				if(resultProps[n].DecorationID != 7 && resultProps[n].Worth<=wearWorths[resultProps[n].DecorationID-1])
				{
					GamePropManager.Instance.addBackPackId(resultProps[n].Id,1); // 背包道具
				}
				else
				{
					showProps.Add(resultProps[n]);
				}
			}
			yield return new WaitForSeconds(0.2f);
			// Called after the last icon lands and a 0.2 second pause.
			showRewardTipManager();
		} else {
			resultOver = true;
			GamePayImpl.showADV ();
		}
	}

	/// <summary>
	/// Marks the result as finished before showing the popup. The popup is spawned under this panel
	/// at its centre with the props to show. If no props remain, showADV is called instead.
	/// </summary>
	public void showRewardTipManager() {
		resultOver = true;
		if (showProps.Count > 0) { 
			MapPrefabPoolManager.Instance.addPool ("RewardTipManager");
			GameObject rewardTip = MapPrefabPoolManager.Instance.spawnPool.Spawn ("RewardTipManager").gameObject;
			rewardTip.transform.parent = transform;
			rewardTip.GetComponent<RectTransform> ().localPosition = Vector3.zero;
			rewardTip.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			rewardTip.GetComponent<RewardTipManager> ().initInfo (showProps.ToArray());
		} else {
			GamePayImpl.showADV ();
		}
	}
	public void BtnGameClick()
	{
		// Leaves only when the result sequence has finished and no reward tip is open. LastScene
		// is stored as WinScene before MapScene is loaded.
		if (resultOver && !RewardTipManager.RewardOnTip) {
			PlayerPrefs.SetString("LastScene", "WinScene"); 
			Application.LoadLevel ("MapScene");
		}
	}


}
