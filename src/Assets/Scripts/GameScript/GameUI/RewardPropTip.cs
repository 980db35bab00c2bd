/*
 * Offers a newly won piece of equipment to be worn now or kept in the backpack. initInfo finds the
 * worn item in the same decoration slot and fills the icon, quality frame, name, power texts and
 * prompt. Wearing either replaces that item in WearDecorationIds and returns it to the backpack,
 * or appends the new id when the slot is empty. It then refreshes suits and attributes and
 * compares the suit's worn count before and after to tell whether a suit bonus was activated. Both
 * buttons return the tip to the MapPrefabPoolManager pool and hand control back to the
 * RewardTipManager; each acts once per initInfo.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励装备提示：立即穿戴或放入背包
/// </summary>
public class RewardPropTip : MonoBehaviour {
	public Image icon;              //道具图标
	public Image quality;           //品质框
	public Image iconBg;            //品质底图
	public Text propName;           //道具名称
	public Text worth;              //新装备战力
	public Text wearWorth;          //身上同部位装备战力
	public Text desc;               //提示信息

	private RewardTipManager rewardTipMgr;
	private PropInfo propInfo;
	/// <summary>
	/// The equipped item in the same DecorationID slot as the reward, or null when that slot is
	/// empty; the wear button uses it to decide between replacing and appending.
	/// </summary>
	private PropInfo wearOne;
	private bool onClick = false;

	/// <summary>
	/// 初始化信息, mode: 0该部位未穿戴 1比身上的好 2比身上的好但身上的属于已激活套装
	/// </summary>
	public void initInfo(RewardTipManager rewardTipMgr, PropInfo info, int mode) {
		this.rewardTipMgr = rewardTipMgr;
		this.propInfo = info;
		onClick = false;
		wearOne = null;
		// Only the first worn item with a matching DecorationID is taken.
		for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
			PropInfo p = ReadConfigureInfo.getPropInfo(GamePropManager.Instance.WearDecorationIds[i]);
			if (p.DecorationID.Equals(info.DecorationID)) {
				wearOne = p;
				break;
			}
		}
		icon.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/" + info.IconPath).sprite;
		quality.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/quality_" + info.Quality).sprite;
		iconBg.sprite = Resources.Load<SpriteRenderer>("Prefab/IconPrefab/bottom_" + info.Quality).sprite;
		propName.text = info.Name;
		propName.color = ColorUtil.getQualityColor(info.Quality);
		worth.text = "战力:" + info.Worth;
		if (wearOne != null) {
			wearWorth.text = "当前:" + wearOne.Worth;
		} else {
			wearWorth.text = string.Empty;
		}
		if (mode.Equals(0)) {
			desc.text = "该部位还没有装备，是否立即穿戴?";
		} else if (mode.Equals(1)) {
			desc.text = "比当前穿戴的装备更好，是否立即更换?";
		} else {
			desc.text = "更换后将失去" + ReadConfigureInfo.ReadSuitInfo(wearOne.SuitId).Name + "套装效果，是否更换?";
		}
	}

	/// <summary>
	/// 穿戴按钮
	/// </summary>
	public void OnWearClick() {
		if (onClick) {
			return;
		}
		onClick = true;
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// The count is taken before the equipment changes so it can be compared with the count
		// after setSuit and the attribute refresh.
		int oldSuitCount = wornSuitCount(propInfo.SuitId);
		if (wearOne != null) {
			//替换身上的装备，换下的放入背包
			int[] wearIds = GamePropManager.Instance.WearDecorationIds;
			// Only the first slot holding wearOne's id is swapped; the array is then assigned back
			// through the property.
			for (int i = 0; i < wearIds.Length; i++) {
				if (wearOne.Id.Equals(wearIds[i])) {
					wearIds[i] = propInfo.Id;
					break;
				}
			}
			GamePropManager.Instance.WearDecorationIds = wearIds;
			GamePropManager.Instance.addBackPackId(wearOne.Id, 1);
		} else {
			// With nothing worn in the slot, the list grows by one. For example, ids [11, 12]
			// become [11, 12, newId].
			int[] wearIds = new int[GamePropManager.Instance.WearDecorationIds.Length + 1];
			for (int i = 0; i < GamePropManager.Instance.WearDecorationIds.Length; i++) {
				wearIds[i] = GamePropManager.Instance.WearDecorationIds[i];
			}
			wearIds[GamePropManager.Instance.WearDecorationIds.Length] = propInfo.Id;
			GamePropManager.Instance.WearDecorationIds = wearIds;
		}
		GamePropManager.Instance.setSuit();
		GamePropManager.Instance.refrashAnglePreprotyInfos();

		//是否激活了新的套装效果
		int newSuitCount = wornSuitCount(propInfo.SuitId);
		// A suit counts as activated only when the item belongs to one (SuitId 0 means none) and
		// its worn count rose. For example, going from 1 to 2 pieces reports the suit's 2-piece
		// bonus.
		bool suitActive = propInfo.SuitId != 0 && newSuitCount > oldSuitCount;
		string suitDesc = suitActive ? "激活" + ReadConfigureInfo.ReadSuitInfo(propInfo.SuitId).Name + "套装" + newSuitCount + "件属性" : string.Empty;
		MapTopInfo.updateInfo = true;
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
		rewardTipMgr.showResultDesc(new string[] { suitDesc }, suitActive);
	}

	//身上某套装的件数(WearSuitIds / WearSuitCounts)
	private static int wornSuitCount(int suitId) {
		// WearSuitIds and WearSuitCounts are read as parallel arrays: the count sits at the same
		// index as the suit id. A suit that is not worn gives 0.
		int i = System.Array.IndexOf(PrefsUtil.GetArrayInt("WearSuitIds"), suitId);
		return i < 0 ? 0 : PrefsUtil.GetArrayInt("WearSuitCounts")[i];
	}

	/// <summary>
	/// 放入背包按钮
	/// </summary>
	public void OnBackpackClick() {
		if (onClick) {
			return;
		}
		onClick = true;
		SoundManager.getInstance().Play(SoundInfo.getMusicName(MusicName.按钮));
		// Keeping the item only adds one to the backpack; what is worn stays unchanged.
		GamePropManager.Instance.addBackPackId(propInfo.Id, 1);
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
		rewardTipMgr.showNowDescTips();
	}
}
