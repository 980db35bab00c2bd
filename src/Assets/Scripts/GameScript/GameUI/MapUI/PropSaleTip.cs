/*
 * Sells backpack props of type 1 in bulk, grouped by quality. Five check toggles stand for
 * qualities 2 through 6. Each toggle sets a flag in choice_types and adds or subtracts the
 * matching props' total sell value in money, which moneyInfo shows. Confirm credits money to the
 * player's gold, removes every flagged prop from the backpack, shows a gain message, clears all
 * selections and refreshes the role grid. initInfo must run first, to bind the role view and
 * preselect qualities 2 and 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropSaleTip : MonoBehaviour
{
	/// <summary>
	/// Check-mark objects; index i stands for quality i + 2, and active means that quality is
	/// selected.
	/// </summary>
	public GameObject[] choice_btns;
	public Text moneyInfo;
	public Text totleMoney;
	/// <summary>
	/// Running sell total of the selected qualities. The add and subtract handlers keep it in step
	/// with choice_types, so toggling one quality on and off returns it to its earlier value.
	/// </summary>
	int money = 0;
	/// <summary>
	/// One flag per quality at index quality - 2, set to 1 when selected, so a quality-4 prop reads
	/// choice_types[2]. Confirm reads these flags to choose which props to sell.
	/// </summary>
	int[] choice_types = new int[5];
	RoleView roleView;

	/// <summary>
	/// True while confirm runs; while it is set, the cancel handler and most toggle handlers return
	/// without acting.
	/// </summary>
	bool onClickPro = false;

	public void initInfo (RoleView roleView)
	{
		this.roleView = roleView;
		// Selections and total are reset before the two preselecting calls, so their sums start
		// from zero.
		choice_types = new int[5];
		money = 0;
		totleMoney.text = AngleInfo.Angle.Gold + string.Empty;
		OnCheck_1Click ();
		OnCheck_2Click ();
	}

	public void OnConfirmBtnClick ()
	{
		if (onClickPro) {
			return;
		} else {
			onClickPro = true;
		}
		// Gold is credited from the running total, not recomputed from the backpack.
		AngleInfo.Angle.Gold = AngleInfo.Angle.Gold + money;
		totleMoney.text = AngleInfo.Angle.Gold + string.Empty;
		PropInfo prop = new PropInfo ();
		System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int> ();
		System.Collections.Generic.List<int> nums = new System.Collections.Generic.List<int> ();
		// Gathers every type-1 prop whose quality flag is set, with its stack count. Removal waits
		// for a later loop, so this scan reads the backpack arrays unchanged.
		for (int j = 0; j < GamePropManager.Instance.BackpackIds.Length; j++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [j]);
			if (prop.Type.Equals (1) && choice_types [prop.Quality - 2].Equals (1)) {
				ids.Add (prop.Id);
				nums.Add (GamePropManager.Instance.BackpackNums [j]);
			}
		}

		// The pool is registered before spawning from it; the message popup goes under this tip's
		// parent, centred at unit scale.
		Singleton<MapPrefabPoolManager>.Instance.addPool ("GetDropDesc");
		GameObject obj = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("GetDropDesc").gameObject;
		obj.transform.parent = transform.parent;
		obj.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		obj.GetComponent<GetDropDesc> ().initInfo ("获得金币" + money);
		MapTopInfo.updateInfo = true;

		for (int i = 0; i < ids.Count; i++) {
			// Each collected id is removed with its full stack count, so whole stacks of the
			// chosen qualities are sold.
			GamePropManager.Instance.MinusBackPackId (ids [i], nums [i]);
		}
		ids = new System.Collections.Generic.List<int> ();
		money = 0;
		moneyInfo.text = "0";
		choice_types = new int[5];
		// Hiding every check mark matches the zeroed choice_types and money, leaving nothing
		// selected.
		for (int i = 0; i < choice_btns.Length; i++) {
			choice_btns [i].SetActive (false);
		}

		roleView.initGridData ();
		onClickPro = false;
	}

	public void OnCancelBtnClick ()
	{
		if (onClickPro) {
			return;
		}
		// Returns this tip to the map pool instead of destroying it.
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (transform);
	}

	/// <summary>
	/// Selects quality 2 by adding SellMoney times count for each type-1 quality-2 prop; two stacks
	/// worth 10×3 and 5×4 add 50. The other OnCheck handlers do the same for qualities 3 to 6.
	/// </summary>
	public void OnCheck_1Click ()
	{
		choice_btns [0].SetActive (true);
		choice_types [0] = 1;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (2)) {
					money = money + prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	/// <summary>
	/// Deselects quality 2 by subtracting the sum OnCheck_1Click added; the other OnChoice handlers
	/// mirror this for qualities 3 to 6.
	/// </summary>
	public void OnChoice_1Click ()
	{
		if (onClickPro) {
			return;
		} else {
			choice_btns [0].SetActive (false);
			choice_types [0] = 0;
			PropInfo prop = new PropInfo ();
			for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
				prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
				if (prop.Type.Equals (1)) {
					if (prop.Quality.Equals (2)) {
						money = money - prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
					}
				}
			}
			moneyInfo.text = string.Empty + money;
		}
	}

	public void OnCheck_2Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [1].SetActive (true);
		choice_types [1] = 1;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (3)) {
					money = money + prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	public void OnChoice_2Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [1].SetActive (false);
		choice_types [1] = 0;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (3)) {
					money = money - prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	/// <summary>
	/// Quality 4, flag index 2. The sum is recomputed from the current backpack, so it cancels the
	/// later subtraction only if the backpack is unchanged in between.
	/// </summary>
	public void OnCheck_3Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [2].SetActive (true);
		choice_types [2] = 1;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (4)) {
					money = money + prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	public void OnChoice_3Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [2].SetActive (false);
		choice_types [2] = 0;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (4)) {
					money = money - prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	public void OnCheck_4Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [3].SetActive (true);
		choice_types [3] = 1;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (5)) {
					money = money + prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	public void OnChoice_4Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [3].SetActive (false);
		choice_types [3] = 0;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (5)) {
					money = money - prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	/// <summary>
	/// Quality 6, flag index 4, the last of the five toggles.
	/// </summary>
	public void OnCheck_5Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [4].SetActive (true);
		choice_types [4] = 1;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (6)) {
					money = money + prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}

	/// <summary>
	/// Deselects quality 6, undoing OnCheck_5Click's addition.
	/// </summary>
	public void OnChoice_5Click ()
	{
		if (onClickPro) {
			return;
		}
		choice_btns [4].SetActive (false);
		choice_types [4] = 0;
		PropInfo prop = new PropInfo ();
		for (int i = 0; i < GamePropManager.Instance.BackpackIds.Length; i++) {
			prop = ReadConfigureInfo.getPropInfo (GamePropManager.Instance.BackpackIds [i]);
			if (prop.Type.Equals (1)) {
				if (prop.Quality.Equals (6)) {
					money = money - prop.SellMoney * GamePropManager.Instance.BackpackNums [i];
				}
			}
		}
		moneyInfo.text = string.Empty + money;
	}
}
