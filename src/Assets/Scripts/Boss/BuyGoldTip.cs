/*
 * Runs a popup that trades 10 diamonds for 10000 gold. initInfo records whether the popup was
 * opened from the map (1) or the game scene (0); for the map it sets MapTopInfo.onTipState until
 * the popup closes. The diamond count and the red or white cost colour refresh on open, after a
 * purchase, and whenever the static updateInfo flag is set. With fewer than 10 diamonds, a click
 * goes to the payment call instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买金币Pop
/// </summary>
public class BuyGoldTip : MonoBehaviour {

	private int openStyle;//打开方式0游戏场景 1地图场景
	public Text currentInfo;
	public Text needInfo;

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="openStyle">Open style.</param>
	public void initInfo(int openStyle){
		this.openStyle = openStyle;
		if (openStyle.Equals (1)) {
			MapTopInfo.onTipState = true;
		}
		//更新当前钻石数量和消耗钻石数量
		if (AngleInfo.Angle.Diamonds < 10) {
			needInfo.color = ColorUtil._red;
		} else {
			needInfo.color = ColorUtil._white;
		}
		currentInfo.text = "" + AngleInfo.Angle.Diamonds;
	}

	//更新窗口数据
	public static bool updateInfo = false;
	/// <summary>
	/// updateInfo is static, so the first instance whose Update sees it clears it.
	/// </summary>
	void Update(){
		if (updateInfo) {
			updateInfo = false;
			//更新当前钻石数量和消耗钻石数量
			if (AngleInfo.Angle.Diamonds < 10) {
				needInfo.color = ColorUtil._red;
			} else {
				needInfo.color = ColorUtil._white;
			}
			currentInfo.text = "" + AngleInfo.Angle.Diamonds;
		}
	}

	/// <summary>
	/// 领取金币控件响应事件
	/// </summary>
	public void GetGoldClick(){
		Singleton<MapPrefabPoolManager>.Instance.addPool ("GetDropDesc");
		if (AngleInfo.Angle.Diamonds >= 10) {
			AngleInfo.Angle.Gold += 10000;
			AngleInfo.Angle.Diamonds -= 10;
			//更新当前钻石数量和消耗钻石数量
			if (AngleInfo.Angle.Diamonds < 10) {
				needInfo.color = ColorUtil._red;
			} else {
				needInfo.color = ColorUtil._white;
			}
			currentInfo.text = "" + AngleInfo.Angle.Diamonds;
			GameObject item = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("GetDropDesc").gameObject;
			item.transform.parent = transform.parent;
			item.GetComponent <RectTransform>().localPosition = Vector3.zero;
			item.GetComponent <RectTransform>().localScale = new Vector3 (1, 1, 1);
			item.GetComponent <GetDropDesc> ().initInfo ("金币＋10000!");
			MapTopInfo.updateInfo = true;			
		} else {
			GameManager.getPayInstance ().pay (7);
		}
	}

	/// <summary>
	/// 关闭当前窗口
	/// </summary>
	public void OnBtnCloseClick(){
		if (openStyle.Equals (1)) {
			MapTopInfo.onTipState = false;
		}
		// The popup goes back to the MapPrefabPoolManager pool instead of being destroyed.
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (transform);
	}
}
