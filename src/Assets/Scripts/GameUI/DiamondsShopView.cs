using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石商店：计费点6~11的钻石礼包
/// </summary>
public class DiamondsShopView : MonoBehaviour {
	public Text[] diamondNums;      //各档钻石数量

	/// <summary>
	/// Entry i is the diamond count for pay point 6 + i, e.g. 100 for point 6 and 5 for point 11;
	/// diamondNums needs at least six slots.
	/// </summary>
	private int[] amounts = { 100, 170, 30, 65, 135, 5 };   //计费点6~11获得的钻石数量

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="openStyle">打开方式 2签到界面 3角色界面</param>
	public void initInfo(int openStyle) {
		for (int i = 0; i < amounts.Length; i++) {
			diamondNums[i].text = amounts[i] + "";
		}
	}

	/// <summary>
	/// 购买按钮：参数为计费点6~11
	/// </summary>
	public void BtnBuyClick(int payPoint) {
		SoundManager.getInstance().Play(SoundInfo.getMusicName(4));
		GameManager.getPayInstance().pay(payPoint);
	}

	/// <summary>
	/// 关闭当前窗口
	/// </summary>
	public void OnBtnCloseClick() {
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
	}
}
