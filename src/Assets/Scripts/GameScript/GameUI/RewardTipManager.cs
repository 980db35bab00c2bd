/*
 * Shows reward props one at a time from a queue. showPropTip takes the first prop and compares it
 * with the worn decoration in the same slot. A prop worth no more than the worn one goes straight
 * into the backpack. Otherwise a RewardPropTip is spawned with mode 0 (nothing worn there) or mode
 * 1 or 2 (better than the worn item, split by suit). Spawned tips receive this manager, and the
 * queue moves on through showNowDescTips or showResultDesc. The static RewardOnTip stays true
 * until the queue empties and this object is despawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardTipManager : MonoBehaviour
{
	/// <summary>
	/// Pending props in order; the first one is removed whenever it is shown or stored.
	/// </summary>
	List<PropInfo> showProps = new List<PropInfo> ();
	RewardTipManager rewardTipMgr;
	string[] tips;
	bool suitActive = false;

	public static bool RewardOnTip = false;

	public void initInfo (PropInfo[] rewardProps)
	{
		rewardTipMgr = gameObject.GetComponent<RewardTipManager> ();
		RewardTipManager.RewardOnTip = true;
		showProps = new List<PropInfo> ();
		for (int i = 0; i < rewardProps.Length; i++) {
			showProps.Add (rewardProps [i]);
		}
		Singleton<MapPrefabPoolManager>.Instance.addPool ("RewardPropTip");
		showPropTip ();
	}

	void showPropTip ()
	{
		// A null or empty queue ends the sequence: the flag is cleared and this manager goes back
		// to the pool.
		if (showProps == null || showProps.Count.Equals (0)) {
			RewardTipManager.RewardOnTip = false;
		    Debug.Log("RewardOnTip=false");
			Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (transform);
			return;
		}
		bool hasOne = false;
		PropInfo nowWear = new PropInfo ();
		// The loop breaks on a match, so nowWear is the worn item sharing the slot whenever hasOne
		// is true.
		for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
			nowWear = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.WearDecorationIds [i]);
			if (showProps [0].DecorationID.Equals (nowWear.DecorationID)) {
				hasOne = true;
				break;
			}
		}
		Debug.Log ("showPropTip hasOne=" + hasOne);
		if (hasOne) {
			// A reward worth no more than the worn item goes quietly into the backpack. The next
			// prop is handled by recursion, one level for each such prop in a row.
			if (showProps [0].Worth <= nowWear.Worth) {
				GamePropManager.Instance.addBackPackId (showProps [0].Id, 1);
				showProps.Remove (showProps [0]);
				if (showProps.Count.Equals (0)) {
					RewardTipManager.RewardOnTip = false;
				    Debug.Log("RewardOnTip=false1");
					Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (transform);
					return;
				} else {
					showPropTip ();
				}
			} else {
				bool hasWear = true;
				// Mode 2 is used only when the worn item has a nonzero SuitId listed in the saved
				// WearSuitIds; otherwise mode 1.
				if (nowWear.SuitId != 0) {
					for (int i = 0; i < PrefsUtil.GetArrayInt("WearSuitIds").Length; i++) {
						if (PrefsUtil.GetArrayInt("WearSuitIds") [i].Equals (nowWear.SuitId)) {
							hasWear = false;
							break;
						}
					}
				}
				if (hasWear) {
					GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("RewardPropTip").gameObject;
					obj.transform.parent = transform;
					obj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
					obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					obj.GetComponent<RewardPropTip> ().initInfo (rewardTipMgr, showProps [0], 1);
					showProps.Remove (showProps [0]);
				} else {
					GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("RewardPropTip").gameObject;
					obj.transform.parent = transform;
					obj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
					obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					obj.GetComponent<RewardPropTip> ().initInfo (rewardTipMgr, showProps [0], 2);
					showProps.Remove (showProps [0]);
				}
			}
		} else {
			// No decoration is worn in that slot, so the tip uses mode 0.
			GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("RewardPropTip").gameObject;
			obj.transform.parent = transform;
			obj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
			obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			obj.GetComponent<RewardPropTip> ().initInfo (rewardTipMgr, showProps [0], 0);
			showProps.Remove (showProps [0]);
		}
	}

	/// <summary>
	/// Stores the tips and suit flag, then runs showTips, which shows any extra notices before
	/// moving on to the next prop.
	/// </summary>
	public void showResultDesc (string[] tips, bool suitActive)
	{
		this.tips = tips;
		this.suitActive = suitActive;
		StartCoroutine (showTips ());
	}

	public void showNowDescTips ()
	{
		showPropTip ();
	}

	IEnumerator showTips ()
	{
		Singleton<MapPrefabPoolManager>.Instance.addPool ("GetDropDesc");
		if (suitActive) {
			Singleton<MapPrefabPoolManager>.Instance.addPool ("SuitActiveTip");
			GameObject suitObj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("SuitActiveTip").gameObject;
			suitObj.transform.parent = transform.parent;
			suitObj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
			suitObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			suitObj.GetComponent<SuitActiveTip> ().initInfo (tips [0]);
			yield return new WaitForSeconds (0.3f);
		}
		// A fight-up notice appears only when Effective exceeds MapManager.fightValue, passing the
		// gain and the old value; 1200 against 1000 passes 200 and 1000.
		if (MapManager.fightValue < AngleInfo.Angle.Effective) {
			Singleton<MapPrefabPoolManager>.Instance.addPool ("FightUpTip");
			GameObject tip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("FightUpTip").gameObject;
			tip.transform.parent = transform.parent;
			tip.transform.localScale = new Vector3 (1, 1, 1);
			tip.transform.localPosition = Vector3.zero;
			tip.GetComponent<FightUpTip> ().initInfo (AngleInfo.Angle.Effective - MapManager.fightValue, MapManager.fightValue);
			yield return new WaitForSeconds (1.5f);
		}
		// The queue continues only after the notices' waits, 0.3 s and 1.5 s when each notice is
		// shown.
		tips = null;
		showPropTip ();
	}
}
