/*
 * Shows one backpack cell for a PropInfo. initInfo records the cell's seq and its owning
 * GridViewManager, turns on the icon, quality frame and background, and writes the stack count. It
 * then calls updateInfo for the sprites and sets the canUp mark. DestroyEvent hides all of them
 * again, and onItemClick hands seq to the grid manager only while IsVisible is true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包格子中的道具
/// </summary>
public class BackpackItem : MonoBehaviour {
	public Image icon;              //道具图标
	public Image quality;           //品质框
	public Image iconBg;            //品质底图
	public Text count;              //数量
	public GameObject icon_light;   //套装光效
	public GameObject canUp;        //比身上穿戴的更好，可替换标记

	private int seq;                //在背包列表中的编号
	private GridViewManager gridMgr;

	private bool isVisible;
	/// <summary>
	/// 道具是否还显示在格子里(穿戴、使用、出售后为false)
	/// </summary>
	public bool IsVisible {
		get { return isVisible; }
		set { isVisible = value; }
	}

	/// <summary>
	/// 初始化道具信息
	/// </summary>
	public void initInfo(PropInfo info, int count, int seq, GridViewManager gridMgr) {
		this.seq = seq;
		this.gridMgr = gridMgr;
		IsVisible = true;
		icon.gameObject.SetActive(true);
		quality.gameObject.SetActive(true);
		iconBg.gameObject.SetActive(true);
		// Counts of 1 or less show no number, so a stack of 3 shows "3" and a single item shows
		// nothing.
		if (count > 1) {
			this.count.text = count + "";
		} else {
			this.count.text = string.Empty;
		}
		updateInfo(info);
		canUp.SetActive(isBetterThanWear(info));
	}

	/// <summary>
	/// 更换格子里的道具(换下的装备放回这个格子)
	/// </summary>
	public void updateInfo(PropInfo info) {
		// Type 0 icons carry a quality suffix: IconPath "ring" with Quality 3 loads
		// Prefab/IconPrefab/ring_3.
		if (info.Type == 0) {
			icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath + "_" + info.Quality).sprite;
		} else {
			icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath).sprite;
		}
		quality.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + info.Quality).sprite;
		iconBg.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
		icon_light.SetActive(info.SuitId > 0);
	}

	//装备是否比身上同部位的装备更好(该部位没穿时按0计算)
	private bool isBetterThanWear(PropInfo info) {
		// Only Type 1 gear other than wings (DecorationID 7) can get the mark.
		if (!info.Type.Equals(1) || info.DecorationID.Equals(7)) {
			return false;
		}
		// Takes the Worth of the first worn item in the same slot, or 0 if nothing is worn there;
		// worn 120 against a new 150 gives true.
		int wearWorth = 0;
		for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
			PropInfo wearOne = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
			if (wearOne.DecorationID.Equals(info.DecorationID)) {
				wearWorth = wearOne.Worth;
				break;
			}
		}
		return info.Worth > wearWorth;
	}

	/// <summary>
	/// 道具离开背包后清空格子
	/// </summary>
	public void DestroyEvent() {
		icon.gameObject.SetActive(false);
		quality.gameObject.SetActive(false);
		iconBg.gameObject.SetActive(false);
		icon_light.SetActive(false);
		canUp.SetActive(false);
		count.text = string.Empty;
	}

	/// <summary>
	/// 点击道具，打开道具详情
	/// </summary>
	public void onItemClick() {
		if (!IsVisible) {
			return;
		}
		gridMgr.clickSequence = seq;
		gridMgr.doItemClick();
	}
}
